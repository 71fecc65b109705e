using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.FAME;
using PriraVik.BusinessObjects.UserProfile;
using Xunit;

namespace PriraVik.Tests.BusinessObjects
{
    public class ToolboxBackupsTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "bo-backups-" + Guid.NewGuid().ToString("N"));

        public ToolboxBackupsTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        private ToolboxBackupFile NewBackup(string name, DateTime created)
        {
            string path = Path.Combine(_folder, name);
            File.WriteAllText(path, "backup");
            return new ToolboxBackupFile { FilePath = path, Name = name, CreateDate = created };
        }

        [Fact]
        public void IndexIsSavedAsXmlAndReadBackOldestFirstWithoutMissingFiles()
        {
            // The folder is given with its separator so the index file lands inside it here too.
            var index = new ToolboxBackups(_folder + Path.DirectorySeparatorChar);
            var newer = NewBackup("b.bak", new DateTime(2020, 5, 2));
            var older = NewBackup("a.bak", new DateTime(2020, 5, 1));
            var gone = NewBackup("c.bak", new DateTime(2020, 5, 3));
            index.Add(newer);
            index.Add(older);
            index.Add(gone);
            File.Delete(gone.FilePath);

            List<ToolboxBackupFile> read = new ToolboxBackups(_folder + Path.DirectorySeparatorChar).Backups();

            Assert.Equal(new[] { "a.bak", "b.bak" }, read.Select(k => k.Name));
            Assert.Equal(new DateTime(2020, 5, 1), read[0].CreateDate);
        }

        [Fact]
        public void DeleteBackupRemovesTheEntryAndTheFile()
        {
            var index = new ToolboxBackups(_folder + Path.DirectorySeparatorChar);
            var one = NewBackup("a.bak", new DateTime(2020, 5, 1));
            var two = NewBackup("b.bak", new DateTime(2020, 5, 2));
            index.Add(one);
            index.Add(two);

            List<ToolboxBackupFile> left = index.DeleteBackup(one);

            Assert.False(File.Exists(one.FilePath));
            Assert.Equal(new[] { "b.bak" }, left.Select(k => k.Name));
            Assert.Equal(new[] { "b.bak" }, index.Backups().Select(k => k.Name));
        }
    }

    public class BusinessRuleTests
    {
        [Theory]
        [InlineData("us", "", true)]
        [InlineData("CA", "", true)]
        [InlineData("DE", "", false)]
        [InlineData("US", "CO", false)]
        public void AddressNeedsStateOnlyForUsCanadaAndMexico(string country, string state, bool stateError)
        {
            var a = new Address { Country = country, Contact = "Max", Company = "Acme", Address1 = "100 Main St", City = "Denver", State = state, PostalCode = "80202" };

            string errors = a.Validate("Shipping Address");

            Assert.Equal(stateError, errors.Contains("Shipping Address State/Province"));
            Assert.Equal(country.ToUpper(), a.Country);
        }

        [Theory]
        [InlineData("", "ID is required.\n")]
        [InlineData("ab", "ID must be at least 3 characters.\n")]
        [InlineData("abcdef", "ID cannot exceed 5 characters.\n")]
        [InlineData("select", "ID is required.\n")]
        [InlineData(" abc ", "")]
        public void ValidateStringReportsLengthProblems(string value, string expected)
        {
            string message = "";
            Strings.ValidateString(value, 3, 5, ref message, "ID");
            Assert.Equal(expected, message);
        }

        [Fact]
        public void TelephoneKeepsDigitsAndFormatsTenDigitNumbers()
        {
            var t = new Telephone("555.123.4567") { Extension = "x 12" };
            Assert.Equal("5551234567", t.CleanPhoneNumber);
            Assert.Equal("12", t.CleanExtension);
            Assert.Equal("(555) 123-4567", t.FormattedPhone);
            Assert.Equal("+44 20 7946", new Telephone("+44 20 7946").FormattedPhone);
        }

        [Fact]
        public void SenderKeepsMeterAndHubInItsExtendedInformation()
        {
            var s = new Sender();
            s.FSMSMeter = " 1234567 ";
            s.SmartPostHubID = "5531";
            s.FSMSMeter = "7654321";

            Assert.Equal("7654321", s.FSMSMeter);
            Assert.Single(s.SenderExtendedInformation, k => k.Key == Sender.FSMSMeterKey);
            Assert.Contains(new KeyValuePair<string, string>(Sender.SmartPostHubIDKey, "5531"), s.SenderExtendedInformation);
            Assert.Equal("", new Sender().SmartPostHubID);
        }

        [Fact]
        public void SenderFailsOverToTheSecondaryServerAndBack()
        {
            var primary = new FSMSServer { Name = "Primary", Address = "10.0.0.1" };
            var secondary = new FSMSServer { Name = "Secondary", Address = "10.0.0.2" };
            var s = new Sender { DefaultFSMServer = primary, DefaultSecondaryFSMServer = secondary };

            Assert.Same(primary, s.ActiveFSMSServer);
            s.FailOverFSMSServer();
            Assert.Same(secondary, s.ActiveFSMSServer);
            s.FailOverFSMSServer();
            Assert.Same(primary, s.ActiveFSMSServer);

            var onlySecondary = new Sender { DefaultSecondaryFSMServer = secondary };
            Assert.Same(secondary, onlySecondary.ActiveFSMSServer);
        }

        [Fact]
        public void SenderValidateListsMissingFields()
        {
            var s = new Sender { Name = "Main", AccountNumber = "123456789", Company = "Acme", Address1 = "1 Main", City = "Denver", Country = "" };

            string errors = s.Validate();

            Assert.Equal("The following fields are required:\nState/Province\nPostal Code\nPhone\n", errors);
            Assert.Equal("US", s.Country);
        }

        [Fact]
        public void FameCredentialsAreKeptInTheAdditionalKeys()
        {
            var w = new WebServicesUserCredentials();
            w.FAMECredentials = new Credentials { ClientID = "id", ClientSecret = "secret", EnviromentUniqueID = "env", EnviromentLevel = ServerLevels.L3 };

            Assert.Equal(new[] { "id", "secret", "env", "L3" }, new[] { w.AdditionalKey1, w.AdditionalKey2, w.AdditionalKey3, w.AdditionalKey4 });
            Assert.Equal(ServerLevels.L3, w.FAMECredentials.EnviromentLevel);

            // Without an environment ID the level follows the server.
            var custom = new WebServicesUserCredentials { Server = ServerType.Custom };
            Assert.Equal(ServerLevels.Custom, custom.FAMECredentials.EnviromentLevel);
        }

        [Fact]
        public void ProfileItemReadsTypedValuesFromItsText()
        {
            var item = new ProfileItem { Value = "True" };
            Assert.True(item.ValueBool);
            item.ValueDouble = 2.5;
            Assert.Equal("2.5", item.Value);
            Assert.Equal(0, new ProfileItem { Value = "abc" }.ValueInt);
        }

        [Fact]
        public void ParameterizedCommandListsAndFillsItsParameters()
        {
            var p = new ParamterizedString { ParamterizedItem = "SELECT * FROM T WHERE A='^^Order^^' AND B='^^Line^^' OR A='^^Order^^'" };

            Assert.Equal(new[] { "Order", "Line" }, p.Parameters);
            Assert.Equal("SELECT * FROM T WHERE A='7' AND B='^^Line^^' OR A='7'", p.GetString(new Dictionary<string, string> { { "Order", "7" } }));
        }
    }
}
