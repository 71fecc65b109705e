using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using Unity;
using Xunit;
using IO = PriraVik.Desktop.Link.ActionEvents.IO;
using Time = PriraVik.Desktop.Link.ActionsEvents.Time;
using Script = PriraVik.Desktop.Link.CSharpActions;

namespace PriraVik.Tests.LinkPlugins
{
    public class LinkPluginTests
    {
        private sealed class NoLogger : ILogger
        {
            public void Log(string message, string category, Priority priority, int eventId, TraceEventType eventType) { }
            public bool LoggingEnabled() { return false; }
            public void ReloadSettings(string settingsPath) { }
        }

        /// <summary>The wizard engine of a loaded Link integration: records the events raised.</summary>
        private sealed class RecordingEngine : IIntegrationWizardEngine
        {
            public readonly List<KeyValuePair<string, Dictionary<string, object>>> Raised = new List<KeyValuePair<string, Dictionary<string, object>>>();
            public void ProcessEvent(string primaryID, Dictionary<string, object> Values) { Raised.Add(new KeyValuePair<string, Dictionary<string, object>>(primaryID, Values)); }
            public void ProcessEvent(string primaryID) { ProcessEvent(primaryID, new Dictionary<string, object>()); }
            public void ProcessBatch(string jobID, object additionalInformation) { }
            public void ProcessBatch(string jobID, object additionalInformation, string fileName) { }
            public List<string> ExportMappingGUID { get { return new List<string>(); } }
            public string ImportMappingTypeGUID { get { return ""; } }
            public IIntegrationWizardEngine GetNewIntegrationInstance(int id) { return this; }
            public List<IntegrationWizardItem> GetWizardIntegrations() { return new List<IntegrationWizardItem>(); }
            public void SetIntegration(int ID) { }
            public void ClearSelected() { }
            public int? LoadedWizardID { get { return 1; } }
            public List<object> GetObjects(IntegrationWizardImport import) { return new List<object>(); }
            public List<IntegrationWizardItem> GetWizardBatches(List<string> groupingIDs) { return new List<IntegrationWizardItem>(); }
            public void SaveObject(string IntegrationID, object toSave) { }
        }

        private static UnityContainer Container(RecordingEngine engine = null)
        {
            var c = new UnityContainer();
            c.RegisterInstance<IEventAggregator>(new EventAggregator());
            c.RegisterInstance<ILogger>(new NoLogger());
            c.RegisterInstance<IUserSecurityPermissions>(null);
            c.RegisterInstance<ISavedScriptsAndTranslationService>(null);
            if (engine != null)
            {
                c.RegisterInstance<ISelectedIntegration>(new SelectedIntegration { IsWizard = true });
                c.RegisterInstance<IIntegrationWizardEngine>(engine);
            }
            return c;
        }

        [Fact]
        public void TimeLogic_DayOfWeek_PassesOnlyOnTheCheckedDays()
        {
            var logic = Container().Resolve<Time.Logic.TimeLogicItem>();
            int today = (int)DateTime.Now.DayOfWeek;
            var values = new Dictionary<string, object>();

            var onToday = new Time.Logic.TimeLogicSettings { LogicType = Time.Logic.TimeCheckType.DayOfWeek, Date1 = today.ToString() };
            var otherDays = new Time.Logic.TimeLogicSettings { LogicType = Time.Logic.TimeCheckType.DayOfWeek, Date1 = string.Concat("0123456".Replace(today.ToString(), "")) };

            Assert.True(logic.ProcessLogicEvent(ref values, onToday));
            Assert.False(logic.ProcessLogicEvent(ref values, otherDays));
        }

        [Fact]
        public void FileMove_MovesTheLinkFileRenamedAndRaisesFileMoved()
        {
            string dir = Path.Combine(Path.GetTempPath(), "linkio_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "out"));
            string file = Path.Combine(dir, "orders.csv");
            File.WriteAllText(file, "a,b");
            var engine = new RecordingEngine();
            var action = Container(engine).Resolve<IO.Actions.FileMoveAction>();
            var values = new Dictionary<string, object> { { "FileName_20160501", file } };
            var settings = new IO.Actions.FileMoveActionSettings { NewFolder = Path.Combine(dir, "out"), AppendTextTo = IO.Actions.AppendNameType.AppendStart, AppendText = "done_" };

            action.ApplyAction(ref values, settings);

            string moved = Path.Combine(dir, "out", "done_orders.csv");
            Assert.True(File.Exists(moved));
            Assert.False(File.Exists(file));
            Assert.Equal("LinkFileHasBeenMoved", engine.Raised[0].Key);
            Assert.Equal(moved, engine.Raised[0].Value["LinkMoveFile_NewFileName"]);

            // Moving again finds no file: the failure event carries the error.
            action.ApplyAction(ref values, settings);
            Assert.Equal("LinkFileHasNotBeenMoved", engine.Raised[1].Key);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void ScriptAction_WritesAScriptThatCompilesAndChangesTheLinkValues()
        {
            var options = new Script.Models.CreateScriptOptions
            {
                ClassName = "My Script",
                ActionType = new Script.CSharpScript.GenericScript(),
                Method = "Values[\"Total\"] = (int)GetObject(ref Values, \"A\", \"\", \"System.Int32\") + 2;"
            };
            // In the program every module's assemblies are loaded; here only what earlier tests
            // touched is. The script names the shipping integration's namespaces once the shipping
            // screen is loaded, so the assemblies the loaded ones reference are loaded too.
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies().Where(k => !k.IsDynamic && k.FullName.StartsWith("PriraVik")).ToList())
                foreach (var r in a.GetReferencedAssemblies().Where(k => k.Name.StartsWith("PriraVik")))
                    try { System.Reflection.Assembly.Load(r); } catch (System.IO.IOException) { }
            string source = Script.Models.CreateClassMethod.CreateScript(options);

            // CompileScript hands this text to CSharpCodeProvider with the loaded assemblies as
            // references; its output file sits under the program's Windows settings path, which
            // mcs cannot turn into an assembly name here, so the test compiles the same text.
            var parameters = new System.CodeDom.Compiler.CompilerParameters { GenerateInMemory = true };
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (!a.IsDynamic && a.Location.EndsWith(".dll") && !a.Location.Contains("TestHost")) parameters.ReferencedAssemblies.Add(a.Location);
            }
            var result = new Microsoft.CSharp.CSharpCodeProvider().CompileAssemblyFromSource(parameters, source);
            Assert.False(result.Errors.HasErrors, string.Join("\n", result.Errors.Cast<System.CodeDom.Compiler.CompilerError>().Where(e => !e.IsWarning)));

            var run = (Script.Actions.IRunAction)Activator.CreateInstance(result.CompiledAssembly.GetType(options.CompliedClassName));
            var values = new Dictionary<string, object> { { "A", 40 } };
            run.ProcessAction(ref values, options.ActionType);
            Assert.Equal(42, values["Total"]);
        }
    }
}
