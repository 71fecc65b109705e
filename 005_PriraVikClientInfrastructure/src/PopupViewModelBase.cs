using Unity;
using System;
using System.ComponentModel;
using System.Linq;

namespace PriraVik.Client.Infrastructure
{
    /// <summary>
    /// ViewModelBase To Which the developer can apply a WindowState
    /// This will automatically close itself on a closed event to
    /// ensure the developer does not need to perform cleanup
    /// </summary>
    public class PopupViewModelBase : ViewModelBase
    {
        private string _ScreenName;
        private string _ModuleName;
        private bool _Modal;
        private bool _FocusStart;
        private PopupWindowState _WindowState;
        public bool ModalScreen
        {
            get { return _Modal; }
            set
            {
                _Modal = value;
                OnPropertyChanged();
            }
        }

        public string ModuleName
        {
            get{ return _ModuleName; }
            set
            {
                _ModuleName = value;
                OnPropertyChanged();
            }
        }
        
       
        public string ScreenName
        {
            get { return _ScreenName; }
            set
            {
                _ScreenName = value;
                OnPropertyChanged();
            }
        }

        public bool FocusStart
        {
            get { return _FocusStart; }
            set
            {
                _FocusStart = value;
                OnPropertyChanged();
            }
        }

        public string CaptionedVersion
        {
            get
            {
                var capt = Caption;
                if (capt.Contains("v2") || capt.Contains("v1") || capt.Contains("v0"))
                    return Caption;
                try
                {
                    // This popup shows the version of its SettingItem's assembly instead of its
                    // own. The property is found by name through reflection, and any failure
                    // returns the plain caption.
                    if(this.GetType().FullName == "PriraVik.Desktop.Client.ViewModels.SettingEditItemPopupViewModel")
                    {
                        var prop = this.GetType().GetProperty("SettingItem").GetValue(this, null);
                        return capt + "         v" + prop.GetType().Assembly.GetName().Version.ToString();
                    }
                    else if(this.GetType().Assembly.FullName.Contains("PriraVik.Desktop.Client"))
                    {
                        // Screens from the desktop client assembly itself get no version.
                        return Caption;
                    }
                    return capt + "         v" + this.GetType().Assembly.GetName().Version.ToString();
                }
                catch(Exception e)
                {
                    return Caption;
                }
            }
        }

        /// <summary>
        /// The state goes straight to the field, so constructing with the default Closed does not
        /// send a close command.
        /// </summary>
        public PopupViewModelBase(IView view, IUnityContainer container, string caption, string moduleName, string screenName, PopupWindowState state = PopupWindowState.Closed) : base(view, container, caption)
        {
            ModalScreen = true;
            ModuleName = moduleName;
            ScreenName = screenName;
            FocusStart = false;
            _WindowState = state;
        }

        /// <summary>
        /// Set The WindowState of the Popup can be Maximized,Minimized, or Open
        /// WindowStateClosed will automatically close this form, as will Hidden and Minimized, the
        /// states popups put themselves away with; the handlers of the state run first
        /// </summary>
        public PopupWindowState WindowState
        {
            get { return _WindowState; }
            set
            {
                // FocusStart is cleared and set again around every change, even an unchanged
                // value, so bound views see a transition and can refocus.
                FocusStart = false;
                _WindowState = value;
                OnPropertyChanged();
                FocusStart = true;
                // The view took this view model in the base constructor, before the popup's own
                // constructor filled its fields: opening announces them all, so the view shows them.
                if (value == PopupWindowState.Open)
                    OnPropertyChanged(string.Empty);
                // Closing hands this instance to IApplicationCommands; if resolving it fails, the
                // error is swallowed and no close is issued.
                if (value == PopupWindowState.Closed || value == PopupWindowState.Hidden || value == PopupWindowState.Minimized)
                {
                    try
                    {
                        var cmds = Container.Resolve<IApplicationCommands>();
                        if (cmds != null)
                        {
                            cmds.ClosePopupView(this);
                        }
                    }
                    catch (Exception e)
                    {
                        var err = e.Message.ToString();
                    }
                }
            }
        }
    }
}
