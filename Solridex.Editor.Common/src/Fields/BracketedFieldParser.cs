/*
 * Converts between bracketed field text and Field objects. Parse splits the text at its first
 * colon into a type and a parameter string, matches the upper-cased type in a switch, and passes
 * the parameters to a Create helper for that field kind. Most helpers run ParseFieldFunctions,
 * which splits the parameters at every colon and turns each segment into a FieldFunction by prefix
 * matching through TryGetParameter. Types containing '|' become choice fields, and any other
 * unmatched type becomes an unknown field. GetFieldString goes the other way only for time
 * markers, writing the TIME or MSECTIME form that Parse recognises inside brackets; the class is
 * static and keeps no state.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Solridex.Editor.Common.Fields
{
    public static class BracketedFieldParser
    {
        /// <summary>
        /// Only DictationTimeMarkerField is handled; any other Field, and a null field (for which
        /// the pattern test is false), reaches the NotImplementedException.
        /// </summary>
        public static string GetFieldString(Field field)
        {
            if (field is DictationTimeMarkerField timeMarkerField)
            {
                // UseMSecTimestamp is set only by CreateMSecTimeField, so a marker parsed from
                // MSECTIME is written back in milliseconds. The cast to long drops any fraction,
                // e.g. 1500.7 ms gives [MSECTIME:1500].
                if ( timeMarkerField.UseMSecTimestamp)
                {
                    return $"[MSECTIME:{(long)timeMarkerField.Marker.TotalMilliseconds}]";
                }

                // The first number is total minutes, not the minute component, so hours fold into
                // it: 1 h 5 min 30 s gives [TIME: 65:30]. Milliseconds are dropped, and
                // CreateTimeField reads "65:30" back as 65 minutes 30 seconds.
                return $"[TIME: {Math.Truncate(  timeMarkerField.Marker.TotalMinutes):00}:{timeMarkerField.Marker.Seconds:00}]";
            }
            
            throw new NotImplementedException("Get Field not implemented");
        }
        
        /// <summary>
        /// Expects the text between the brackets, e.g. "TIME: 05:30". Matching names carry no
        /// bracket, and a null string throws on Split.
        /// </summary>
        public static Field Parse(string fieldString)
        {
            // A count of 2 keeps every later colon in the parameters, so "PATIENT
            // NAME:case(upper):hidden()" gives type "PATIENT NAME" and parameters
            // "case(upper):hidden()".
            string[] fieldComponents = fieldString.Split(new[] { ':' }, 2);

            string fieldType = fieldComponents[0];
            // With no colon the parameters stay empty, which ParseFieldFunctions turns into an
            // empty function list because it skips empty segments.
            string fieldParameters = string.Empty;

            if (fieldComponents.Length > 1)
            {
                fieldParameters = fieldComponents[1];
            }

            // Matching is case-insensitive through ToUpperInvariant, but the type is not trimmed,
            // so "patient name" matches while " AGE" does not. Most names accept both a space and
            // an underscore spelling, and the original spelling is kept as DisplayName.
            switch (fieldType.ToUpperInvariant())
            {
                case "PATIENT_ID":
                case "PATIENT ID":
                    return CreateDemographicsField(DemographicsFieldReference.PatientID, fieldParameters, fieldType);

                case "PATIENT_NAME":
                case "PATIENT NAME":
                    return CreateDemographicsField(DemographicsFieldReference.PatientName, fieldParameters, fieldType);

                case "GENDER":
                    return CreateDemographicsField(DemographicsFieldReference.PatientGender, fieldParameters, fieldType);

                case "BIRTH DATE":
                case "BIRTHDATE":
                    return CreateDemographicsField(DemographicsFieldReference.PatientBirthdate, fieldParameters, fieldType);

                case "AGE":
                    return CreateDemographicsField(DemographicsFieldReference.PatientAge, fieldParameters, fieldType);

                case "ORDER_NUMBER":
                case "ORDER NUMBER":
                    return CreateDemographicsField(DemographicsFieldReference.OrderNumber, fieldParameters, fieldType);

                case "SERVICE_DATE":
                case "SERVICE DATE":
                    return CreateDemographicsField(DemographicsFieldReference.EncounterDate, fieldParameters, fieldType);

                case "PHYSICIAN_NAME":
                case "PHYSICIAN NAME":
                    return CreateDemographicsField(DemographicsFieldReference.AuthorName, fieldParameters, fieldType);

                case "DICTATION_DATE":
                case "DICTATION DATE":
                    return CreateDemographicsField(DemographicsFieldReference.DictatedDate, fieldParameters, fieldType);

                case "DICTATION_TIME":
                case "DICTATION TIME":
                    return CreateDemographicsField(DemographicsFieldReference.DictatedTime, fieldParameters, fieldType);
                
                case "USER FIELD 1":
                case "USER_FIELD_1":
                    return CreateDemographicsField(DemographicsFieldReference.UserField1, fieldParameters, fieldType);

                case "USER FIELD 2":
                case "USER_FIELD_2":
                    return CreateDemographicsField(DemographicsFieldReference.UserField2, fieldParameters, fieldType);

                case "USER FIELD 3":
                case "USER_FIELD_3":
                    return CreateDemographicsField(DemographicsFieldReference.UserField3, fieldParameters, fieldType);

                case "USER FIELD 4":
                case "USER_FIELD_4":
                    return CreateDemographicsField(DemographicsFieldReference.UserField4, fieldParameters, fieldType);

                case "USER FIELD 5":
                case "USER_FIELD_5":
                    return CreateDemographicsField(DemographicsFieldReference.UserField5, fieldParameters, fieldType);

                case "DOCUMENTTYPE":
                case "DOCUMENT_TYPE":
                case "DOCUMENT TYPE":
                    return CreateDemographicsField(DemographicsFieldReference.DocumentType, fieldParameters, fieldType);

                case "LOCATION":
                    return CreateDemographicsField(DemographicsFieldReference.Location, fieldParameters, fieldType);

                case "TEMPLATE":
                    // TEMPLATE and TEMPLATEUSE differ only in the IsIndirectReference flag passed
                    // here.
                    return CreateDictationTemplateField(fieldParameters, false, fieldType);

                case "TEMPLATEUSE":
                    return CreateDictationTemplateField(fieldParameters, true, fieldType);

                case "TIME":
                    // TIME and MSECTIME build time markers from the raw parameters and skip
                    // function parsing altogether.
                    return CreateTimeField(fieldParameters, fieldType);
                
                case "MSECTIME":
                    return CreateMSecTimeField(fieldParameters, fieldType);

                case "DATE":
                    return CreateDateField(fieldParameters, fieldType);

                case "PROBLEMLIST":
                    return CreateProblemListField(fieldParameters, fieldType);

                case "PATIENT_NAME_FIRST":
                case "PATIENT NAME FIRST":
                    return CreateDemographicsField(DemographicsFieldReference.PatientNameFirst, fieldParameters, fieldType);

                case "PATIENT_NAME_LAST":
                case "PATIENT NAME LAST":
                    return CreateDemographicsField(DemographicsFieldReference.PatientNameLast, fieldParameters, fieldType);

                case "ACCOUNT_NUMBER":
                case "ACCOUNT NUMBER":
                    return CreateDemographicsField(DemographicsFieldReference.AccountNumber, fieldParameters, fieldType);

                case "ADMIT_DATE":
                case "ADMIT DATE":
                    return CreateDemographicsField(DemographicsFieldReference.AdmitDate, fieldParameters, fieldType);

                case "DISCHARGE_DATE":
                case "DISCHARGE DATE":
                    return CreateDemographicsField(DemographicsFieldReference.DischargeDate, fieldParameters, fieldType);

                case "LOCATION_DESCRIPTION":
                case "LOCATION DESCRIPTION":
                    return CreateDemographicsField(DemographicsFieldReference.LocationDescription, fieldParameters, fieldType);

                case "FACILITY":
                    return CreateDemographicsField(DemographicsFieldReference.Facility, fieldParameters, fieldType);

                case "FLOOR":
                    return CreateDemographicsField(DemographicsFieldReference.Floor, fieldParameters, fieldType);

                case "BED":
                    return CreateDemographicsField(DemographicsFieldReference.Bed, fieldParameters, fieldType);

                case "PATIENT_CLASS":
                case "PATIENT CLASS":
                    return CreateDemographicsField(DemographicsFieldReference.PatientClass, fieldParameters, fieldType);

                case "PATIENT_TYPE":
                case "PATIENT TYPE":
                    return CreateDemographicsField(DemographicsFieldReference.PatientType, fieldParameters, fieldType);

                case "ADMITTING_PHYSICIAN":
                case "ADMITTING PHYSICIAN":
                    return CreateDemographicsField(DemographicsFieldReference.AdmittingPhysician, fieldParameters, fieldType);

                case "ATTENDING_PHYSICIAN":
                case "ATTENDING PHYSICIAN":
                    return CreateDemographicsField(DemographicsFieldReference.AttendingPhysician, fieldParameters, fieldType);

                case "CONSULTING_PHYSICIAN":
                case "CONSULTING PHYSICIAN":
                    return CreateDemographicsField(DemographicsFieldReference.ConsultingPhysician, fieldParameters, fieldType);

                case "PRIMARY_CARE_PHYSICIAN":
                case "PRIMARY CARE PHYSICIAN":
                    return CreateDemographicsField(DemographicsFieldReference.PrimaryCarePhysician, fieldParameters, fieldType);

                case "REFERRING_PHYSICIAN":
                case "REFERRING PHYSICIAN":
                    return CreateDemographicsField(DemographicsFieldReference.ReferringPhysician, fieldParameters, fieldType);
            }

            // Check if this is a choice field
            if (fieldType.Contains('|'))
            {
                // This runs only after every named type missed, so a known name never becomes a
                // choice. The type cannot hold a colon because Parse split at the first one, e.g.
                // "yes|no:default(no)" gives values "yes" and "no" and one
                // DefaultSelectionFieldFunction.
                return CreateChoiceField(fieldType, fieldParameters, fieldType);
            }

            // The unmatched type is kept as DisplayName and its parameters are still parsed into
            // functions.
            return CreateUnknownField(fieldParameters, fieldType);
        }

        /// <summary>
        /// Splitting on every colon means no function argument can contain a colon. Each non-empty
        /// segment yields exactly one FieldFunction, in segment order. The checks run in a fixed
        /// order, so "caption(a/b)" is a caption rather than a list.
        /// </summary>
        private static IEnumerable<FieldFunction> ParseFieldFunctions(string fieldParameter)
        {
            string[] fieldFunctionData = fieldParameter.Split(':');
            List<FieldFunction> functions = new List<FieldFunction>();

            foreach (string functionString in fieldFunctionData)
            {
                // Empty segments come from an empty parameter string or from leading, trailing or
                // doubled colons, e.g. "a::b" yields two functions, not three.
                if (string.IsNullOrEmpty(functionString))
                {
                    continue;
                }

                // Prefixes match case-sensitively, so "Use(x)" misses every named function and
                // ends as an unknown function unless it contains a slash.
                if (TryGetParameter(functionString, "use(", ")", out string functionParameter))
                {
                    functions.Add(new GetDiscreteDataFieldFunction(functionParameter));
                }
                else if (TryGetParameter(functionString, "name(", ")", out functionParameter))
                {
                    functions.Add(new SetDiscreteDataFieldFunction(functionParameter));
                }
                else if (TryGetParameter(functionString, "caption(", ")", out functionParameter))
                {
                    functions.Add(new CaptionFieldFunction(functionParameter));
                }
                else if (TryGetParameter(functionString, "default(", ")", out functionParameter))
                {
                    functions.Add(new DefaultSelectionFieldFunction(functionParameter));
                }
                else if (TryGetParameter(functionString, "multiselect(", ")", out functionParameter))
                {
                    functions.Add(new MultiSelectFieldFunction(functionParameter));
                }
                else if (TryGetParameter(functionString, "case(", ")", out functionParameter))
                {
                    // The argument must match exactly and in lower case. Any other, such as
                    // "case(Upper)", keeps the whole segment as an UnknownFieldFunction.
                    switch (functionParameter)
                    {
                        case "upper":
                            functions.Add(new TextCaseFieldFunction(TextCase.Upper));
                            break;
                        case "lower":
                            functions.Add(new TextCaseFieldFunction(TextCase.Lower));
                            break;
                        case "title":
                            functions.Add(new TextCaseFieldFunction(TextCase.Title));
                            break;
                        case "sentence":
                            functions.Add(new TextCaseFieldFunction(TextCase.Sentence));
                            break;
                        default:
                            functions.Add(new UnknownFieldFunction(functionString));
                            break;
                    }
                }
                else if (TryGetParameter(functionString, "if(", ")", out functionParameter))
                {
                    // The syntax is if(name=value,true,false): "if(sex=F,she,he)" gives FieldName
                    // "sex", FieldValue "F", TrueValue "she" and FalseValue "he". Nothing is
                    // trimmed, so spaces after commas stay in the values.
                    string[] conditionals = functionParameter.Split(',');
                    if (conditionals.Length != 3)
                    {
                        functions.Add(new UnknownFieldFunction(functionString));
                        // A comma inside any value changes the part count and lands here; continue
                        // keeps the unknown entry as the segment's only result.
                        continue;
                    }

                    string[] conditions = conditionals[0].Split(new[] { '=' });

                    if (conditions.Length != 2)
                    {
                        // A missing or second '=' in the condition, e.g. "if(a=b=c,x,y)", also
                        // makes the segment unknown.
                        functions.Add(new UnknownFieldFunction(functionString));
                        continue;
                    }

                    string fieldName = conditions[0];
                    string fieldValue = conditions[1];

                    string trueValue = conditionals[1];
                    string falseValue = conditionals[2];

                    functions.Add(new ConditionalFieldFunction(fieldName, fieldValue, trueValue, falseValue));
                }
                else if (functionString == "noprog()")
                {
                    // noprog() and hidden() are compared as whole strings, so they take no
                    // argument and allow no spaces.
                    functions.Add(new NoProgressFieldFunction());
                }
                else if (functionString == "hidden()")
                {
                    functions.Add(new HiddenFieldFunction());
                }
                else if (functionString.Contains("/"))
                {
                    // Any segment with a slash that matched no function becomes a list, e.g.
                    // "left/right" gives items "left" and "right". Empty items are kept, so "a//b"
                    // gives three.
                    string[] displayItems = functionString.Split('/');
                    functions.Add(new ListFieldFunction(new List<string>(displayItems)));
                }
                else
                {
                    // The raw segment is kept, so unrecognised text is carried through rather than
                    // dropped.
                    functions.Add(new UnknownFieldFunction(functionString));
                }
            }

            return functions;
        }

        /// <summary>
        /// Returns the text between prefix and postfix, e.g. "use(height)" gives "height" and
        /// "use()" gives an empty string. Every prefix used here ends in '(' and the postfix is
        /// ')', so a match is always longer than the prefix and the Substring length never goes
        /// negative.
        /// </summary>
        private static bool TryGetParameter(string value, string prefix, string postfix, out string parameter)
        {
            if (value.StartsWith(prefix) && value.EndsWith(postfix))
            {
                parameter = value.Substring(prefix.Length, value.Length - prefix.Length - postfix.Length);
                return true;
            }

            parameter = null;
            return false;
        }

        /// <summary>
        /// Used for unmatched types. Unlike the unknown fields from failed time parses, this one
        /// always gets a Functions list.
        /// </summary>
        private static Field CreateUnknownField(string fieldParameters, string displayName)
        {
            return new UnknownField
            {
                DisplayName = displayName,
                Functions = ParseFieldFunctions(fieldParameters)
            };
        }

        /// <summary>
        /// Split keeps empty entries, so "a||b" gives three values with an empty middle one.
        /// DisplayName is the whole '|'-joined type.
        /// </summary>
        private static Field CreateChoiceField(string fieldType, string fieldParameters, string displayName)
        {
            string[] ChoiceValues = fieldType.Split(new[] { '|' });
            return new ChoiceField
            {
                DisplayName = displayName,
                Values = ChoiceValues,
                Functions = ParseFieldFunctions(fieldParameters)
            };
        }

        /// <summary>
        /// Name holds the whole parameter text, which is also parsed for functions:
        /// "TEMPLATE:Chest" gives Name "Chest" and one UnknownFieldFunction "Chest".
        /// </summary>
        private static Field CreateDictationTemplateField(string fieldParameters, bool isIndirectReference, string displayName)
        {
            return new DictationTemplateField
            {
                DisplayName = displayName,
                Name = fieldParameters,
                IsIndirectReference = isIndirectReference,
                Functions = ParseFieldFunctions(fieldParameters)
            };
        }

        /// <summary>
        /// Same pattern as templates: Name is the whole parameter text, also parsed into functions.
        /// </summary>
        private static Field CreateProblemListField(string fieldParameters, string displayName)
        {
            return new ProblemListField
            {
                DisplayName = displayName,
                Name = fieldParameters,
                Functions = ParseFieldFunctions(fieldParameters)
            };
        }

        /// <summary>
        /// For "TIME: 05:30" the parameters " 05:30" split into " 05" and "30". Int32.TryParse
        /// accepts the leading space, and TimeSpan(0, 5, 30) is 5 minutes 30 seconds: the first
        /// number is minutes, the second seconds, matching what GetFieldString writes.
        /// </summary>
        private static Field CreateTimeField(string fieldParameters, string displayName)
        {
            string[] timeField = fieldParameters.Split(new[] { ':' });

            // Any other part count, such as no colon or "1:2:3", yields an UnknownField whose
            // Functions stays null.
            if (timeField.Length != 2)
            {
                // This time field doesn't look like it contains hours and minutes
                return new UnknownField
                {
                    DisplayName = displayName
                };
            }

            if (Int32.TryParse(timeField[0], out int hours) && Int32.TryParse(timeField[1], out int minutes))
            {
                TimeSpan timeMarker = new TimeSpan(0, hours, minutes);
                return new DictationTimeMarkerField
                {
                    DisplayName = displayName,
                    Marker = timeMarker
                };
            }

            // Non-numeric parts, e.g. "ab:30", also give an UnknownField with null Functions.
            return new UnknownField
            {
                DisplayName = displayName
            };
        }
        
        /// <summary>
        /// The whole parameter text must be one long integer; "1500" gives a 1.5 s marker. Blank
        /// text, decimals or values outside the long range give an UnknownField with null
        /// Functions.
        /// </summary>
        private static Field CreateMSecTimeField(string fieldParameters, string displayName)
        {
            if (string.IsNullOrWhiteSpace(fieldParameters))
            {
                return new UnknownField
                {
                    DisplayName = displayName
                };
            }

            if (Int64.TryParse(fieldParameters, out var milliseconds))
            {
                // A value beyond TimeSpan's range makes FromMilliseconds throw OverflowException
                // instead of returning an unknown field.
                TimeSpan timeMarker = TimeSpan.FromMilliseconds(milliseconds);
                return new DictationTimeMarkerField
                {
                    DisplayName = displayName,
                    Marker = timeMarker,
                    UseMSecTimestamp = true
                };
            }

            return new UnknownField
            {
                DisplayName = displayName
            };
        }

        /// <summary>
        /// Stores no date at all, only the display name and the parsed functions.
        /// </summary>
        private static Field CreateDateField(string fieldParameters, string displayName)
        {
            return new CurrentDateField
            {
                DisplayName = displayName,
                Functions = ParseFieldFunctions(fieldParameters)
            };
        }

        /// <summary>
        /// The reference chosen by Parse's switch decides which demographic value the field stands
        /// for, while DisplayName keeps the spelling found in the text.
        /// </summary>
        private static Field CreateDemographicsField(DemographicsFieldReference demographicsFieldReference, string fieldParameters, string displayName)
        {
            return new DemographicsField
            {
                DisplayName = displayName,
                Reference = demographicsFieldReference,
                Functions = ParseFieldFunctions(fieldParameters)
            };
        }
    }
}
