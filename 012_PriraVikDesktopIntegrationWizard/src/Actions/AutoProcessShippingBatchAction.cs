using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Models;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.ViewModels;
using Unity;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Actions
{
    /// <summary>
    /// Link action that starts a shipping batch with the ship screen open: takes the configured
    /// file (or the first file of the watch folder), moves it to the output folder and publishes
    /// BatchRunEvent; a non-file batch passes its parameters as XML. The shared
    /// IBatchShippingAutoProcessFlag keeps a second run out until this run's BatchComplete.
    /// </summary>
    public class AutoProcessShippingBatchAction : IAction
    {
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;
        bool _ShippingOpen = false; bool _CheckingShippingStatus = false;

        string _uniqueId = "";
        private string vmName = "PriraVik.Desktop.Shipping.ViewModels.ShippingViewModel";

        public AutoProcessShippingBatchAction(IEventAggregator eventaggregator, IUnityContainer container,
            ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            _EventAggregator.GetEvent<BatchComplete>().Subscribe(Complete);
        }

        private void CheckShippingOpen()
        {
            _CheckingShippingStatus = true;
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                try
                {
                    _ShippingOpen = _Container.Resolve<IApplicationCommands>().GetActiveViewModel(vmName) != null;
                }
                catch (Exception)
                {
                    _ShippingOpen = false;
                }
                if (!_ShippingOpen)
                {
                    _EventAggregator.GetEvent<NotificationAreaEvent>().Publish(new NotificationAreaPayload()
                    {
                        Color = System.Windows.Media.Colors.Red,
                        Text = "Auto-Batch failed due to the shipping module being closed.",
                    });
                    _EventAggregator.GetEvent<QuickLinksOpen>().Publish("AutoBatchError");
                }
                _CheckingShippingStatus = false;
            }));
        }

        private void Complete(BatchCompleteEventArgs ar)
        {
            if (ar.JobID == _uniqueId)
                _Container.Resolve<IBatchShippingAutoProcessFlag>().ProcessingShipments = false;
        }

        private void LogError(string s)
        {
            if (_Logger != null && _Logger.LoggingEnabled())
                _Logger.Log(s, ModuleName.Name, Priority.High, 56, TraceEventType.Error);
        }

        private string moveFile(string file, string outputFolder)
        {
            try
            {
                if (!Directory.Exists(outputFolder)) Directory.CreateDirectory(outputFolder);
                if (File.Exists(file))
                {
                    string fileName = Path.Combine(outputFolder, DateTime.Now.ToString("yyyyMMdd_HHmmss_fffff") + "_" + Path.GetFileName(file));
                    File.Move(file, fileName);
                    return fileName;
                }
            }
            catch (Exception e)
            {
                LogError("Error moving file `" + file + "` for batch to `" + outputFolder + "` ex: " + e.Message);
            }
            return "";
        }

        public void ApplyAction(ref Dictionary<string, object> Values, object st)
        {
            if (st == null || st.GetType() != SettingType) return;

            IBatchShippingAutoProcessFlag flag = _Container.Resolve<IBatchShippingAutoProcessFlag>();
            if (flag.ProcessingShipments) return;

            _uniqueId = "AutoBatchProcess_" + DateTime.Now.ToString("yyyy_MM_dd");

            CheckShippingOpen();
            while (_CheckingShippingStatus) System.Threading.Thread.Sleep(50);
            if (!_ShippingOpen) return;

            BatchAutoProcessSettings settings = (BatchAutoProcessSettings)st;
            string file = "";
            if (settings.FileBasedBatch)
            {
                if (settings.OutputFolder == null || settings.OutputFolder.Trim() == "")
                {
                    LogError("Auto Process batch output folder is null.");
                    return;
                }
                if (settings.SingleFile)
                {
                    if (!File.Exists(settings.DefaultFileName)) return;
                    file = moveFile(settings.DefaultFileName, settings.OutputFolder);
                }
                else
                {
                    string first = Directory.Exists(settings.WatchFolder) ? Directory.GetFiles(settings.WatchFolder).FirstOrDefault() : null;
                    if (first == null) return;
                    file = moveFile(first, settings.OutputFolder);
                }
                if (file == "") return;
            }
            else if (settings.Parameters != null)
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                using (StringWriter writer = new StringWriter(sb))
                    new System.Xml.Serialization.XmlSerializer(settings.Parameters.GetType()).Serialize(writer, settings.Parameters);
                file = sb.ToString();
            }

            BatchRunEventArgs args = new BatchRunEventArgs();
            args.WizardMappings = _Container.Resolve<IIntegrationWizardEngine>().GetNewIntegrationInstance(settings.ParentID);
            args.BatchTypeGUID = args.WizardMappings.ImportMappingTypeGUID;
            args.UniqueJOBId = _uniqueId;
            args.FileName = file;
            flag.ProcessingShipments = true;

            _EventAggregator.GetEvent<BatchRunEvent>().Publish(args);

            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                _EventAggregator.GetEvent<NotificationAreaEvent>().Publish(new NotificationAreaPayload()
                {
                    Color = System.Windows.Media.Colors.Red,
                    Text = file.StartsWith("<?xml version=") ? "Processing shipping auto-batch id: " + _uniqueId
                        : "Processing shipping auto-batch: " + file + "  id: " + _uniqueId,
                });
            }));
        }

        public Type ControlForEditing
        {
            get { return typeof(ShippingBatchAutoProcessPopupViewModel); }
        }

        public string Description
        {
            get { return "Shipping Batch Auto Process"; }
        }

        public Type ObjectType
        {
            get { return typeof(string); }
        }

        public bool ProceedSet
        {
            get { return false; }
        }

        public Type SettingType
        {
            get { return typeof(BatchAutoProcessSettings); }
        }
    }
}
