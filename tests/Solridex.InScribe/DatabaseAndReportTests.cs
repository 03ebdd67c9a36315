/*
 * Round-trips data through four stores: a patient through the database XML serializer, a stream
 * through file encryption with name-derived salts, login credentials through their encrypted
 * properties, and a transcription log through the CSV report. Each test writes a value and then
 * reads it back or parses it. Each one checks what survives the round trip and what changes on the
 * way.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Solridex.Core;
using Solridex.InScribe;
using Solridex.InScribe.Subsystems.ConnectionSettings.Entities;
using Solridex.InScribe.Subsystems.Database;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.Subsystems.Reporting.CSVReports;
using Solridex.InScribe.Subsystems.Reporting.Entities;
using Xunit;

namespace Solridex.Tests.InScribe
{
    public class DatabaseAndReportTests
    {
        [Fact]
        public async Task DatabasePatientIsWrittenAndReadBack()
        {
            IXmlSerializer<ClientPatient> serializer = new DatabaseXmlObjectSerializer();
            // LastName carries U+0001, which XML 1.0 forbids, and FirstName is left unset so the
            // test can check that null survives the round trip.
            var patient = new ClientPatient
            {
                Id = new Uri("http://127.0.0.1/patients/7"),
                LastName = "Doe \u0001",
                Birthdate = new DateTimeOffset(1980, 2, 3, 0, 0, 0, TimeSpan.Zero),
                Location = new ClientLocation { Id = new Uri("http://127.0.0.1/locations/1"), Name = "Ward A" },
                AddToDB = true,
            };

            var xml = await serializer.SerializeDocumentAsync(patient, "Patient", false);
            var back = await serializer.DeserializeDocumentAsync(xml);

            Assert.Equal(patient.Id, back.Id);
            Assert.Equal("Doe ", back.LastName); // invalid XML characters are dropped on write
            Assert.Equal(patient.Birthdate, back.Birthdate);
            Assert.Equal("Ward A", back.Location.Name);
            Assert.True(back.AddToDB);
            Assert.Null(back.FirstName);
        }

        [Fact]
        public async Task DatabaseFileEncryptionRoundTripsAndNeedsTheSameSalt()
        {
            // Both directions use the same password and IV, so only the salt varies between the
            // attempts below.
            byte[] password = new byte[16], iv = new byte[16];
            var plain = new MemoryStream(System.Text.Encoding.UTF8.GetBytes("<Database/>"));
            var encrypted = new MemoryStream();
            await EncryptionFactory.EncryptAsync(plain, encrypted, EncryptionFactory.GetSalt("Db.enc"), password, iv);

            encrypted.Position = 0;
            var decrypted = new MemoryStream();
            // The test expects the salts got from "Db.enc" and "db.xml" to decrypt each other's
            // output.
            await EncryptionFactory.DecryptAsync(encrypted, decrypted, EncryptionFactory.GetSalt("db.xml"), password, iv);
            Assert.Equal("<Database/>", System.Text.Encoding.UTF8.GetString(decrypted.ToArray()));

            // Rewound so the failing attempt reads the same ciphertext from its start.
            encrypted.Position = 0;
            // ThrowsAnyAsync accepts any exception type, derived ones included, so how the wrong
            // salt fails is left open.
            await Assert.ThrowsAnyAsync<Exception>(() => EncryptionFactory.DecryptAsync(encrypted, new MemoryStream(), EncryptionFactory.GetSalt("other"), password, iv));
        }

        [Fact]
        public void CredentialsAreStoredEncryptedAndReadBack()
        {
            var saved = new LoginCredentials { Id = "1", UserName = "mt", CompanyCode = "ACME" };
            // Setting UserName fills EncryptedUserName, so the stored value differs from the plain
            // text.
            Assert.NotEqual("mt", saved.EncryptedUserName);

            // Only the encrypted fields are set, so the combined "user/company" value must come
            // from decryption.
            var loaded = new LoginCredentials { EncryptedUserName = saved.EncryptedUserName, EncryptedCompanyCode = saved.EncryptedCompanyCode };
            Assert.Equal("mt/ACME", loaded.UserNameandCompanyCode);
            // A value that is not ciphertext reads back as null rather than throwing.
            Assert.Null(new LoginCredentials { EncryptedUserName = "not encrypted" }.UserName);
        }

        [Theory]
        [InlineData(false, "\"Transcription ID\",\"Clinic\",\"Dr\",\"Type\",\"Loc\",\"Job Type\",\"Stat\",\"Lines\",\"Length\"", "\"12\",\"A \"\"B\"\"\",\"\",\"\",\"\",\"\",\"Yes\",\"40\",\"3:00\"")]
        [InlineData(true, "\"Transcription ID\",\"Clinic\",\"Dr\",\"Type\",\"Loc\",\"Job Type\",\"Stat\",\"Lines\",\"QT Lines\",\"Length\"", "\"12\",\"A \"\"B\"\"\",\"\",\"\",\"\",\"\",\"Yes\",\"40\",\"\",\"3:00\"")]
        public async Task TranscriptionLogCsvReportHasOneColumnPerHeader(bool includeQTLines, string header, string row)
        {
            var labels = new ReportingLabelsEntity { Client = "Clinic", Dictator = "Dr", DocumentType = "Type", Location = "Loc" };
            // The embedded quotes test CSV doubling, and IsStat true appears as "Yes". Labels and
            // fields left unset become empty quoted columns, and QT Lines, when included, is empty
            // before Length.
            var entries = new[] { new TranscriptionLogEntity { TranscriptionID = 12, Client = "A \"B\"", IsStat = true, Lines = 40, DictationMinutes = "3:00" } };

            using var stream = await new TranscriptionLogReport(entries, labels, "Log", includeQTLines).GetReport();
            // Rewound so reading starts at the beginning, wherever GetReport left the position.
            stream.Position = 0;
            // The trailing newline after the row makes Split yield a final empty element, hence
            // the "" expected.
            var lines = new StreamReader(stream).ReadToEnd().Split(Environment.NewLine);

            Assert.Equal(new[] { header, row, "" }, lines);
        }
    }
}
