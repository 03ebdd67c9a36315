/*
 * Parses field text, already stripped of its brackets, with BracketedFieldParser.Parse and checks
 * the typed field that comes back: its kind, its properties and its functions. The text before the
 * first colon chooses the field kind, and each later colon-separated part becomes one function, in
 * order. Two visitor classes turn each field kind or function kind into a short string, so that a
 * whole set of results can be compared in one assertion. GetFieldString is checked as well: it
 * writes TIME and MSECTIME fields back to bracketed text and throws for other kinds.
 */
using Solridex.Editor.Common.Fields;
using Xunit;

namespace Solridex.Tests.EditorCommon;

public class BracketedFieldParserTests
{
    // The fields of "[PATIENT NAME:case(upper):hidden()] seen [TIME: 65:07] for [left|right:default(left)] pain
    // [PATIENT ID:case(upper]" as the editor hands them over, brackets stripped; the last one has an unclosed
    // parenthesis.
    [Fact]
    public void ParsesEachFieldOfATemplate()
    {
        var name = Assert.IsType<DemographicsField>(BracketedFieldParser.Parse("PATIENT NAME:case(upper):hidden()"));
        Assert.Equal(DemographicsFieldReference.PatientName, name.Reference);
        Assert.Equal("PATIENT NAME", name.DisplayName);
        Assert.Collection(name.Functions,
            f => Assert.Equal(TextCase.Upper, Assert.IsType<TextCaseFieldFunction>(f).Value),
            f => Assert.IsType<HiddenFieldFunction>(f));

        // TIME holds minutes:seconds of the dictation, written back in the same form.
        var time = Assert.IsType<DictationTimeMarkerField>(BracketedFieldParser.Parse("TIME: 65:07"));
        // 65 minutes and 7 seconds become a TimeSpan of 1 hour, 5 minutes and 7 seconds.
        Assert.Equal(new TimeSpan(1, 5, 7), time.Marker);
        // On output the minutes are not folded back into hours, and the space after the colon is
        // kept.
        Assert.Equal("[TIME: 65:07]", BracketedFieldParser.GetFieldString(time));

        // With no name before the colon, text holding '|' becomes a ChoiceField, and its values
        // are the parts between the bars.
        var choice = Assert.IsType<ChoiceField>(BracketedFieldParser.Parse("left|right:default(left)"));
        Assert.Equal(new[] { "left", "right" }, choice.Values);
        Assert.Equal("left", Assert.IsType<DefaultSelectionFieldFunction>(Assert.Single(choice.Functions)).Value);

        // A function with an unclosed parenthesis does not fail the field: its whole text is kept
        // as an UnknownFieldFunction.
        var unclosed = Assert.IsType<DemographicsField>(BracketedFieldParser.Parse("PATIENT ID:case(upper"));
        Assert.Equal("case(upper", Assert.IsType<UnknownFieldFunction>(Assert.Single(unclosed.Functions)).Value);
    }

    /// <summary>
    /// "TIME:90" has no seconds part, "1:xx" has seconds that are not a number, and each MSECTIME
    /// value is blank or not a number. The result is an UnknownField whose Functions is null rather
    /// than empty.
    /// </summary>
    [Theory]
    [InlineData("TIME:1:xx")]
    [InlineData("TIME:90")]
    [InlineData("MSECTIME: ")]
    [InlineData("MSECTIME:abc")]
    public void MalformedTimeBecomesUnknownFieldWithoutFunctions(string text)
    {
        var field = Assert.IsType<UnknownField>(BracketedFieldParser.Parse(text));
        Assert.Null(field.Functions);
    }

    [Fact]
    public void MSecTimeRoundTripsAndOtherFieldsCannotBeWritten()
    {
        Assert.Equal("[MSECTIME:1500]", BracketedFieldParser.GetFieldString(BracketedFieldParser.Parse("MSECTIME:1500")));
        // DATE parses, but only the time kinds can be written back, so writing DATE throws.
        Assert.Throws<NotImplementedException>(() => BracketedFieldParser.GetFieldString(BracketedFieldParser.Parse("DATE")));
    }

    /// <summary>
    /// if() is accepted only with exactly three arguments and one '=' in its condition. Case values
    /// are case-sensitive: "upper" parses earlier but "Upper" does not. "a//b" gives the items a,
    /// an empty string and b. A trailing space is not trimmed, so "use(x) " stays unknown.
    /// </summary>
    [Theory]
    [InlineData("if(sex=M,he,she)", "Conditional:sex=M?he:she")]
    [InlineData("if(sex=M,he)", "Unknown:if(sex=M,he)")]
    [InlineData("if(a=b=c,x,y)", "Unknown:if(a=b=c,x,y)")]
    [InlineData("case(Upper)", "Unknown:case(Upper)")]
    [InlineData("use(dx)", "Use:dx")]
    [InlineData("name(dx)", "Name:dx")]
    [InlineData("a//b", "List:a,,b")]
    [InlineData("use(x) ", "Unknown:use(x) ")]
    public void FieldFunctionsParseToTheirKinds(string function, string expected)
    {
        // The LOCATION field only carries the function. Assert.Single also shows that exactly one
        // function was parsed.
        var field = BracketedFieldParser.Parse("LOCATION:" + function);
        Assert.Equal(expected, Assert.Single(field.Functions).ApplyVisitor(new FunctionDescriber()));
    }

    [Fact]
    public void FieldVisitorDispatchesOnTheParsedKind()
    {
        var visitor = new KindCollector();
        // "TEMPLATEUSE:exam" gives a template field named exam that is marked as an indirect
        // reference, and a name the parser does not know gives UnknownField.
        foreach (var text in new[] { "GENDER", "TEMPLATEUSE:exam", "TIME:0:05", "a|b", "DATE", "PROBLEMLIST:pl", "NOPE" })
        {
            BracketedFieldParser.Parse(text).ApplyVisitor(visitor);
        }
        Assert.Equal(new[] { "Demographics", "Template:exam:True", "Time", "Choice", "Date", "ProblemList:pl", "Unknown" }, visitor.Kinds);
    }

    /// <summary>
    /// Records one label per visited field, in visiting order. For template and problem-list fields
    /// the label also holds their names.
    /// </summary>
    private sealed class KindCollector : IFieldVisitor
    {
        public List<string> Kinds { get; } = new();
        public void Visit(UnknownField field) => Kinds.Add("Unknown");
        public void Visit(DemographicsField field) => Kinds.Add("Demographics");
        public void Visit(DictationTemplateField field) => Kinds.Add($"Template:{field.Name}:{field.IsIndirectReference}");
        public void Visit(DictationTimeMarkerField field) => Kinds.Add("Time");
        public void Visit(ChoiceField field) => Kinds.Add("Choice");
        public void Visit(CurrentDateField field) => Kinds.Add("Date");
        public void Visit(ProblemListField field) => Kinds.Add($"ProblemList:{field.Name}");
    }

    /// <summary>
    /// Describes each function kind as "Kind:values", so one expected string covers the kind and
    /// its parsed parts.
    /// </summary>
    private sealed class FunctionDescriber : IFieldFunctionVisitor<string>
    {
        public string Visit(CaptionFieldFunction f) => "Caption:" + f.Text;
        public string Visit(ConditionalFieldFunction f) => $"Conditional:{f.FieldName}={f.FieldValue}?{f.TrueValue}:{f.FalseValue}";
        public string Visit(DefaultSelectionFieldFunction f) => "Default:" + f.Value;
        public string Visit(GetDiscreteDataFieldFunction f) => "Use:" + f.Name;
        public string Visit(HiddenFieldFunction f) => "Hidden";
        public string Visit(MultiSelectFieldFunction f) => "Multi:" + f.Conjunction;
        public string Visit(NoProgressFieldFunction f) => "NoProgress";
        public string Visit(SetDiscreteDataFieldFunction f) => "Name:" + f.Name;
        public string Visit(TextCaseFieldFunction f) => "Case:" + f.Value;
        public string Visit(UnknownFieldFunction f) => "Unknown:" + f.Value;
        public string Visit(ListFieldFunction f) => "List:" + string.Join(",", f.Items);
    }
}
