/*
 * Wizard action that translates an input file into an output file on a background thread.
 * ApplyAction reads the input name from the incoming values and builds the output path from
 * TranslateFileSettings. It can delete an existing output first, then runs ITranslatFile in a
 * BackgroundWorker. Errors from starting or from the worker are raised as the failure event, but
 * only when Resolve finds that the selected integration is a wizard.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.DataSourceTranslation.BusinessObjects.DataProviders;
using PriraVik.Desktop.File.Translator.Events;
using PriraVik.Desktop.File.Translator.Services;
using PriraVik.Desktop.File.Translator.ViewModels;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

namespace PriraVik.Desktop.File.Translator.Link.TranslateFile
{
    public class TranslateFileAction : IAction
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private IIntegrationWizardEngine _Wizard;

        public TranslateFileAction(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        public void ApplyAction(ref Dictionary<string, object> Values, object settings)
        {
            ISavedScriptsAndTranslationService SavedTranslations = _Container.Resolve<ISavedScriptsAndTranslationService>();

            // This is an exact type comparison, so settings of any other type, subclasses
            // included, make the call do nothing. Null settings throw here.
            if(settings.GetType() == this.SettingType)
            {
                TranslateFileSettings sets = (TranslateFileSettings)settings;
                string FileName = "";
                string outputfile = "";
                bool notifyTranslationComplete = false;

                // Only the file-name key feeds the translation. If that key is absent, the input
                // file name stays empty. A null value on a matched key throws on ToString.
                foreach(KeyValuePair<string, object> val in Values)
                {
                    switch (val.Key)
                    {
                        case "FileName_20160501":
                            {
                                FileName = val.Value.ToString().Trim();
                            }
                            break;
                         case "LinkFolderName_20160501":
                            {
                                string FolderPath = val.Value.ToString().Trim();
                            }
                            break;
                    }

                }

                // Generate output file
                if (sets.FolderPath == null || sets.FolderPath.Trim() == "")
                {
                    outputfile = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                }
                else
                {
                    outputfile = sets.FolderPath;
                }
                // Adds the separator before the name. A blank FolderPath has already fallen back
                // to the Personal folder.
                if (!outputfile.EndsWith("\\")) { outputfile += "\\"; }
                if(sets.FileName == null || sets.FileName.Trim() == "")
                {
                    outputfile += "ToolboxLinkOut";
                }
                else
                {
                    var name = Path.GetFileNameWithoutExtension(sets.FileName);
                    outputfile += name;
                }
                if(sets.Autogenerate)
                {
                    // GetRandomFileName returns an 8.3 name. Removing its extension leaves eight
                    // random characters.
                    outputfile += "_" + Path.GetFileNameWithoutExtension(Path.GetRandomFileName());
                }
                
                if(sets.FileExtension == null || sets.FileExtension.Trim() == "")
                {
                    outputfile += ".txt";
                }
                else
                {
                    outputfile += "." + sets.FileExtension.Trim();
                }

                // The delete runs on the calling thread and outside the try, so a delete failure
                // propagates out of ApplyAction.
                if (sets.Overwrite && System.IO.File.Exists(outputfile)) { System.IO.File.Delete(outputfile); }

                //Run translation
                try
                {
                    // The try covers only resolving services and starting the worker. Exceptions
                    // thrown inside DoWork end up in args.Error, which the completed handler
                    // raises as the failure event.
                    IDataSourceTranslationProvider provider = _Container.Resolve<IDataSourceTranslationProvider>();
                    ITranslatFile run = _Container.Resolve<ITranslatFile>();

                    // ApplyAction does not wait for the worker. It returns once RunWorkerAsync has
                    // started, before the output file is written.
                    BackgroundWorker _bw = new BackgroundWorker();
                    _bw.WorkerReportsProgress = true;
                    _bw.WorkerSupportsCancellation = false;
                    _bw.DoWork += (s, args) =>
                    {
                        // Uses the captured sets, FileName and outputfile. All of them are final
                        // before RunWorkerAsync is called.
                        run.TranslateFile(new Services.TranslateFileData()
                        {
                            DatabaseID = sets.TranslationID,
                            Notify = notifyTranslationComplete,
                            InputFile = FileName,
                            OutputFile = outputfile,
                            AppendDate = sets.AppendDate,
                        });
                       
                    };
                    _bw.RunWorkerCompleted += (s, args) =>
                    {
                        // Resolve runs only when an error occurred, because && short-circuits. A
                        // successful run raises nothing here.
                        if (args.Error != null && Resolve())
                        {
                            var errVals = new Dictionary<string, object>();
                            errVals.Add("LinkIOErrorMessage", args.Error.Message);
                            errVals.Add("EventID", "LinkFileHasFailedTranslated_20160504");
                            _Wizard.ProcessEvent("LinkFileHasFailedTranslated_20160504", errVals);
                        }
                    };
                    _bw.RunWorkerAsync();

                    
                }
                catch (Exception ex)
                {
                    // Failures during resolution or worker start-up are reported only for wizard
                    // integrations. Otherwise they are swallowed.
                    if (Resolve())
                    {
                        var vals = new Dictionary<string, object>();
                        vals.Add("LinkIOErrorMessage", ex.Message);
                        vals.Add("EventID", "LinkFileHasFailedTranslated_20160504");
                        _Wizard.ProcessEvent("LinkFileHasFailedTranslated_20160504", vals);
                    }
                }
 
            }

            
        }

        /// <summary>
        /// Popup view model used to edit TranslateFileSettings.
        /// </summary>
        public Type ControlForEditing
        {
            get { return typeof(TranslateFileActionPopupViewModel); }
        }

        public string Description
        {
            get { return "Translate File (on background thread)"; }
        }

        public Type SettingType
        {
            get { return typeof(TranslateFileSettings); }
        }

        public Type ObjectType
        {
            get { return typeof(String); }
        }

        #region logic controllers on wizard
        public bool ProceedSet
        {
            get { return false; }
        }

        #endregion
        
        /// <summary>
        /// When the selected integration is a wizard, this stores the wizard engine in _Wizard and
        /// returns true. Otherwise, or if any resolution throws, it clears _Wizard and returns
        /// false. Callers must check the result before touching _Wizard.
        /// </summary>
        private bool Resolve()
        {
            try//: Resolve - IIntegrationWizardEngine - resolving wizard
            {
                var selectedInte = _Container.Resolve<ISelectedIntegration>();
                if (selectedInte.IsWizard)
                {
                    _Wizard = _Container.Resolve<IIntegrationWizardEngine>();
                    return true;
                }
                _Wizard = null;
                return false;
            }
            catch (Exception)
            {
                _Wizard = null;
            }

            return false;
        }
    }

    /// <summary>
    /// Serializable per-action settings that ApplyAction turns into the output path and the
    /// translation request. The constructor gives the starting values for a new action.
    /// </summary>
    [Serializable]
    public class TranslateFileSettings
    {
        public int TranslationID { get; set; }
        public Boolean Autogenerate { get; set; } //false
        public String FolderPath { get; set; } //Personal file environment
        public String FileName { get; set; } //If empty or null the name 'ToolboxLinkOut' is used
        public Boolean AppendDate { get; set; } //false
        public Boolean Overwrite { get; set; } //false
        public AppendNameType AppendTextTo { get; set; } //None
        public string FileExtension { get; set; } //If empty or null '.txt' is used

        public TranslateFileSettings() //Defaults
        {
            // If this is never set, -1 is passed unchanged as the request's DatabaseID.
            TranslationID = -1;
            Autogenerate = false;
            FolderPath = "";
            FileName = "";
            AppendDate = false;
            Overwrite = false;
            AppendTextTo = AppendNameType.None;
            FileExtension = "";
        }
    }
}
