using System;
using System.Collections.Generic;
using System.IO;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Link.ActionEvents.IO.Actions;
using PriraVik.Desktop.Link.ActionEvents.IO.Models;
using PriraVik.Desktop.Link.ActionEvents.IO.ViewModels;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace PriraVik.Desktop.Link.ActionEvents.IO.Logic
{
    /// <summary>
    /// Passes when the time since the Link file (FileName_20160501) was last changed is less, or
    /// greater, than the settings' hours, minutes and seconds.
    /// </summary>
    public class CheckLastUpdateLogic : ILogicItem
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        public CheckLastUpdateLogic(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        public string Description { get { return "Watch Folder: Check Modify Date"; } }

        public Type SettingType { get { return typeof(CompareLastUpdateTime); } }

        public Type ControlForEditing { get { return typeof(CheckLastUpdateLogicPopupViewModel); } }

        public Type EditingType { get { return typeof(FileIO); } }

        public bool ProcessLogicEvent(ref Dictionary<string, object> Values, object persistedSettings)
        {
            if (persistedSettings == null || persistedSettings.GetType() != SettingType)
            {
                return false;
            }
            string fileName = FileActionBase.ReadValue(Values, Models.Constants.FileNameID);
            if (!File.Exists(fileName))
            {
                return false;
            }
            CompareLastUpdateTime settings = (CompareLastUpdateTime)persistedSettings;
            TimeSpan limit = new TimeSpan(settings.Hours, settings.Minutes, settings.Seconds);
            TimeSpan age = DateTime.Now - File.GetLastWriteTime(fileName);
            return settings.ComparisionOperation == Operation.LessThan ? age < limit : age > limit;
        }
    }

    [Serializable]
    public class CompareLastUpdateTime
    {
        public Operation ComparisionOperation { get; set; }
        public int Hours { get; set; }
        public int Minutes { get; set; }
        public int Seconds { get; set; }
        public PriraVik.DataHelper.Translation.JoinOperation JoinType { get; set; }
    }
}
