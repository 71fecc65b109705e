/*
 * Reads a settings file from a given folder, parses it into a dynamic XML object and passes it to
 * eight section readers in turn, each in its own try block. A failing section is logged and the
 * remaining ones still run. After the readers, profile items are built and saved against the
 * selected default profile's database ID. The startup-screen step writes a start-module setting
 * for this machine at global level from the entries in objFS. A separate helper publishes status
 * text to a dialog on the UI thread.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.DataHelper;
using PriraVik.BusinessObjects.Shipping;
using System.Xml.Serialization;

using PriraVik.Desktop.MIBEVIO.Models;
using PriraVik.Desktop.MIBEVIO.Utilities;

using PriraVik.BusinessObjects.UserProfile;
using System.Dynamic;

namespace PriraVik.Desktop.MIBEVIO.ViewModels
{
    public partial class MigrationUIViewModel : PopupViewModelBase, IMigrationUIViewModel
    {
        #region MethodsNew

        /// <summary>
        /// No separator is inserted between the folder and Constants.SettingsFileName, so unless
        /// the constant supplies one, the caller's path must already end with one for the file to
        /// be found.
        /// </summary>
        private void LoadSystemSettings(string fXCTdbPath)
        {
            // One logger gathers messages for the whole load, and WriteToLog receives the full
            // accumulated list after each failure, not just the newest message.
            CustomLogger objLogger = new CustomLogger();
            string strSettingsFileContent = string.Empty;
            try
            {
                // If the file is missing or unreadable, the exception reaches the outer catch, so
                // no section is read and nothing is saved.
                using (StreamReader reader = new StreamReader(fXCTdbPath + Constants.SettingsFileName))
                {
                    strSettingsFileContent = reader.ReadToEnd();
                }
                dynamic dynAllSettings = new DynamicXMLParser(strSettingsFileContent);
                
                // The functionality reader and the startup screen share one try block, so if the
                // reader throws, the startup setting is not updated.
                try
                {
                    GetFunctionalitySettings(dynAllSettings);
                    SetStartupScreen();

                }
                catch (Exception exc)
                {
                    objLogger.LogMessages.Add("LoadSystemSettings (Get Functionality Settings): " + exc.Message.ToString());
                    WriteToLog(objLogger.LogMessages);
                }
                try
                {
                    GetPackageSettings(dynAllSettings);
                }
                catch (Exception exc)
                {                    
                    objLogger.LogMessages.Add("LoadSystemSettings (Get Package Settings): " + exc.Message.ToString());
                    WriteToLog(objLogger.LogMessages);
                }
                try
                {
                    GetExpressFreightSettings(dynAllSettings);
                }
                catch (Exception exc)
                {
                    objLogger.LogMessages.Add("LoadSystemSettings (Get Express Freight Settings): " + exc.Message.ToString());
                    WriteToLog(objLogger.LogMessages);
                }
                try
                {
                    GetLTLFreightSettings(dynAllSettings);
                }
                catch (Exception exc)
                {                    
                    objLogger.LogMessages.Add("LoadSystemSettings (Get LTL Freight Settings): " + exc.Message.ToString());
                    WriteToLog(objLogger.LogMessages);
                }
                try
                {
                    GetRateDisplaySettings(dynAllSettings);
                }
                catch (Exception exc)
                {                    
                    objLogger.LogMessages.Add("LoadSystemSettings (Get Rate Display Settings): " + exc.Message.ToString());
                    WriteToLog(objLogger.LogMessages);
                }
                try
                {
                    GetBasicHandlingSettings(dynAllSettings);
                }
                catch (Exception exc)
                {                    
                    objLogger.LogMessages.Add("LoadSystemSettings  (Get Basic Handling Settings): " + exc.Message.ToString());
                    WriteToLog(objLogger.LogMessages);
                }
                try
                {
                    GetAdvancedHandlingSettings(dynAllSettings);
                }
                catch (Exception exc)
                {                    
                    objLogger.LogMessages.Add("LoadSystemSettings  (Get Advanced Handling Settings): " + exc.Message.ToString());
                    WriteToLog(objLogger.LogMessages);
                }
                try
                {
                    GetTrackSettings(dynAllSettings);
                }
                catch (Exception exc)
                {                    
                    objLogger.LogMessages.Add("LoadSystemSettings (Get Track Settings): " + exc.Message.ToString());
                    WriteToLog(objLogger.LogMessages);
                }

                // This runs even when every section reader failed, because their exceptions were
                // caught above. A null SelectedDefaultProfile, or a DatabaseID with no value,
                // throws here and is logged by the outer catch.
                BuildProfileItems();
                this.Save(SelectedDefaultProfile.DatabaseID.Value, _ProfileItems, "");

            }
            catch (Exception exc)
            {
                objLogger.LogMessages.Add("LoadSystemSettings: " + exc.Message.ToString());
                WriteToLog(objLogger.LogMessages);
            }
        }

        /// <summary>
        /// Loads the "Start Modules" collection for this machine at global level and rewrites the
        /// default-module entry from DefaultScreen. Nothing happens if the container returns null
        /// for the collection.
        /// </summary>
        private void SetStartupScreen()
        {
            var machineName = Environment.MachineName;
            string strDelimit = "~^~";
            string settingKey = "DftModule-6b5244396030";
            var enumLevel = SettingsImplementationLevel.Global;
            ISettingsCollection objStartCollection = _Container.Resolve<ISettingsCollection>("Start Modules");
            IApplicationCommands objAppCmds = _Container.Resolve<IApplicationCommands>();
            if (objStartCollection != null)
            {
                objStartCollection.Load(enumLevel, machineName);

                // Only an existing key is updated; when it is absent, the collection is saved back
                // without changes.
                if (objStartCollection.Values.Count(k => k.Key == settingKey) > 0)
                {
                    SettingItem objSetItem = objStartCollection.Values.FirstOrDefault(kl => kl.Key == settingKey);
                    // Each entry overwrites the value, so the last entry decides. Keywords are
                    // tested in order after upper-casing, e.g. "Tracking Main" contains "TRACKING"
                    // and gives ViewModelName_Tracking + "~^~". An entry matching none of the four
                    // keywords returns before Save, so nothing is persisted.
                    foreach (MIBEVIO_FunctionalitySettings objFunc in objFS)
                    {
                        if (objFunc.DefaultScreen.ToUpper().Contains("RATING"))
                            objSetItem.Value = objAppCmds.ViewModelName_Rating + strDelimit;
                        else if (objFunc.DefaultScreen.ToUpper().Contains("TRACKING"))
                            objSetItem.Value = objAppCmds.ViewModelName_Tracking + strDelimit;
                        else if (objFunc.DefaultScreen.ToUpper().Contains("ADDRESS"))
                            objSetItem.Value = objAppCmds.ViewModelName_AddressChecker + strDelimit;
                        else if (objFunc.DefaultScreen.ToUpper().Contains("LOCATOR"))
                            objSetItem.Value = objAppCmds.ViewModelName_Locator + strDelimit;
                        else
                            return;
                    }                    
                }
                // Saved with the same level and machine name used for loading.
                objStartCollection.Save(enumLevel, Environment.MachineName);
            }
        }

        /// <summary>
        /// Returns without publishing when the message or _UniqueID is null. BeginInvoke queues the
        /// publish on the UI dispatcher and returns at once. The message carries _UniqueID as its
        /// JobGUID.
        /// </summary>
        private void UpdateNotification(string s)
         {
             if (s == null || _UniqueID == null)
                 return;
             Application.Current.Dispatcher.BeginInvoke(new Action(() =>
             {
                 _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(
                                     new StatusUpdateMessage
                                     {
                                         JobGUID = _UniqueID,
                                         Message = s
                                     });
             }));
         }
        #endregion

    }
}
