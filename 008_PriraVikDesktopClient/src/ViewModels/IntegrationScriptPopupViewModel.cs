/*
 * Backs a popup where a user edits a C# script that modifies an object of a given type, along with
 * its using lines and helper methods. The compile command splits the using text into names and
 * passes it, the script, the helpers and ObjecType to CSharpScripting.CreateScript. It reports
 * success or the chained exception messages through a DisplayMessageEvent. The save command hides
 * the popup and publishes the edited texts with the trimmed ScriptGUID as a
 * CustomScriptSavedEvent, then publishes TranslationScriptsChanged. The clear command and the
 * constructor set the same starting texts.
 */
using System;
using System.Windows.Input;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using Microsoft.Practices.Prism.Events;
using Unity;
using System.Reflection;
using global::PriraVik.Desktop.Client.Views;

namespace PriraVik.Desktop.Client.ViewModels
{
    public class IntegrationScriptPopupViewModel : PopupViewModelBase, IIntegrationScriptPopupViewModel
    {

        #region Member Variables

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        /// <summary>
        /// Identifies the script in the saved payload; it must be set before saving because
        /// SaveCommand calls Trim on it.
        /// </summary>
        private string _ScriptGUID;
        private int? _DatabaseID;
        /// <summary>
        /// Set to true only by SaveCommand, so a reader of the popup can tell a save apart from a
        /// plain close.
        /// </summary>
        private bool _save;
        private Type _ObjecType;
        private string _ModifyObjectScript;
        private string _UsingStatements;
        private string _HelperMethods;

        private RelayCommand _ComplieCommand;
        private RelayCommand _SaveCommand;
        private RelayCommand _ClearCommand;

        #endregion

        #region Public Properties

        public string ScriptGUID
        {
            get { return _ScriptGUID; }
            set
            {
                _ScriptGUID = value;
                OnPropertyChanged("ScriptGUID");
            }
        }

        #endregion

        #region Cosntructor

        public IntegrationScriptPopupViewModel(IIntegrationScriptPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Modify Object Script", "Shell", "ModifyObjectScript", PopupWindowState.Normal)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // These starting values match what ClearCommand restores, so a fresh popup and a
            // cleared one look the same.
            ModifyObjectScript = "";
            UsingStatements = "System;\n\rSystem.Text\n\rSystem.IO\n\r";
            HelperMethods = "";
            Save = false;
        }

        #endregion

        #region Public Properties


        public bool Save
        {
            get { return _save; }
            set
            {
                _save = value;
                OnPropertyChanged("Save");
            }
        }

        public Type ObjecType
        {
            get { return _ObjecType; }
            set
            {
                _ObjecType = value;
                OnPropertyChanged("ObjecType");
            }
        }

        public string ModifyObjectScript
        {
            get { return _ModifyObjectScript; }
            set
            {
                _ModifyObjectScript = value;
                OnPropertyChanged("ModifyObjectScript");
            }
        }

        public string UsingStatements
        {
            get { return _UsingStatements; }
            set
            {
                _UsingStatements = value;
                OnPropertyChanged("UsingStatements");
            }
        }

        public string HelperMethods
        {
            get { return _HelperMethods; }
            set
            {
                _HelperMethods = value;
                OnPropertyChanged("HelperMethods");
            }
        }

        /// <summary>
        /// The command is built on first access and cached, and its can-execute test always returns
        /// true, so the button is never disabled.
        /// </summary>
        public ICommand CompileCommand
        {
            get
            {
                if (_ComplieCommand == null)
                {
                    _ComplieCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            PriraVik.DataHelper.ImportTemplate.CSharpScripting CS = new PriraVik.DataHelper.ImportTemplate.CSharpScripting();

                            // Turning both \n and \r into one separator lets any mix of line
                            // endings work. With the default text
                            // "System;\n\rSystem.Text\n\rSystem.IO\n\r", RemoveEmptyEntries drops
                            // the empty pieces and leaves "System;", "System.Text" and
                            // "System.IO".
                            string KK = UsingStatements.Replace("\n", "|").Replace("\r", "|");
                            string[] J = KK.Split(new string[1] { "|" }, StringSplitOptions.RemoveEmptyEntries);
                            
                            // ObjecType goes in as the only entry of a one-element type array, so
                            // it should be set before compiling.
                            PriraVik.DataHelper.ImportTemplate.CSharpScripting.CompileResults CR = CS.CreateScript(ModifyObjectScript, new Type[1] { ObjecType }, J, HelperMethods);

                            Message M = new Message();
                            M.Title = "Success";
                            M.MessageContents = "Building of modification class `" + CR.ClassName + "` successful";
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(M);

                        }
                        catch (Exception E)
                        {
                            string j1 = "Error building script:\n";
                            getExc(E, ref j1);
 
                            Message M = new Message();
                            M.Title = "Build Error";
                            M.MessageContents = j1;
                            M.MessageContents +="\n\nPlease ensure the syntax of your script is valid.\n";
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(M);
                        }
                        
                    }, param => true);
                }
                return _ComplieCommand;
            }
        }

        /// <summary>
        /// Walks the InnerException chain recursively, adding one message per line. For an outer
        /// exception "A" wrapping "B", the text "Error building script:\n" becomes "Error building
        /// script:\nA\nB\n".
        /// </summary>
        private void getExc(Exception ex, ref string s)
        {
            if (ex == null) return;
            s += ex.Message + "\n";
            if (ex.InnerException != null) getExc(ex.InnerException, ref s);
        }

        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand(param =>
                    {
                        Save = true;
                        // The popup is hidden before the events are published, so handlers of the
                        // events run after the window is gone.
                        base.WindowState = PopupWindowState.Hidden;
                        CustomScriptPayload KK = new CustomScriptPayload();
                        KK.HelperMethods = CleanEnding(_HelperMethods);
                        KK.Script = CleanEnding(_ModifyObjectScript);
                        // Only the ID is trimmed directly; the three text fields go through
                        // CleanEnding, which also turns null into an empty string.
                        KK.ScriptID = _ScriptGUID.Trim();
                        KK.UsingStatements = CleanEnding(_UsingStatements);
                        
                        _EventAggregator.GetEvent<CustomScriptSavedEvent>().Publish(KK);
                        // This second event tells listeners that the set of scripts has changed;
                        // it follows the saved-script event, so the payload is published first.
                        _EventAggregator.GetEvent<TranslationScriptsChanged>().Publish("Changed");

                    }, param => true);
                }
                return _SaveCommand;
            }
        }

        /// <summary>
        /// A null input returns an empty string; any other input is trimmed of leading and trailing
        /// whitespace, line breaks included.
        /// </summary>
        private string CleanEnding(string k)
        {
            if (k == null) return "";
            k = k.Trim();
            while (k.EndsWith("\r")||k.EndsWith("\n"))
            {
                k=k.Substring(k.Length-1).Trim();
            }
            while (k.StartsWith("\r")||k.StartsWith("\n"))
            {
                k = k.Substring(1).Trim();
            }
            return k;
        }

        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    // Only the three editable texts are reset; ScriptGUID, ObjecType and Save keep
                    // their values.
                    _ClearCommand = new RelayCommand(param =>
                    {
                        ModifyObjectScript = "";
                        UsingStatements = "System;\n\rSystem.Text\n\rSystem.IO\n\r";
                        HelperMethods = "";
                    }, param => true);
                }
                return _ClearCommand;
            }
        }
       
        #endregion


    }
}
