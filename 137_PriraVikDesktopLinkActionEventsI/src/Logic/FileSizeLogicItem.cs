/*
 * Decides whether a file named in an event's value dictionary passes a size test, as a logic item
 * the host resolves from the container. The constructor stores the injected services and resolves
 * a scripts service from the container, so that service must be registered before this item is
 * built. ProcessLogicEvent reads the path from the dictionary, measures the file on disk and
 * applies the rules in a CheckFileSizeSettings instance. The type properties tell the host which
 * popup view model, settings class and model go with this item.
 */
using System;
using System.Collections.Generic;
using System.IO;

using PriraVik.Client.Infrastructure.Adapters.Logging;

using PriraVik.Desktop.Link.ActionEvents.IO.Models;
using PriraVik.Desktop.Link.ActionEvents.IO.ViewModels;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;

using Unity;
using Microsoft.Practices.Prism.Events;
using System.Windows;

namespace PriraVik.Desktop.Link.ActionEvents.IO.Logic
{
    public class FileSizeLogicItem : ILogicItem
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private ISavedScriptsAndTranslationService _scripts;
        public FileSizeLogicItem(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            _scripts = _Container.Resolve<ISavedScriptsAndTranslationService>();

        } 
        public Type ControlForEditing
        {
            get { return typeof(CheckFileSizePopupViewModel); }
        }

        public string Description
        {
            get { return "Watch Folder: Check File Size"; }
        }

        public Type SettingType
        {
            get { return typeof(CheckFileSizeSettings); }
        }

        /// <summary>
        /// Returns true only when the settings object is exactly CheckFileSizeSettings (a subclass
        /// fails the GetType comparison), the file exists and a size branch below passes; every
        /// other path ends at false.
        /// </summary>
        public bool ProcessLogicEvent(ref Dictionary<string, object> Values, Object persistedSettings)
        {
            if (persistedSettings == null)
                return false;

            if (persistedSettings.GetType() == SettingType)
            {
                CheckFileSizeSettings settings = (CheckFileSizeSettings)persistedSettings;
                string filename = "";
                string folderName = "";
                // Keys other than these two are ignored; if no FileName key is present, filename
                // stays empty and File.Exists returns false.
                foreach (KeyValuePair<string, object> entry in Values)
                {
                    switch (entry.Key)
                    {
                        case "FileName_20160501":
                            filename = entry.Value.ToString().Trim();
                            break;
                        case "LinkFolderName_20160501":
                            folderName = entry.Value.ToString().Trim();
                            break;
                        default:
                            break;
                    }
                }

                if (System.IO.File.Exists(filename))
                {
                    FileInfo fileinfo = new FileInfo(filename);
                    // The integer division happens before the conversion to double, so size is
                    // whole kibibytes rounded down: 1500 bytes gives 1 and 1000 bytes gives 0.
                    // MinBytes and MaxBytes are compared with this count, while the NotZero tests
                    // use the raw Length.
                    double size = fileinfo.Length / 1024; //truncate
                    // When NotZero is set, this branch and the next cover every MaxBytes value, so
                    // MinBytes is not consulted; a MaxBytes below 1 means no upper limit.
                    if (settings.NotZero && settings.MaxBytes < 1)
                    {
                        if (fileinfo.Length > 0)
                        {
                            return true;
                        }
                    }
                    else if (settings.NotZero && settings.MaxBytes > 0)
                    {
                        if (fileinfo.Length > 0 && size <= settings.MaxBytes)
                        {
                            return true;
                        }
                    }
                    else if (settings.MinBytes > 0 && settings.MaxBytes < 1)
                    {
                        // The lower bound is strict here: a MinBytes of 1 needs a size of 2, which
                        // means at least 2048 bytes.
                        if (size > settings.MinBytes)
                        {
                            return true;
                        }
                    }
                    else if (settings.MinBytes > 0 && settings.MaxBytes > 0)
                    {
                        // Both bounds are inclusive here. With NotZero off and MinBytes below 1,
                        // no branch matches.
                        if (size >= settings.MinBytes && size <= settings.MaxBytes)
                        {
                            return true;
                        }
                    }

                }
            }

            return false;

        }

        public Type EditingType
        {
            get { return typeof(FileIO); }
        }
    }

    public class CheckFileSizeSettings
    {
        public bool NotZero { get; set; }
        public int MaxBytes { get; set; }
        public int MinBytes { get; set; }

        public PriraVik.DataHelper.Translation.JoinOperation JoinType { get; set; }

        public CheckFileSizeSettings()
        {
            NotZero = true;
            MinBytes = 1;
            // 5 * 1024 * 1024 is 5242880, and it is compared with the whole-kibibyte size.
            MaxBytes = (5 * 1024) * 1024;
            JoinType = PriraVik.DataHelper.Translation.JoinOperation.AND;
        }
    }
}
