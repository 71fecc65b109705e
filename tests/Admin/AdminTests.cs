using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Serialization;
using BelraZo;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.UserProfile;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.DataHelper.Translation;
using PriraVik.DatabaseCopy.Business.Profiles;
using PriraVik.Desktop.SQLControlPanel;
using PriraVik.Desktop.TransEdit.ViewModels;
using PriraVik.Desktop.TranslationEditor.GUI.Services;
using PriraVik.Tests.Data;
using Unity;
using Xunit;
using ProfileItemProvider = PriraVik.Data.SQLProvider.UserProfile.ProfileItemProvider;
using ProfileProvider = PriraVik.Data.SQLProvider.UserProfile.ProfileProvider;
using RoleProvider = PriraVik.Data.SQLProvider.RoleProvider;
using SettingsFileProvider = PriraVik.Data.SQLProvider.SettingsFileProvider;

namespace PriraVik.Tests.Admin
{
    /// <summary>
    /// The administration screens' jobs on the local database: sign-in (119) and role checks
    /// through 006's security provider, user profiles read over the module defaults, saved text
    /// translations (067), SQL run from the Database Console (126), and Trans Edit's FSMS send (023).
    /// </summary>
    [Collection("Infrastructure settings folder")]
    public class AdminTests
    {
        private static SecureString Secure(string s)
        {
            var secure = new SecureString();
            foreach (char c in s) secure.AppendChar(c);
            return secure;
        }

        private static IUnityContainer Database()
        {
            LocalDatabase.Create();
            var container = LocalDatabase.Container();
            container.RegisterType<ISecurityProvider, RoleProvider>();
            return container;
        }

        [Fact]
        public void StandardSignInGoesThroughTheSecurityProvider()
        {
            var container = Database();
            var security = container.Resolve<ISecurityProvider>();
            int id = security.User_Add("ann", Secure("pw-1"), "Ann Lee");
            var authorize = new PriraVikAuthenticate(container, container.Resolve<ILogger>());

            var ok = authorize.AuthenticateUser("ann", Secure("pw-1"), new Dictionary<string, string>());
            Assert.True(ok.Authenicated);
            Assert.Equal(id, ok.User.UserId);

            var wrong = authorize.AuthenticateUser("ann", Secure("pw-2"), new Dictionary<string, string>());
            Assert.False(wrong.Authenicated);
            Assert.StartsWith("Authentication of user failed", wrong.Message);

            security.User_DisableEnable(id, true);
            Assert.Contains("disabled", authorize.AuthenticateUser("ann", Secure("pw-1"), null).Message);
            Assert.Equal("User name was empty", authorize.AuthenticateUser(null, Secure("pw-1"), null).Message);
        }

        [Fact]
        public void SignedInUserGetsTheSecuredItemsOfItsGroupsRole()
        {
            var container = Database();
            var security = container.Resolve<ISecurityProvider>();
            int user = security.User_Add("bob", Secure("pw"), "Bob");
            int group = security.Group_Add("Dock");
            security.UserGroup_Add(user, group);
            int role = security.Role_Add("Shippers");
            security.GroupRole_Add(role, group);
            security.SecuredItem_Add("Ship_Delete", "Disabled", true, true, new List<string> { "Global" }, role);

            var signedIn = new PriraVikAuthenticate(container, null).AuthenticateUser("bob", Secure("pw"), null).User;
            Assert.Equal("Dock", signedIn.ParentGroup.GroupName);

            var items = security.SecuredItem_GetItems(signedIn.UserId, signedIn.ParentGroup);
            var item = Assert.Single(items, k => k.KeyName == "Ship_Delete");
            Assert.True(item.IsDiabled);
            Assert.Empty(security.SecuredItem_GetItems(null, null));
        }

        [Fact]
        public void SavedProfileItemsAreReadOverTheModuleDefaults()
        {
            var container = Database();
            container.RegisterType<IProfileProvider, ProfileProvider>();
            container.RegisterType<IProfileItemProvider, ProfileItemProvider>();
            container.RegisterType<IModuleProfileItems, DatabaseCopyProfileItems>("DatabaseCopyProfile_20200407");
            const string key = "DatabaseCopyTablesToIgnore-SignatureType-20200407";

            int profile = container.Resolve<IProfileProvider>().Insert(new Profile { Name = "Dock" });
            container.Resolve<IProfileItemProvider>().Insert(new ProfileItem { ProfileID = profile, Key = key, Name = "Tables", Value = "Senders", Behaviour = Behaviours.Hidden });
            container.Resolve<IProfileItemProvider>().Insert(new ProfileItem { ProfileID = profile, Key = "Other-Key", Name = "Other", Value = "1" });

            var load = new LoadUserProfile(container);
            var loaded = load.LoadedProfile(profile);
            var tables = Assert.Single(loaded, k => k.Key == key);
            Assert.Equal("Senders", tables.Value);
            Assert.Equal(Behaviours.Hidden, tables.Behaviour);
            Assert.Contains(loaded, k => k.Key == "Other-Key");
            Assert.NotEqual("Senders", Assert.Single(load.CleanProfile, k => k.Key == key).Value);
        }

        [Fact]
        public void SavedTranslationIsLoadedAndApplied()
        {
            var container = Database();
            container.RegisterType<ISettingFileProvider, SettingsFileProvider>();
            // As the translation editor builds it: lower case, then a trim of both ends.
            var lower = new TranslationItem { ManipulationType = Manipulations.CaseAdjustment };
            lower.SetObject(new CaseAdjustment { CaseType = CaseTypes.Lowercase });
            var trim = new TranslationItem { ManipulationType = Manipulations.TrimText };
            trim.SetObject(new Trim { TrimingType = TrimType.UNTOUCHED });
            var saved = new SavedTranslation { TranslationName = "lower", TranslationGUID = "T-1", TranslationItems = new List<TranslationItem> { lower, trim } };
            var xml = new StringBuilder();
            using (var w = new StringWriter(xml)) new XmlSerializer(typeof(SavedTranslation)).Serialize(w, saved);
            const string type = "PriraVik.DataHelper.Translation.SavedTranslation";
            container.Resolve<ISettingFileProvider>().Insert(new DatabaseSettingFile { Name = "lower", SettingType = type, SettingSubType = type, XML = xml.ToString(), CreateDate = DateTime.Now });

            List<SavedTranslation> loaded = ((ISavedTranslations)container.Resolve<LoadTranslations>()).LoadTranslations();

            var use = new TranslationItem { ManipulationType = Manipulations.SavedTranslationItem };
            use.SetObject(new SavedTranslationSetting { TranslationGUID = "T-1" });
            var mapping = new ManipulateData { TranslationItems = new List<TranslationItem> { use } };
            // UNTOUCHED keeps the surrounding spaces that the first pass would otherwise trim.
            Assert.Equal(" abc ", Assert.Single(loaded).Apply(" ABC ", null, loaded));
            Assert.Equal("abc", mapping.Apply(" ABC ", null, loaded));
        }

        [Fact]
        public void DatabaseConsoleRunsStatementsOnTheLocalDatabase()
        {
            var container = Database();
            container.RegisterType<ISQLConnection, SQLProvider>();
            var sql = container.Resolve<ISQLConnection>();

            Assert.Equal(1, sql.RunNonQuery("INSERT INTO Roles (RoleName) VALUES ('Console')"));
            var rows = sql.GetRows("SELECT RoleName FROM Roles");
            Assert.Equal("Console", rows.Rows.Cast<System.Data.DataRow>().Single()["RoleName"]);
            Assert.ThrowsAny<Exception>(() => sql.GetRows("SELECT * FROM NoSuchTable"));
        }

        [Fact]
        public void TransEditSendsTheTransactionAndShowsTheReply()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            string received = null;
            var server = Task.Run(() =>
            {
                // The socket wrapper connects once when made and again to send; answer the one
                // that sends.
                while (received == null)
                {
                    var client = listener.AcceptTcpClient();
                    var stream = client.GetStream();
                    var buffer = new byte[4096];
                    stream.ReadTimeout = 2000;
                    int n;
                    try { n = stream.Read(buffer, 0, buffer.Length); } catch (IOException) { continue; }
                    if (n == 0) continue;
                    received = Encoding.ASCII.GetString(buffer, 0, n);
                    var reply = Encoding.ASCII.GetBytes("0,\"120\"1,\"REF\"29,\"794\"99,\"\"");
                    stream.Write(reply, 0, reply.Length);
                }
            });
            var vm = new TransEditViewModel(null, new Microsoft.Practices.Prism.Events.EventAggregator(), new UnityContainer(), null)
            {
                ServerAddress = "127.0.0.1",
                Port = ((IPEndPoint)listener.LocalEndpoint).Port,
                TransIn = "0,\"020\"1,\"REF\"99,\"\""
            };
            vm.FieldNumber = "25";
            vm.FieldValue = "X";
            vm.AddField();

            var status = vm.Send();
            Assert.True(server.Wait(5000));
            listener.Stop();

            Assert.True(status.Success, status.Message);
            Assert.Equal("0,\"020\"1,\"REF\"25,\"X\"99,\"\"", received);
            Assert.Equal("0,\"120\"1,\"REF\"29,\"794\"99,\"\"", vm.TransOut);
            Assert.Single(vm.HistoryOut);
        }
    }
}
