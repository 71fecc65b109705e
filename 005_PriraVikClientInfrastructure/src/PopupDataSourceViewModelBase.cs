/*
 * Base class for popup view models that also take a data provider, holding module and screen
 * names, a focus flag, optional user and group IDs and a window state. When the state becomes
 * Closed, Hidden or Minimized, it asks IApplicationCommands to close the popup. ModuleName,
 * ScreenName, FocusStart and WindowState share their names with PopupViewModelBase's members and
 * hide them, so the copy a caller reaches depends on the static type used. Unlike the base
 * WindowState, this one raises no all-properties notification on Open.
 */
using PriraVik.BusinessObjects;
using Unity;
using System;
using System.ComponentModel;

namespace PriraVik.Client.Infrastructure
{
    public abstract class PopupDataSourceViewModelBase : PopupViewModelBase
    {
        private string _ScreenName;
        private string _ModuleName;
        private bool _FocusStart;
        
        /// <summary>
        /// UserID and GroupID raise no change notification, unlike the properties above.
        /// </summary>
        private int? _UserID;
        private int? _GroupID;
        private PopupWindowState _WindowState;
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
        public int? UserID
        {
            get { return _UserID; }
            set
            {
                _UserID = value;
            }
        }

        public int? GroupID
        {
            get { return _GroupID; }
            set
            {
                _GroupID = value;
                
            }
        }
        /// <summary>
        /// Derived classes that receive a provider must override this; the base version always
        /// throws.
        /// </summary>
        public virtual void SetProvider(ProviderSource s)
        {
            throw new Exception("SetProvider not overriden");
        }
        /// <summary>
        /// The base constructor fills its own fields; the lines below fill this class's separate
        /// fields, so both sets start with the same values.
        /// </summary>
        public PopupDataSourceViewModelBase(IView view, IUnityContainer container, string caption, string moduleName, string screenName, PopupWindowState state = PopupWindowState.Closed) : base(view, container, caption, moduleName, screenName, state)
        {
            ModuleName = moduleName;
            ScreenName = screenName;
            FocusStart = false;
            // Assigned through the field, so construction does not run the close logic in the
            // WindowState setter.
            _WindowState = state;
        }

        /// <summary>
        /// Set The WindowState of the Popup can be Maximized,Minimized, or Open
        /// WindowStateClosed will automatically close this form, as will Hidden and Minimized
        /// </summary>
        public PopupWindowState WindowState
        {
            get { return _WindowState; }
            set
            {
                // FocusStart goes false and then true around each change, so listeners see a fresh
                // true after every state change.
                FocusStart = false;
                _WindowState = value;
                OnPropertyChanged();
                FocusStart = true;
                if (value == PopupWindowState.Closed || value == PopupWindowState.Hidden || value == PopupWindowState.Minimized)
                {
                    // Resolve or close errors are caught and only their message is kept locally,
                    // so a failed close never reaches the setter's caller.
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
