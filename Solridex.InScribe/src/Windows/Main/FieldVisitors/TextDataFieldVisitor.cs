/*
 * Builds the text box for a patient or patient-visit field by choosing a binding path under
 * CurrentJob and a length cap from the field's property value. The bindings carry no Source, so
 * they resolve against whatever data context the text box ends up in. Most fields follow the
 * caller's read-only flag, but the physician, patient class and patient type boxes are forced
 * read-only with one-way bindings. The patient code, full name and order number boxes also bind a
 * search command through attached properties, and the age box is computed from two dates. Field
 * kinds or property values that are not mapped yield null.
 */
using System.Windows.Controls;
using System.Windows.Data;
using Solridex.InScribe.ValueConverters;
using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.Demographics;
using Solridex.Model.HeaderConfiguration.Fields;
using Solridex.WpfPatterns.AttachedProperties;

namespace Solridex.InScribe.Windows.Main.FieldVisitors;

/// <summary>
/// IsReadOnly is the only member of the DemographicControl state that any method here reads.
/// </summary>
public class TextDataFieldVisitor : IFieldVisitor<TextBox, DemographicControl>
{
    /// <summary>
    /// Used for the patient birthdate. The date fields in the visit switch pass a literal 0
    /// instead, which is the same value.
    /// </summary>
    private const int   DefaultMaxLength         = 0;
    private const int   AccountNumberMaxLength   = 50;
    private const int   BedMaxLength             = 20;
    private const int   DescriptionMaxLength     = 30;
    private const int   FloorMaxLength           = 50;
    private const int   OrderNumberMaxLength     = 50;
    private const int   UserFieldMaxLength       = 100;
    private const int   PatientCodeMaxLength     = 20;
    private const int   PatientFullNameMaxLength = 350;
    /// <summary>
    /// Gender is capped at a single character; each cap is handed to
    /// TextBoxControlHelper.CreateControl together with the path.
    /// </summary>
    private const int   PatientGenderMaxLength   = 1;
    
    /// <summary>
    /// Order, unknown and general header fields get no control from this visitor.
    /// </summary>
    public TextBox? Visit(OrderField field, DemographicControl state) => null;
    public TextBox? Visit(UnknownField field, DemographicControl state) => null;
    public TextBox? Visit(HeaderField field, DemographicControl state) => null;

    /// <summary>
    /// Editable rows pass the caller's read-only flag. The physician, patient class and patient
    /// type rows pass isReadOnly true and BindingMode.OneWay, so those boxes show the job's value
    /// but never write it back.
    /// </summary>
    public TextBox? Visit(PatientVisitField field, DemographicControl state) 
    {
        // For example, AccountNumber yields a box bound to CurrentJob.AccountNumber with a cap of
        // 50, and AdmissionDate binds CurrentJob.AdmitDate with a cap of 0. OrderNumber and
        // PatientAge go through helpers that add a command or compute the text, and any unlisted
        // property falls to the discard arm and returns null.
        return field.Property switch
                {
                    PatientVisitFieldProperty.AccountNumber => TextBoxControlHelper.CreateControl("CurrentJob.AccountNumber",
                                                                                                  state.IsReadOnly,
                                                                                                  AccountNumberMaxLength),
                    PatientVisitFieldProperty.AdmissionDate => TextBoxControlHelper.CreateControl("CurrentJob.AdmitDate", 
                                                                                              state.IsReadOnly,
                                                                                              0),
                    PatientVisitFieldProperty.AppointmentDate => TextBoxControlHelper.CreateControl("CurrentJob.AppointmentDate", 
                                                                                              state.IsReadOnly,
                                                                                              0),
                    PatientVisitFieldProperty.AppointmentTime => TextBoxControlHelper.CreateControl("CurrentJob.AppointmentTime", 
                                                                                              state.IsReadOnly,
                                                                                              0),
                    PatientVisitFieldProperty.Bed => TextBoxControlHelper.CreateControl("CurrentJob.Bed", 
                                                                                              state.IsReadOnly,
                                                                                              BedMaxLength),
                    PatientVisitFieldProperty.Description => TextBoxControlHelper.CreateControl("CurrentJob.Description", 
                                                                                                state.IsReadOnly,
                                                                                                DescriptionMaxLength),
                    PatientVisitFieldProperty.DischargeDate => TextBoxControlHelper.CreateControl("CurrentJob.DischargeDate", 
                                                                                                state.IsReadOnly,
                                                                                                0),
                    PatientVisitFieldProperty.Floor => TextBoxControlHelper.CreateControl("CurrentJob.Floor", 
                                                                                              state.IsReadOnly,
                                                                                              FloorMaxLength),
                    PatientVisitFieldProperty.OrderNumber => CreateOrderNumber(state.IsReadOnly),
                    PatientVisitFieldProperty.UserField1 => TextBoxControlHelper.CreateControl("CurrentJob.UserField1", 
                                                                                              state.IsReadOnly,
                                                                                              UserFieldMaxLength),
                    PatientVisitFieldProperty.UserField2 => TextBoxControlHelper.CreateControl("CurrentJob.UserField2", 
                                                                                              state.IsReadOnly,
                                                                                              UserFieldMaxLength),
                    PatientVisitFieldProperty.UserField3 => TextBoxControlHelper.CreateControl("CurrentJob.UserField3", 
                                                                                              state.IsReadOnly,
                                                                                              UserFieldMaxLength),
                    PatientVisitFieldProperty.UserField4 => TextBoxControlHelper.CreateControl("CurrentJob.UserField4", 
                                                                                              state.IsReadOnly,
                                                                                              UserFieldMaxLength),
                    PatientVisitFieldProperty.UserField5 => TextBoxControlHelper.CreateControl("CurrentJob.UserField5", 
                                                                                              state.IsReadOnly,
                                                                                              UserFieldMaxLength),
                    PatientVisitFieldProperty.AdmittingPhysician => TextBoxControlHelper.CreateControl("CurrentJob.PatientVisit.AdmittingPhysician", 
                                                                                              isReadOnly: true,
                                                                                              mode: BindingMode.OneWay),
                    PatientVisitFieldProperty.AttendingPhysician => TextBoxControlHelper.CreateControl("CurrentJob.PatientVisit.AttendingPhysician", 
                                                                                              isReadOnly: true,
                                                                                              mode: BindingMode.OneWay),
                    PatientVisitFieldProperty.ConsultingPhysician => TextBoxControlHelper.CreateControl("CurrentJob.PatientVisit.ConsultingPhysician", 
                                                                                              isReadOnly: true,
                                                                                              mode: BindingMode.OneWay),
                    PatientVisitFieldProperty.PatientClass => TextBoxControlHelper.CreateControl("CurrentJob.PatientVisit.PatientClass", 
                                                                                              isReadOnly: true,
                                                                                              mode: BindingMode.OneWay),
                    PatientVisitFieldProperty.PatientType => TextBoxControlHelper.CreateControl("CurrentJob.PatientVisit.PatientType", 
                                                                                              isReadOnly: true,
                                                                                              mode: BindingMode.OneWay),
                    PatientVisitFieldProperty.PrimaryCarePhysician => TextBoxControlHelper.CreateControl("CurrentJob.PatientVisit.PrimaryCarePhysician", 
                                                                                              isReadOnly: true,
                                                                                              mode: BindingMode.OneWay),
                    PatientVisitFieldProperty.ReferringPhysician => TextBoxControlHelper.CreateControl("CurrentJob.PatientVisit.ReferringPhysician", 
                                                                                              isReadOnly: true,
                                                                                              mode: BindingMode.OneWay),
                    PatientVisitFieldProperty.PatientAge => CreateAgeText(),
                    _ => null                  
                };
    }

    /// <summary>
    /// The Id property binds CurrentJob.Patient.Code. Both Id and FullName attach a search command
    /// in addition to the value binding.
    /// </summary>
    public TextBox? Visit(PatientField field, DemographicControl state)
    {
        // Gender and Birthdate are plain bound boxes that follow state.IsReadOnly; any other
        // patient property returns null.
        return field.Property switch
                {
                    PatientFieldProperty.Id => CreatePatientCode(),
                    PatientFieldProperty.FullName => CreatePatientFullName(),
                    PatientFieldProperty.Gender => TextBoxControlHelper.CreateControl(
                                                                        "CurrentJob.Patient.Gender",
                                                                        state.IsReadOnly,
                                                                        PatientGenderMaxLength),
                    PatientFieldProperty.Birthdate => TextBoxControlHelper.CreateControl(
                                                                        "CurrentJob.Patient.Birthdate",
                                                                        state.IsReadOnly,
                                                                        DefaultMaxLength),
                    _ => null                  
                };

        // This local function captures state, so it uses the same IsReadOnly flag as the enclosing
        // Visit call.
        TextBox CreatePatientFullName()
        {
            var patientFullName = TextBoxControlHelper.CreateControl("CurrentJob.Patient.FullName", 
                                                          state.IsReadOnly,
                                                          PatientFullNameMaxLength);
            
            // The command binding has no Source, so SearchPatientsByFullName is looked up on the
            // box's data context. When the command runs is decided by
            // CommitTextOnGotAndLostFocusAttachedProperty.
            patientFullName.SetBinding(CommitTextOnGotAndLostFocusAttachedProperty.CommandProperty,
                                      new Binding("SearchPatientsByFullName"));

            return patientFullName;
        }

        // Follows the same pattern as the full name box, but is bound to the patient code and
        // capped at 20 characters.
        TextBox CreatePatientCode()
        {
            var patientCode = TextBoxControlHelper.CreateControl("CurrentJob.Patient.Code", 
                                                                  state.IsReadOnly,
                                                                  PatientCodeMaxLength);
            
            // Binds SearchPatientsByID from the data context, through the same attached property
            // as the full name box.
            patientCode.SetBinding(CommitTextOnGotAndLostFocusAttachedProperty.CommandProperty,
                                   new Binding("SearchPatientsByID"));

            return patientCode;
        }
    }

    /// <summary>
    /// The age is display-only. It is derived from two dates, shown in a read-only box, and capped
    /// at 3 characters, which holds values up to 999.
    /// </summary>
    private static TextBox CreateAgeText()
    {
        // Both source bindings are one-way, so the computed age never writes back to the birthdate
        // or the appointment date.
        var patientDateOfBirth = new Binding("CurrentJob.Patient.Birthdate"){ UpdateSourceTrigger = UpdateSourceTrigger.LostFocus, Mode = BindingMode.OneWay};
        var appointmentDate = new Binding("CurrentJob.AppointmentDate"){ UpdateSourceTrigger = UpdateSourceTrigger.LostFocus, Mode = BindingMode.OneWay};

        // Order matters here, because MultiBinding hands the converter its values in the order the
        // bindings are listed: birthdate first, appointment date second. Reordering them would
        // swap the converter's inputs.
        var multiBinding = new MultiBinding
        {
            Bindings =
            {
                patientDateOfBirth,
                appointmentDate
            },
            Converter = new AgeFromDatesMultiValueConverter()
        };

        return TextBoxControlHelper.CreateControl(multiBinding, 
                                                  isReadOnly: true,
                                                  3);
    }

    /// <summary>
    /// Attaches SearchAppointmentsByOrderNumber through CommitTextAttachedProperty, which is a
    /// different attached property from the one the patient search boxes use.
    /// </summary>
    private static TextBox? CreateOrderNumber(bool IsReadOnly)
    {
        var orderTextbox = TextBoxControlHelper.CreateControl("CurrentJob.OrderNumber",
                                                              IsReadOnly,
                                                              OrderNumberMaxLength);

        // The command is attached only when the helper returned a box; a null result is passed
        // straight back to the switch arm.
        if (orderTextbox != null)
        {
            orderTextbox.SetBinding(CommitTextAttachedProperty.CommandProperty,
                                    new Binding("SearchAppointmentsByOrderNumber"));
        }

        return orderTextbox;
    }
}
