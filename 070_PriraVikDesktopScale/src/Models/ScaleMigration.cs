/*
 * Performs a one-time move of a legacy scale setting into the machine-level master scale settings,
 * recorded by a marker file in the settings folder. CheckMigration returns early if the marker
 * exists. If the scale is already enabled, it writes the marker and returns. Otherwise it reads a
 * flag row from the SettingsItems table, and when that flag is "TRUE" it switches the machine to a
 * fixed scale implementation and publishes a notification. Any exception stops the run silently
 * before the marker is written, so the next call tries again.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.IO;
namespace PriraVik.Desktop.Scale.Models
{
    public class ScaleMigration : IScaleMigration
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;


        public ScaleMigration(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger)
        {
            this._EventAggregator = eventaggregator;
            this._Container = container;
            this._Logger = logger;
        }

        /// <summary>
        /// The string argument is not read by the method body.
        /// </summary>
        public void CheckMigration(string s = "")
        {
            if (ScaleMigrated)
                return;
            // A machine that already has the scale enabled is treated as migrated without touching
            // its settings.
            if (ScaleAlreadyEnabled())
            {
                ScaleMigrated = true;
                return;
            }
            try
            {
                string enkey = "Enabled-4534-8106-b85cd5b1e017";
                SQLProvider prov = new SQLProvider(_Container, _Logger);
                System.Data.DataTable dt = prov.GetRows("Select * from SettingsItems where [Key]='" + enkey + "';");
                // All three checks must pass. The row must exist, its Value must be non-null, and
                // the text must match "TRUE" in any case, so "true" and "True" both qualify.
                if (dt.Rows.Count > 0 && dt.Rows[0]["Value"] != null && dt.Rows[0]["Value"].ToString().ToUpper() == "TRUE")
                {
                    SetMettler();
                    _EventAggregator.GetEvent<NotificationAreaEvent>().Publish(new NotificationAreaPayload { Text = "We migrated your scale settings to a new module.  If you experience issues with your scale please contact support." });
                }

                // The poll time is set to one second whether or not the legacy flag was found.
                IScaleGeneralSettings gen = _Container.Resolve<IScaleGeneralSettings>();
                gen.ScalePollTimeInSeconds = 1;
                ScaleMigrated = true;



            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Settings are loaded at Machine level, keyed by this computer's name.
        /// </summary>
        private bool ScaleAlreadyEnabled()
        {
            SettingsImplementationLevel level = SettingsImplementationLevel.Machine;
            string uname = System.Environment.MachineName;
            MasterScaleSettings scale = _Container.Resolve<MasterScaleSettings>();
            scale.Load(level, uname);
            return scale.Enabled;
        }
        /// <summary>
        /// Errors are swallowed here, so the notification in CheckMigration is still published if
        /// saving fails.
        /// </summary>
        private void SetMettler()
        {
            try
            {
                SettingsImplementationLevel level = SettingsImplementationLevel.Machine;
                string uname = System.Environment.MachineName;
                MasterScaleSettings scale = _Container.Resolve<MasterScaleSettings>();
                scale.Load(level, uname);
                scale.Enabled = true;
                scale.ScaleType = "PriraVik.Scale.MettlerToldeo.Models.ScaleImplementation";
                scale.DimScaleType = "";
                scale.Save(level, uname);
            }
            catch (Exception)
            {

            }

        }

        private string ScaleMigratedFile => Paths.SettingsPath + "MasterScaleMigration.cfg";


        /// <summary>
        /// The marker's existence alone means migrated. The setter rewrites the file with a
        /// timestamp whatever value is assigned.
        /// </summary>
        private bool ScaleMigrated
        {
            get
            {
                if (File.Exists(ScaleMigratedFile))
                    return true;
                return false;
            }
            set
            {

                try
                {
                    if (File.Exists(ScaleMigratedFile))
                        File.Delete(ScaleMigratedFile);
                    File.WriteAllText(ScaleMigratedFile, "Migrated on: " + DateTime.Now);
                }
                catch (Exception)
                {

                }
            }

        }
    }
}
