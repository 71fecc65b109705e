/*
 * Test action that overwrites two columns in every row of a DataTable passed under the "Object"
 * key, but only when it is given its own settings object. The table's rows are edited in place, so
 * the caller sees the new values through the same table object. Any other input is left untouched.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace PriraVik.Desktop.Link.AddressVerification.Actions
{
    public class TestModifyDataSetAction : IAction
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        public TestModifyDataSetAction(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }
        /// <summary>
        /// Writes only when a logger was injected and logging is enabled; the category, priority
        /// and id are fixed.
        /// </summary>
        private void LogError(string s) { if (_Logger != null && _Logger.LoggingEnabled()) { _Logger.Log(s, "Link", Priority.Medium, 56, TraceEventType.Error); } }


        /// <summary>
        /// Returns without change unless st is exactly TestDatasetActionSettings (a subclass fails
        /// the GetType check) and Values holds an "Object" entry. That entry must be exactly a
        /// DataTable; any other type, including a derived table, is ignored.
        /// </summary>
        public void ApplyAction(ref Dictionary<string, object> Values, Object st)
        {
            if (st == null || st.GetType() != SettingType)
                return;
            if (Values.Count(k => k.Key == "Object") < 1)
                return;
            object items = (Object)(Values.First(k => k.Key == "Object").Value);
            if (items.GetType() == typeof (System.Data.DataTable ))
            {
                foreach (DataRow row in ((DataTable)items).Rows)
                {
                    // Columns 1 and 5 are set by index, so each row needs at least six columns; a
                    // narrower table throws from the indexer on the first row.
                    row[1] = "GR";
                    row[5] = "Sun Shine Kitty Face";
                }
            }
        }

        public Type ControlForEditing
        {
            get { return null; }
        }

        public string Description
        {
            get { return "Dataset Test Action"; }
        }

        public Type ObjectType
        {
            get { return typeof(string); }
        }

        public bool ProceedSet
        {
            get { return false; }
        }

        /// <summary>
        /// ApplyAction compares the settings object's exact type against this.
        /// </summary>
        public Type SettingType
        {
            get { return typeof(TestDatasetActionSettings); }
        }
    }



    /// <summary>
    /// Settings type with no fields; an instance only has to pass the type check in ApplyAction.
    /// </summary>
    [Serializable()]
    public class TestDatasetActionSettings
    {
        public TestDatasetActionSettings()
        {
        }
    }

}
