/*
 * Tests HeaderConfigurationSerializer's XML round trip for a header Configuration and a search
 * Query. It also tests how a Field's Source and Attribute strings map to typed field classes, and
 * how the data visitors convert field data. WriteAsync opens the root element in the serializer's
 * namespace and lets the serializer write the content. ReadAsync places a reader on that root
 * before handing it over. A round trip counts as lossless when writing, reading and writing again
 * gives the identical string.
 */
using System.Text;
using System.Xml;
using Solridex.Core;
using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.DataVisitors;
using Solridex.Model.HeaderConfiguration.Demographics;
using Solridex.Model.HeaderConfiguration.Fields;
using Solridex.Model.HeaderConfiguration.Searching;
using Xunit;

namespace Solridex.Tests.HeaderConfiguration
{
    public class HeaderConfigurationSerializerTests
    {
        /// <summary>
        /// The namespace every root element is written in, so the serializer finds its elements
        /// when reading.
        /// </summary>
        const string Ns = HeaderConfigurationSerializer.NAMESPACE_NS;

        /// <summary>
        /// The helper writes the start element itself and the serializer fills it. Disposing the
        /// XmlWriter closes the open root element and flushes everything into the builder.
        /// </summary>
        static async Task<string> WriteAsync<T>(T value, string root)
        {
            var builder = new StringBuilder();
            using (var writer = XmlWriter.Create(builder, new XmlWriterSettings { Async = true, OmitXmlDeclaration = true }))
            {
                writer.WriteStartElement(root, Ns);
                await ((IXmlSerializer<T>)new HeaderConfigurationSerializer()).SerializeAsync(value, writer);
            }
            return builder.ToString();
        }

        static async Task<T> ReadAsync<T>(string xml)
        {
            using var reader = XmlReader.Create(new StringReader(xml), new XmlReaderSettings { Async = true });
            // MoveToContentAsync skips any leading whitespace or declaration so the serializer
            // starts on the root element.
            await reader.MoveToContentAsync();
            return await ((IXmlSerializer<T>)new HeaderConfigurationSerializer()).DeserializeAsync(reader);
        }

        /// <summary>
        /// Every control made here is required, has a maximum length of 20 and the choices "a" and
        /// "b", and is labelled with its data type's enum name, so the three controls differ only
        /// in field and type.
        /// </summary>
        static DemographicControl Control(IField field, FieldDataType type) => new() { Label = type.ToString(), Field = field.ToField(), DataType = type, IsRequired = true, MaximumLength = 20, Choices = new() { "a", "b" } };

        [Fact]
        public async Task ConfigurationAndSearchQueryXmlIsReadAndWrittenBackUnchanged()
        {
            var configuration = new Configuration
            {
                Name = "Radiology",
                Description = "Header for radiology",
                Demographics = new DemographicConfiguration
                {
                    Controls = new()
                    {
                        Control(new PatientField { Property = PatientFieldProperty.Birthdate }, FieldDataType.Date),
                        Control(PatientVisitField.AccountNumber, FieldDataType.Text),
                        Control(new OrderField { Property = OrderFieldProperty.AccessionNumber }, FieldDataType.Integer),
                    },
                    Fields = new() { new UserField(2, "Ward", true, new[] { "East", "West" }) },
                },
                PatientSearching = new SearchingConfiguration
                {
                    Sources = new() { Sources.Patient },
                    Target = Sources.PatientVisit,
                    Criteria = new() { new Criterion { Label = "Last name", Type = FieldDataType.Text, Field = new PatientField { Property = PatientFieldProperty.LastName }.ToField() } },
                    Columns = new() { new Column { Label = "Visit", Type = FieldDataType.Uri, Field = PatientVisitField.URI.ToField() } },
                },
                RemovedPatientTranscriptionTag = new Uri("http://127.0.0.1/tags/removed"),
            };
            var query = new Query
            {
                Sources = new() { Sources.Order },
                Parameters = new() { new QueryParameterFieldData { Field = PatientVisitField.AppointmentDate.ToField(), Data = new DateData { Data = new DateTime(2020, 5, 1) }, Operator = QueryParameterFieldDataOperator.Minimum } },
                Columns = new() { new OrderField { Property = OrderFieldProperty.OrderNumber }.ToField() },
                Filters = new() { new FieldData { Field = PatientVisitField.UserField1.ToField(), Data = new TextData { Data = "stat" } } },
            };

            var configurationXml = await WriteAsync(configuration, "Configuration");
            var queryXml = await WriteAsync(query, "Query");
            var readConfiguration = await ReadAsync<Configuration>(configurationXml);
            var readQuery = await ReadAsync<Query>(queryXml);

            // Equal strings show nothing was lost or reordered, including the user field, the
            // search configuration and the removed-patient tag URI.
            Assert.Equal(configurationXml, await WriteAsync(readConfiguration, "Configuration"));
            Assert.Equal(queryXml, await WriteAsync(readQuery, "Query"));

            // The typed fields come back as their generic Source and Attribute strings; for
            // example, the Birthdate PatientField reads as "Patient.Birthdate".
            Assert.Equal(new[] { "Patient.Birthdate", "PatientVisit.AccountNumber", "Order.AccessionNumber" },
                readConfiguration.Demographics.Controls.Select(c => $"{c.Field.Source}.{c.Field.Attribute}"));
            // Index 2 is the Order control, so this checks that MaximumLength survived on a
            // non-patient field.
            Assert.Equal(20, readConfiguration.Demographics.Controls[2].MaximumLength);
            var userField = Assert.IsType<UserField>(Assert.Single(readConfiguration.Demographics.Fields));
            // A user field built with index 2 reads back with the id UserField.UserField2Id,
            // alongside its label and required flag.
            Assert.Equal((UserField.UserField2Id, 2, "Ward", (bool?)true), (userField.Id, userField.Index.Value, userField.Label, userField.IsRequired));
            Assert.Equal(new[] { "East", "West" }, userField.Choices);
            Assert.Equal("Last name", readConfiguration.PatientSearching.Criteria.Single().Label);
            var parameter = readQuery.Parameters.Single();
            Assert.Equal(QueryParameterFieldDataOperator.Minimum, parameter.Operator);
            // DateDataVisitor unwraps the DateData parameter back to the date 2020-05-01 that was
            // written.
            Assert.Equal(new DateTime(2020, 5, 1), parameter.Data.ApplyVisitor(DateDataVisitor.Instance));
            Assert.Equal("stat", readQuery.Filters.Single().Data.ApplyVisitor(StringDataVisitor.Instance));
        }

        /// <summary>
        /// Source and attribute must both match exactly. "Author" is not a PatientVisit attribute,
        /// and the lowercase "patient" is not a known source, so both fall back to UnknownField.
        /// </summary>
        [Theory]
        [InlineData("PatientVisit", "Bed", typeof(PatientVisitField))]
        [InlineData("PatientVisit", "Author", typeof(UnknownField))]
        [InlineData("Order", "OrderNumber", typeof(OrderField))]
        [InlineData("patient", "Id", typeof(UnknownField))]
        public void FieldsAreRecognisedByCaseSensitiveSourceAndEnumName(string source, string attribute, Type expected)
        {
            var kind = new Field { Source = source, Attribute = attribute }.ApplyVisitor(new KindVisitor());
            Assert.Equal(expected, kind);
        }

        /// <summary>
        /// Each Visit returns the runtime type it was dispatched to, so the test sees which field
        /// class the Field was recognised as.
        /// </summary>
        class KindVisitor : IFieldVisitor<Type>
        {
            public Type Visit(PatientField field) => field.GetType();
            public Type Visit(PatientVisitField field) => field.GetType();
            public Type Visit(OrderField field) => field.GetType();
            public Type Visit(HeaderField field) => field.GetType();
            public Type Visit(UnknownField field) => field.GetType();
        }

        [Fact]
        public void DataVisitorsParseTextWhereTheyCanAndRefuseOtherKinds()
        {
            // Text that parses as an integer gives 12, while "twelve" gives null rather than an
            // exception.
            Assert.Equal(12, new TextData { Data = "12" }.ApplyVisitor(IntegerDataVisitor.Instance));
            Assert.Null(new TextData { Data = "twelve" }.ApplyVisitor(IntegerDataVisitor.Instance));
            // A visitor that has no conversion for a data kind throws NotImplementedException, as
            // the Uri visitor does for text and the Moment visitor does for a date.
            Assert.Throws<NotImplementedException>(() => new TextData { Data = "x" }.ApplyVisitor(UriDataVisitor.Instance));
            Assert.Throws<NotImplementedException>(() => new DateData().ApplyVisitor(MomentDataVisitor.Instance));
        }
    }
}
