/*
 * Hosts the main window and connects its visual tree to the rest of the program through a Prism
 * event aggregator. Subscriptions made in the constructor let other code register hot keys, change
 * the window state, update the title and drive controls by automation name: focus, enable,
 * disable, press, select a tab or set a value. Each of those controls is found by a depth-first
 * visual-tree search that also looks inside pages held by a WorkAroundItemsControl. In the other
 * direction, handlers wired from the XAML turn key presses, clicks, focus, capture, text and
 * selection changes into integration events, lifting payloads from templated inner text boxes to
 * their host control, and most of them are also echoed as text through DebugPrint. The Closing
 * handler decides whether the window may close by checking for a running update, the shared exit
 * command and a prompt about background jobs, with services resolved from the Unity container only
 * when they are needed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using PriraVik.BusinessObjects;
using Microsoft.Practices.Prism.Events;
using System.Windows.Automation;
using PriraVik.Desktop.Client.Events;
using PriraVik.Desktop.Client.Controls;
using PriraVik.Desktop.Client.ViewModels;
using PriraVik.Desktop.Client.Views;
using Xceed.Wpf.Toolkit;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using System.Windows.Media.TextFormatting;
using PriraVik.Client.Infrastructure.Services;
using System.Threading;
using PriraVik.Client.Infrastructure.AttachedProperties;
using PriraVik.DataHelper.ToolBox;

namespace PriraVik.Desktop.Client
{
    /// <summary>
    /// Interaction logic for Shell.xaml
    /// </summary>
    public partial class Shell : Window, IShell
    {
        /// <summary>
        /// Unity container used to resolve the logger, the update state, the background-job tracker
        /// and the dialog service on demand. It is assigned after InitializeComponent, so any code
        /// run while the XAML loads would still see null here.
        /// </summary>
        private IUnityContainer _Container = null;
        /// <summary>
        /// Set to true while the background-job dialog started by CheckRunningThreadStatus is open,
        /// and back to false when that dialog's worker completes.
        /// </summary>
        private bool _WaitingForExitResponse = false;
        /// <summary>
        /// Answer recorded by CheckRunningThreadStatus: true when no jobs are running or the user
        /// chose Yes, false while the dialog is pending, after No, or if showing the dialog failed.
        /// </summary>
        private bool _RunningTheadsCanExit = false;
        /// <summary>
        /// Backing field for EventAggregator. Every publish in this class goes through it, so it
        /// must be set before any handler fires; the constructor sets it before making any
        /// subscription.
        /// </summary>
        private IEventAggregator _eventAggregator;

        #region Publish Exception
        /// <summary>
        /// Shows a red, 14-point notification whose short text and read-more title are both the
        /// given title, with the full message as the read-more text.
        /// </summary>
        public void PublishException(string title, string Message)
        {
            _eventAggregator.GetEvent<NotificationAreaEvent>().Publish(new NotificationAreaPayload()
            {
                FontSize = 14,
                Text = title,
                ReadMoreText = Message,
                ReadMoreTextTitle = title,
                Color = Colors.Red
            });
        }
        /// <summary>
        /// Writes a critical error entry through the container's ILogger, but only when logging is
        /// enabled. The logger is resolved on every call, and any failure while resolving or
        /// logging is swallowed so that reporting one error never raises another.
        /// </summary>
        public void LogException(string s)
        {
            try
            {
                ILogger log = this._Container.Resolve<ILogger>();
                if (log.LoggingEnabled())
                {
                    log.Log(s, "Shell", Priority.Critical, 5555, TraceEventType.Error);
                }
            }
            catch (Exception)
            {

            }
        }
        #endregion

        #region Fields

        /// <summary>
        /// Automation name of a control that SetFieldValue needs to find in the visual tree; if it
        /// is missing, SetFieldValue does nothing at all. Focus is bounced through this control so
        /// that the edited field loses focus and then regains it.
        /// </summary>
        private string _focusField = "ForcedFocusControlDoNotDeleteThisControlEvent";
        /// <summary>
        /// Hot-key bindings added by AddHotKey, kept alongside the window's InputBindings so
        /// RemoveHotKey can find a binding by its unique ID. Both collections must always be
        /// changed together.
        /// </summary>
        private List<KeyBinding> _InputKeys = new List<KeyBinding>();
        /// <summary>
        /// Base window title taken from the XAML, captured once so UpdateMeter can rebuild the
        /// title from scratch without suffixes piling up.
        /// </summary>
        private string _title = "";
        #endregion

        #region Constructor
        /// <summary>
        /// Builds the shell: the view model becomes the DataContext, the event subscriptions and
        /// key and field-content hooks are attached, and the Closing gate is installed. All
        /// collaborators arrive through constructor injection from the container.
        /// </summary>
        public Shell(ShellViewModel vm, Microsoft.Practices.Prism.Modularity.IModuleManager mgmc, Microsoft.Practices.Prism.Modularity.IModuleCatalog catalog, IEventAggregator ea, IntegationInteractionService fieldService, IUnityContainer container)
        {
            WindowState = WindowState.Maximized;

            // DataContext is set before InitializeComponent so that bindings created while the
            // XAML loads resolve against the view model immediately.
            this.DataContext = vm;

            InitializeComponent();
            _Container = container;
            // Read after InitializeComponent because the XAML is what sets Title.
            _title = this.Title; //capture the Title 
            EventAggregator = ea;
            _InputKeys = new List<KeyBinding>(); //initialize key bindings

            #region register subscription events
            //used to register a function key like <F2>, etc.
            ea.GetEvent<RegisterHotKeyEvent>().Subscribe(AddHotKey);

            //Used to remove a previously defined function key
            ea.GetEvent<RemoveHotKeyEvent>().Subscribe(RemoveHotKey);

            //used to set the focus to a specific control within the module
            ea.GetEvent<IntegrationSetFocus>().Subscribe(SetFocus);

            // Presses a Button found by automation name, either by running its command or by
            // raising Click.
            ea.GetEvent<IntegrationPressButton>().Subscribe(PressButton);

            //set a specific field within the module to be set
            ea.GetEvent<IntegrationSetControlValue>().Subscribe(SetFieldValue);

            // Each of these three handlers locates its control by automation name and ignores
            // names that are not found.
            ea.GetEvent<IntegrationSelectTabItem>().Subscribe(SelectTab);
            ea.GetEvent<IntegrationDisableField>().Subscribe(SetDisable);
            ea.GetEvent<IntegrationEnableField>().Subscribe(SetEnable);

            // ChangeWindowState writes WindowState directly rather than through the dispatcher,
            // and Prism delivers events on the publisher's thread by default, so this event has to
            // be published from the UI thread.
            ea.GetEvent<WindowStateEvent>().Subscribe(ChangeWindowState);

            // Rebuilds the title from the captured base title, the meter number and the
            // auto-update status.
            ea.GetEvent<UpdateTitleEvent>().Subscribe(UpdateMeter);

            #endregion

            // Publishes single-modifier chords and bare F1 to F14 presses as FunctionKeyDownEvent.
            this.KeyDown += new KeyEventHandler(Shell_KeyDown);

            // The field service may be absent. When it is present, its field-content requests are
            // answered by reading the named control's current value.
            if (fieldService != null) fieldService.GetFieldContentsEvent += new FieldContentsEvent(fieldService_GetFieldContentsEvent);

            //Need to make sure that all exits go through this event
            //If the call comes from Alt <F4> call the commands ExitApplication command
            //This will check to see if any modules need to confirm the exit

            //If this was called from the menu earlier like SHIP -> Exit, then we will have to find a way to 
            //call the ExitApplication command.
            this.Closing += (sender, e) =>
            {
                // Resolved at close time, so the current update state is read rather than one
                // captured at start-up.
                IUpdateOccuring update = _Container.Resolve<IUpdateOccuring>();
                // While an update is in progress the close is cancelled outright, and none of the
                // exit checks below run.
                if (update.Updating)
                {
                    e.Cancel = true;
                    Message msg = new Message()
                    {
                        Title = "Exit Canceled",
                        MessageContents = "Application updates are being downloaded and installed.  Please do not attempt to close the application."
                    };

                    // The explanation goes out as a DisplayMessageEvent for whatever displays
                    // messages; no dialog is shown from here.
                    EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                }
                else
                {
                    // This is an informational box only. It blocks until dismissed but has no
                    // effect on whether the close goes ahead.
                    if (this.ViewModel.NotifyProductCodeOnExit)
                    {
                        string msgb = "Product codes were not added for all installed features.  You will be prompted to enter product codes on startup.";
                        System.Windows.MessageBox.Show(msgb, "Product Codes", MessageBoxButton.OK, MessageBoxImage.Hand, System.Windows.MessageBoxResult.OK);
                    }
                    // The composite exit command runs first so every registered module can react;
                    // whether the close continues is decided only afterwards.
                    GlobalCommands.ExitApplicationCommand.Execute(null);
                    // With no module commands registered, nothing can refuse the exit. The close
                    // notification is published and only the background-job prompt can still
                    // cancel.
                    if (GlobalCommands.ExitApplicationCommand.RegisteredCommands.Count == 0)
                    {
                        this._eventAggregator.GetEvent<ExitApplicationNotification>().Publish("closing");
                        // CancelExitBecauseOfThreads returns true only when jobs are running and
                        // the user answered No.
                        e.Cancel = CancelExitBecauseOfThreads();
                    }
                    else
                    {

                        // A module that refuses through CanExecute keeps the window open, and the
                        // background job prompt is then skipped.
                        if (!GlobalCommands.ExitApplicationCommand.CanExecute(null)) e.Cancel = true;
                        if (!e.Cancel) e.Cancel = CancelExitBecauseOfThreads();
                    }
                    // Reaching this block with Cancel false means the window is about to close.
                    if (!e.Cancel)
                    {
                        // Active threads are told to stop only once the close goes ahead.
                        EventAggregator.GetEvent<KillActiveThreadsOnExitEvent>().Publish("Close");
                        _eventAggregator.GetEvent<ExitApplicationAbortThreads>().Publish("Abort Toolbox");
                        // Blocks the UI thread for one second after both stop events have been
                        // published, before the window finishes closing.
                        Thread.Sleep(1000);
                    }
                }
            };
        }
        #endregion
        
        #region Form Events

        /// <summary>
        /// Turns key presses into FunctionKeyDownEvent payloads and swallows any exception. Each
        /// modifier flag compares Keyboard.Modifiers with one single value, so at most one flag is
        /// ever true. A chord such as Ctrl+Shift+F5 therefore sets none of them, falls to the
        /// unmodified branch and is published as a plain F5.
        /// </summary>
        private void Shell_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                bool shiftKeyDown = (Keyboard.Modifiers == ModifierKeys.Shift);
                bool controlKeyDown = (Keyboard.Modifiers == ModifierKeys.Control);
                bool altKeyDown = (Keyboard.Modifiers == ModifierKeys.Alt);
                bool windowsKeyDown = (Keyboard.Modifiers == ModifierKeys.Windows);

                if (shiftKeyDown || controlKeyDown || altKeyDown || windowsKeyDown)
                {
                    FunctionKeyPayload p = new FunctionKeyPayload();
                    p.AltKeyDown = altKeyDown;
                    p.ControlKeyDown = controlKeyDown;
                    p.WindowsKeyDown = windowsKeyDown;
                    p.ShiftKeyDown = shiftKeyDown;
                    p.Key = e.Key;

                    // Under exact matching the other three flags are always false whenever Shift
                    // is true, so every Shift-only combination returns here without being
                    // published.
                    if (p.ShiftKeyDown)
                    {
                        if (!p.AltKeyDown && !p.ControlKeyDown && !p.WindowsKeyDown)
                        {
                            return;
                        }
                    }

                    //the modifier keys on their own are not published
                    switch (p.Key)
                    {
                        // A modifier pressed on its own reports its own key and is dropped here.
                        // WPF reports keys pressed with Alt held as Key.System, with the real key
                        // in SystemKey, so Alt combinations also stop here.
                        case Key.LWin:
                        case Key.RWin:
                        case Key.LeftShift:
                        case Key.RightShift:
                        case Key.LeftCtrl:
                        case Key.RightCtrl:
                        case Key.LeftAlt:
                        case Key.RightAlt:
                        case Key.System:
                            return;
                    }
                    // The payload carries the key plus the single modifier flag that matched.
                    _eventAggregator.GetEvent<FunctionKeyDownEvent>().Publish(p);
                    return;
                }
                else
                {
                    //function keys F1 - F14
                    switch (e.Key)
                    {
                        // Without a modifier only F1 to F14 are published, with every modifier
                        // flag left at its default. All other keys pass through without an event.
                        case Key.F1:
                        case Key.F2:
                        case Key.F3:
                        case Key.F4:
                        case Key.F5:
                        case Key.F6:
                        case Key.F7:
                        case Key.F8:
                        case Key.F9:
                        case Key.F10:
                        case Key.F11:
                        case Key.F12:
                        case Key.F13:
                        case Key.F14:
                            FunctionKeyPayload payload = new FunctionKeyPayload();
                            payload.Key = e.Key;
                            _eventAggregator.GetEvent<FunctionKeyDownEvent>().Publish(payload);
                            break;
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Builds the title as the base title, plus "   Meter: n" when a meter number is present,
        /// plus "    Auto-Update: OFF" when auto-update is disabled. For example, base "Shell",
        /// meter 42 and auto-update off give "Shell   Meter: 42    Auto-Update: OFF", while an
        /// empty meter with auto-update on restores the bare base title. Exceptions are swallowed.
        /// </summary>
        private void UpdateMeter(UpdateTitlePayload p)
        {
            try
            {
                string update = "";
                if (!p.AutoUpdateEnabled) update = "    Auto-Update: OFF";
                // The title write is queued on the application dispatcher, so this handler can be
                // called from any thread; BeginInvoke returns at once and the title changes later
                // on the UI thread.
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                {
                    if (p == null || string.IsNullOrEmpty(p.MeterNumber))
                        this.Title = _title + update;
                    else
                        this.Title = _title + "   Meter: " + p.MeterNumber + update;
                }));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Maps the payload's WindowStates value onto WPF's WindowState. A null payload, or any
        /// value other than the three handled, leaves the window unchanged.
        /// </summary>
        private void ChangeWindowState(WindowStatePayload p)
        {
            if (p == null) return;

            //Set the Window to one of the three states (minimized, maximized, normal)
            switch (p.WindowState)
            {
                case WindowStates.Maximized:
                    WindowState = WindowState.Maximized;
                    break;
                case WindowStates.Minimized:
                    WindowState = WindowState.Minimized;
                    break;
                case WindowStates.Normal:
                    WindowState = WindowState.Normal;
                    break;
            }
        }

        /// <summary>
        /// Returns true when the close should be cancelled. With no jobs running it returns false
        /// without asking anything. Otherwise a blocking Windows Forms Yes/No box lists
        /// JobsRunning, and only Yes lets the close continue. For example, JobsRunningCount 2 and
        /// the user clicking No gives true, which the Closing handler turns into e.Cancel.
        /// </summary>
        private bool CancelExitBecauseOfThreads()
        {
            IProcessRunningPreventingExit r = _Container.Resolve<IProcessRunningPreventingExit>();
            // A count of zero or less counts as no jobs running.
            if (r.JobsRunningCount < 1) return false;
            string msg = "Currently Toolbox is running the following background processes:" + Environment.NewLine;
            msg = msg + r.JobsRunning + Environment.NewLine;
            msg += "Are you sure you wish to exit?";
            System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show(msg, "Processes Running", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
            if (result == System.Windows.Forms.DialogResult.Yes) return false;
            return true;

        }

        /// <summary>
        /// Non-blocking form of the job prompt: instead of returning the answer, it records it in
        /// _RunningTheadsCanExit when the dialog completes.
        /// </summary>
        private void CheckRunningThreadStatus()
        {
            // Reset to true first, so the path with no jobs running leaves exit allowed.
            _RunningTheadsCanExit = true; //If processes is not running can exit
            //Check to see if we can exit for a thread.

            IProcessRunningPreventingExit r = _Container.Resolve<IProcessRunningPreventingExit>();
            if (r.JobsRunningCount > 0)
            {
                _RunningTheadsCanExit = false;
                _WaitingForExitResponse = true;
                string msg = "Currently Toolbox is running the following background processes:" + Environment.NewLine;
                msg = msg + r.JobsRunning + Environment.NewLine;
                msg += "Are you sure you wish to exit?";

                // The dialog offers only Yes and No, and the message lists the running jobs.
                DialogBox db = new DialogBox()
                {
                    Title = "Processes Running",
                    Message = msg
                };

                db.Buttons.Yes = true;
                db.Buttons.No = true;

                // Defaults to No. If the dialog service throws, DoWork ends with status unchanged,
                // the completed handler still runs, and exit stays refused.
                DialogBoxStatus status = DialogBoxStatus.No;

                System.ComponentModel.BackgroundWorker Dialog = new System.ComponentModel.BackgroundWorker();
                Dialog.WorkerReportsProgress = true;
                Dialog.WorkerSupportsCancellation = false;
                // DoWork runs on a thread-pool thread, so the dialog service is resolved and shown
                // off the UI thread. The status variable is shared with the completed handler
                // through the closure.
                Dialog.DoWork += (s, args) =>
                {
                    DialogBoxService ab = this._Container.Resolve<DialogBoxService>();
                    status = ab.Show(db);
                };
                // RunWorkerCompleted runs after DoWork has finished, on the synchronization
                // context that was current when RunWorkerAsync was called.
                Dialog.RunWorkerCompleted += (s, args) =>
                {
                    // Only an explicit Yes allows the exit.
                    _RunningTheadsCanExit = status == DialogBoxStatus.Yes;
                    _WaitingForExitResponse = false;

                };

                // RunWorkerAsync returns immediately, so the caller sees _WaitingForExitResponse
                // true and _RunningTheadsCanExit false until the answer arrives.
                Dialog.RunWorkerAsync();
            }

        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
        }
        /// <summary>
        /// Answers a field-content request. It finds the control whose automation name equals
        /// e.FieldName and copies that control's value into e.FieldValue according to its type.
        /// Unknown names and unlisted control types leave FieldValue as the caller set it, and
        /// exceptions are swallowed.
        /// </summary>
        private void fieldService_GetFieldContentsEvent(FieldContentsEventArgs e)
        {
            try
            {
                // The search starts at the window root, so when automation names repeat, the first
                // match in depth-first order wins.
                Control control = FindVisualChildByName<Control>(this, e.FieldName);
                if (control == null) return;
                if (control is System.Windows.Controls.TextBox)
                {
                    e.FieldValue = ((TextBox)control).Text;
                }
                else if (control is PriraVik.Desktop.Controls.MaskedTextBox)
                {
                    e.FieldValue = ((PriraVik.Desktop.Controls.MaskedTextBox)control).Text;
                }
                else if (control is PriraVik.Desktop.Controls.datePicker)
                {
                    e.FieldValue = ((PriraVik.Desktop.Controls.datePicker)control).SelectedDate;
                }
                else if (control is System.Windows.Controls.DatePicker)
                {
                    // The WPF DatePicker reports SelectedDate as a nullable DateTime, which is
                    // null when no date has been picked.
                    e.FieldValue = ((System.Windows.Controls.DatePicker)control).SelectedDate;
                }
                else if (control is System.Windows.Controls.RadioButton)
                {
                    // Radio and check boxes return IsChecked, a nullable bool that can be null for
                    // a three-state box.
                    e.FieldValue = ((System.Windows.Controls.RadioButton)control).IsChecked;
                }
                else if (control is System.Windows.Controls.CheckBox)
                {
                    e.FieldValue = ((System.Windows.Controls.CheckBox)control).IsChecked;
                }
                else if (control is System.Windows.Controls.ComboBox)
                {
                    System.Windows.Controls.ComboBox ddl = (System.Windows.Controls.ComboBox)control;
                    // An editable ComboBox whose typed text matches no item has no SelectedItem,
                    // so its Text is returned instead. When an item is selected, the item object
                    // itself is returned rather than its display text.
                    if (ddl.SelectedItem == null)
                    {
                        e.FieldValue = ddl.Text;   //editable textbox
                    }
                    else
                    {
                        e.FieldValue = ddl.SelectedItem;
                    }
                }
                else if (control is System.Windows.Controls.Label)
                {
                    System.Windows.Controls.Label c = (System.Windows.Controls.Label)control;
                    // Label content is returned as its raw object, not converted to a string.
                    e.FieldValue = c.Content;
                }

            }
            catch (Exception)
            {

            }
        }
        #endregion

        #region EventAggregator Events

        /// <summary>
        /// Exposes the aggregator the shell publishes on. Setting it replaces the aggregator used
        /// by every handler and publish that runs afterwards.
        /// </summary>
        public IEventAggregator EventAggregator
        {
            get { return _eventAggregator; }
            set { _eventAggregator = value; }
        }

        #region set focus event
        /// <summary>
        /// Focus is queued on the control's dispatcher at Send, the highest priority, so it runs
        /// ahead of lower-priority queued work. The control is made Focusable first because Focus
        /// does nothing on an element that is not focusable. Unknown names are ignored.
        /// </summary>
        private void SetFocus(string s)
        {

            Control _control = FindVisualChildByName<Control>(this, s);

            if (_control == null) return;
            var newControl = _control;
            newControl.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() =>
            {
                newControl.Focusable = true;
                newControl.Focus();
                Keyboard.Focus(newControl);
            }), null);
        }
        #endregion

        #region set enable event
        /// <summary>
        ///set the enable state for a control
        /// </summary>
        /// <param name="s">Automation Name</param>
        private void SetEnable(string s)
        {

            // The search runs on the calling thread; only the IsEnabled write is queued on the
            // dispatcher.
            Control _control = FindVisualChildByName<Control>(this, s);

            if (_control == null) return;
            var newControl = _control;
            newControl.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() =>
            {
                newControl.IsEnabled = true;
            }), null);
        }
        #endregion

        #region set disable event
        /// <summary>
        /// set the disable state for a control
        /// </summary>
        /// <param name="s">Automation Name</param>
        private void SetDisable(string s)
        {
            // Mirror of SetEnable that queues IsEnabled = false. An unknown name is ignored.
            Control _control = FindVisualChildByName<Control>(this, s);

            if (_control == null) return;
            var newControl = _control;
            newControl.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() =>
            {
                newControl.IsEnabled = false;
            }), null);
        }
        #endregion

        #region set field value
        /// <summary>
        /// SetFieldValue set a control to a specific value
        /// </summary>
        /// <param name="payload">Containes the field we wish to set and value and a second control to set focus to after it forces validation of editable comboboxes.</param>
        private void SetFieldValue(SetFieldValueEventArgs payload)
        {

            // The order is: find the bounce control, queue focus on the target field, and then,
            // for a non-null value, queue a write followed by moving focus to the bounce control
            // and back. Any exception during the lookups ends the call silently.
            try
            {
                // If the bounce control is missing, nothing happens, not even the focus move.
                Control focusControl = FindVisualChildByName<Control>(this, this._focusField);
                if (focusControl == null) return;

                //This will cause any selected comboboxes set them focus to something not related to the field control before getting focus
                //to the field. This fixes a cubmersome behavior if the combobox is an editable one.
                SetFocus(payload.FieldName);

                //Since we cannot set the focus to nothing get allow the field to validate and not increment events below.
                if (payload.FieldValue == null) return; //this will cause the field to set to default behavior.

                // A null value stops after the focus request above; otherwise the field is looked
                // up again for the write.
                Control _control = FindVisualChildByName<Control>(this, payload.FieldName);

                if (_control == null) return;
                var newControl = _control;
                // Queued at Send after the SetFocus request on the same dispatcher, so the field
                // already has focus when its value is written.
                newControl.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() =>
                {

                    // Every value type below is written through the value's ToString, except the
                    // ComboBox fallback, which first tries the raw object.
                    if (_control is TextBox)
                    {
                        ((TextBox)_control).Text = payload.FieldValue.ToString();
                    }
                    else if (_control is CheckBox)
                    {
                        // For a check box, the value's upper-cased text must be TRUE, YES or Y.
                        // For example, "yes" becomes "YES" and checks the box, while "1" or "on"
                        // leave it unchecked.
                        bool b = false;
                        string s = payload.FieldValue.ToString().ToUpper();
                        if (s == "TRUE" || s == "YES" || s == "Y") b = true;
                        ((CheckBox)_control).IsChecked = b;
                    }
                    else if (_control is RadioButton)
                    {
                        // Same rule for radio buttons. A false value clears this button rather
                        // than selecting another one in its group.
                        bool b = false;
                        string s = payload.FieldValue.ToString().ToUpper();
                        if (s == "TRUE" || s == "YES" || s == "Y") b = true;
                        ((RadioButton)_control).IsChecked = b;
                    }
                    else if (_control is System.Windows.Controls.ComboBox)
                    {
                        System.Windows.Controls.ComboBox ddl = (System.Windows.Controls.ComboBox)_control;
                        // Records whether any item matched; the fallback below runs only when none
                        // did.
                        bool selectedItem = false;
                        if (ddl.Items != null && ddl.Items.Count > 0) //There are items
                        {
                            // The type of the first item decides the matching rule for the whole
                            // list, so a list of mixed types is matched by the first item's rule.
                            Type t = ddl.Items[0].GetType();
                            // Country lists match a string value against each item's Code after
                            // trimming and upper-casing, so " us " finds an item whose Code is
                            // "US". The loop does not stop at the first hit, so with duplicate
                            // codes the last match stays selected. Non-string values skip matching
                            // and go to the fallback.
                            if (t == typeof(Country))
                            {
                                if (payload.FieldValue is string)
                                {
                                    string s = payload.FieldValue.ToString().ToUpper().Trim();
                                    foreach (var item in ddl.Items)
                                    {
                                        if (((Country)item).Code == s)
                                        {
                                            ((System.Windows.Controls.ComboBox)_control).SelectedValue = item;
                                            selectedItem = true;
                                        }
                                    }
                                }
                            }
                            else if (t == typeof(State))
                            {
                                // State lists use the same trimmed, upper-cased string match on
                                // Code, and the last match wins here as well.
                                if (payload.FieldValue is string)
                                {
                                    string s = payload.FieldValue.ToString().ToUpper().Trim();
                                    foreach (var item in ddl.Items)
                                    {
                                        if (((State)item).Code == s) //must do string comparision
                                        {
                                            ((System.Windows.Controls.ComboBox)_control).SelectedValue = item;
                                            selectedItem = true;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Other item types are matched by exact, case-sensitive comparison
                                // of the item's ToString with the value's ToString, and later
                                // matches again overwrite earlier ones. An exception stops
                                // matching and leaves selectedItem as it stood.
                                try
                                {
                                    if (ddl.Items != null)
                                    {
                                        foreach (var item in ddl.Items)
                                        {
                                            if (item != null)
                                            {
                                                if (item.ToString() == payload.FieldValue.ToString())
                                                {
                                                    ddl.SelectedValue = item;
                                                    selectedItem = true;
                                                }
                                            }
                                        }
                                    }
                                }
                                catch (Exception)
                                {

                                }
                            }
                        }
                        //not able to convert to classes above, just set the selectedValue
                        if (!selectedItem)
                        {
                            ((System.Windows.Controls.ComboBox)_control).SelectedValue = payload.FieldValue;


                            // An editable ComboBox also gets the value as Text, so the value shows
                            // in the box even when SelectedValue matched no item.
                            if (((System.Windows.Controls.ComboBox)_control).IsEditable)
                            {
                                ((System.Windows.Controls.ComboBox)_control).Text = payload.FieldValue.ToString();
                            }


                        }
                    }
                    else if (_control is Label)
                    {
                        ((Label)_control).Content = payload.FieldValue.ToString();
                    }

                    // Moving focus to the bounce control and then back makes the field lose and
                    // regain focus. That triggers its lost-focus validation, and any binding
                    // updated on LostFocus, before the field is focused again.
                    focusControl.Focusable = true;
                    focusControl.Focus();
                    Keyboard.Focus(focusControl);

                    //Return the focus to the field.
                    newControl.Focusable = true;
                    newControl.Focus();
                    Keyboard.Focus(newControl);
                }), null);
            }
            catch (Exception)
            {

            }
        }
        #endregion

        #endregion

        #region Window Event Subscription

        /// <summary>
        /// Typed view of DataContext. The cast throws if DataContext has been replaced with an
        /// object of another type.
        /// </summary>
        public ShellViewModel ViewModel
        {
            get { return (ShellViewModel)this.DataContext; }
        }
        #endregion

        #region Child Windows

        /// <summary>
        /// Forces an immediate layout pass of the shell when the sender is an Xceed ChildWindow;
        /// other senders are ignored.
        /// </summary>
        private void ChildWindow_Loaded(object sender, RoutedEventArgs e)
        {
            if (sender is ChildWindow)
            {
                this.UpdateLayout();
            }
        }

        #endregion

        #region Hotkeys

        /// <summary>
        /// Registers a hot key whose command is the view model's InputKeyBindingCommand, with the
        /// unique ID as the command parameter. One command serves every hot key and tells them
        /// apart by that ID. A repeated ID is ignored and the first binding is kept, even if the
        /// new key or modifiers differ.
        /// </summary>
        private void AddHotKey(HotKeyPayload pkp)
        {
            KeyBinding inputKey = new KeyBinding()
            {
                Key = pkp.Key,
                Modifiers = pkp.Modifiers,
                CommandParameter = pkp.HotKeyUniqueID,
                Command = this.ViewModel.InputKeyBindingCommand
            };

            // A count below 1 means no existing binding has this ID, and only then is the binding
            // added to both collections.
            if (_InputKeys.Count(k => k.CommandParameter.ToString() == pkp.HotKeyUniqueID) < 1)
            {
                _InputKeys.Add(inputKey);
                this.InputBindings.Add(inputKey);
            }
        }

        /// <summary>
        /// Single throws when there are zero matches or more than one; the catch turns an unknown
        /// ID into a no-op. AddHotKey never stores two bindings with the same ID, so at most one
        /// can match.
        /// </summary>
        private void RemoveHotKey(string ID)
        {
            try
            {
                KeyBinding _inputKey = _InputKeys.Single(k => k.CommandParameter.ToString() == ID);
                _InputKeys.Remove(_inputKey);
                this.InputBindings.Remove(_inputKey);
            }
            catch (Exception)
            {

            }
        }
        #endregion

        #region Integration Events

        /// <summary>
        /// Key-down and key-up both execute the same KeyDownCommand with the key, so each press and
        /// release reaches the view model twice.
        /// </summary>
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            this.ViewModel.KeyDownCommand.Execute(e.Key);
        }

        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            this.ViewModel.KeyDownCommand.Execute(e.Key);
        }

        private void Combo_KeyUp(object sender, KeyEventArgs e)
        {

        }

        /// <summary>
        /// Publishes a button or hyperlink click as IntegrationButtonPressed. A Hyperlink is a
        /// content element, not a Control, so it needs its own branch. Each automation lookup is
        /// wrapped separately so that one failing still lets the other value be filled in.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            //IntegrationButtonPressed
            ButtonPressedEventArgs p = new ButtonPressedEventArgs();

            if (e.OriginalSource is Hyperlink)
            {
                Hyperlink c = (Hyperlink)e.OriginalSource;

                try
                {
                    p.AutomationName = AutomationProperties.GetName(c);
                }
                catch (Exception)
                {

                }
                try
                {
                    p.AutomationID = AutomationProperties.GetAutomationId(c);
                }
                catch (Exception)
                {

                }
            }
            else
            {
                try
                {
                    // Casting to Control throws for a source that is not a Control; the catch then
                    // leaves AutomationName unset.
                    p.AutomationName = AutomationProperties.GetName((Control)e.OriginalSource);
                }
                catch (Exception)
                {

                }
                try
                {
                    p.AutomationID = AutomationProperties.GetAutomationId((Control)e.OriginalSource);
                }
                catch (Exception)
                {

                }
            }
            
            if (e.OriginalSource is Hyperlink)
            {
                p.Name = ((Hyperlink)e.OriginalSource).Name;
                p.Command = ((Hyperlink)e.OriginalSource).Command;
            }
            else
            {
                // Any source that is not a Hyperlink is read as a ButtonBase for its name and
                // command.
                p.Name = ((ButtonBase)e.OriginalSource).Name;
                p.Command = ((ButtonBase)e.OriginalSource).Command;
            }
            
            _eventAggregator.GetEvent<IntegrationButtonPressed>().Publish(p);
            // The same payload is also echoed as debug text.
            DebugPrint("ButtonPressed", p);
        }

        /// <summary>
        /// Presses a Button found by automation name; other control types with that name are
        /// ignored. A command is executed directly with a null parameter, which bypasses CanExecute
        /// and the button's own CommandParameter. Without a command, a Click event is raised so
        /// that Click handlers run instead.
        /// </summary>
        private void PressButton(string name)
        {
            Control _control = FindVisualChildByName<Control>(this, name);
            if (_control == null) return;
            if (_control is Button)
            {
                var newControl = (Button)_control;
                newControl.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                {
                    if (newControl.Command != null)
                        newControl.Command.Execute(null);
                    else
                        newControl.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
                }), null);
            }
        }

        /// <summary>
        /// Selects a TabItem found by automation name, queued on its dispatcher. Any other control
        /// type with that name is ignored.
        /// </summary>
        private void SelectTab(string name)
        {
            Control _control = FindVisualChildByName<Control>(this, name);
            if (_control == null) return;
            if (_control is TabItem)
            {
                var newControl = (TabItem)_control;
                newControl.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                {
                    newControl.IsSelected = true;
                }), null);
            }
        }


        /// <summary>
        /// Depth-first search for the first element whose localized field ID equals name. Each
        /// visual child is compared before its descendants. When a child is a
        /// WorkAroundItemsControl, its items are searched first: each item that is a UserControl
        /// implementing IView, with a Panel as its Content, is searched through that panel
        /// directly.
        /// </summary>
        public static T FindVisualControlByLocalizedID<T>(DependencyObject parent, string name)
           where T : DependencyObject
        {
            int childrenCount = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < childrenCount; i++)
            {
                var vchild = VisualTreeHelper.GetChild(parent, i);

                #region support for reloading active wizard pages
                //This code will go search all the wizard pages for an active page that has a control with 
                //localization that matches id.

                if (vchild is WorkAroundItemsControl)
                {
                    foreach (var xx in ((WorkAroundItemsControl)vchild).Items)
                    {
                        if (xx is System.Windows.Controls.Control && xx is PriraVik.Client.Infrastructure.IView && xx is System.Windows.Controls.UserControl)
                        {
                            System.Windows.Controls.UserControl uc = (System.Windows.Controls.UserControl)xx;
                            if (uc.Content is System.Windows.Controls.Panel)
                            {
                                System.Windows.Controls.Panel panel = (System.Windows.Controls.Panel)uc.Content;
                                T cc = FindVisualControlByLocalizedID<T>(panel, name);
                                if (cc != null) return cc;
                            }
                        }
                    }
                }
                #endregion


                // Only UIElement children are compared and descended into here; any other visual
                // child is skipped together with everything beneath it.
                if (vchild is UIElement)
                {
                    string id = LocalizedFields.GetLocalizedFieldID((UIElement)vchild);

                    if (id == name)
                    {
                        // A match whose type is not T returns null from this level, so the
                        // remaining siblings at this level are not searched; the caller then
                        // continues with its own next child.
                        return vchild as T;
                    }

                    T childItem = FindVisualControlByLocalizedID<T>(vchild, name);
                    if (childItem != null) return childItem;

                }
            }
            // Returns null when nothing matches, including for a parent with no children.
            return null;
        }


        /// <summary>
        /// Same walk as FindVisualControlByLocalizedID, keyed on AutomationProperties.Name instead
        /// of the localized ID. Every DependencyObject child is compared and descended into, not
        /// only UIElements. The first match in pre-order wins, so a duplicated name resolves to the
        /// earliest occurrence in the tree.
        /// </summary>
        public static T FindVisualChildByName<T>(DependencyObject parent, string name)
           where T : DependencyObject
        {
            int childrenCount = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < childrenCount; i++)
            {
                var vchild = VisualTreeHelper.GetChild(parent, i);

                #region support for reloading active wizard pages
                //This code will go search all the wizard pages for an active page that has a control with 
                //an automation name that matches.

                if (vchild is WorkAroundItemsControl)
                {
                    foreach (var xx in ((WorkAroundItemsControl)vchild).Items)
                    {
                        if (xx is System.Windows.Controls.Control && xx is PriraVik.Client.Infrastructure.IView && xx is System.Windows.Controls.UserControl)
                        {
                            System.Windows.Controls.UserControl uc = (System.Windows.Controls.UserControl)xx;
                            if (uc.Content is System.Windows.Controls.Panel)
                            {
                                System.Windows.Controls.Panel panel = (System.Windows.Controls.Panel)uc.Content;
                                T cc = FindVisualChildByName<T>(panel, name);
                                if (cc != null) return cc;
                            }

                        }
                    }
                }
                #endregion


                var strName = AutomationProperties.GetName(vchild);
                if (strName == name)
                {
                    // As in the localized search, a name match of the wrong type returns null and
                    // ends the search of this level's siblings.
                    return vchild as T;
                }

                T childItem = FindVisualChildByName<T>(vchild, name);
                if (childItem != null) return childItem;

            }
            return null;
        }

        /// <summary>
        /// Publishes a selection only when the original source is a ComboBox, so selection changes
        /// bubbling up from other selectors are ignored. It raises the same event as
        /// ComboBox_Selected.
        /// </summary>
        private void SelectorChanged(object sender, RoutedEventArgs e)
        {
            if (e.OriginalSource is ComboBox)
            {
                FieldEventArgs p = PopulateControl(e.OriginalSource);
                _eventAggregator.GetEvent<IntegrationComboBoxSelected>().Publish(p);
                DebugPrint("IntegrationComboBoxSelected", p);
            }
        }

        /// <summary>
        /// Formats a payload as newline-separated lines for the DebugPrint event: the event name
        /// first, then fields chosen by the payload's type. A ButtonPressedEventArgs adds its name,
        /// automation ID and automation name, plus the command's type name when one is populated. A
        /// MouseFieldEventArgs adds the field details and five button states, and a FieldEventArgs
        /// adds the field details. Any other object produces only the event line.
        /// </summary>
        private void DebugPrint(string name, object o)
        {
            string msg = "Event: " + name + "\n";
            if (o is ButtonPressedEventArgs)
            {
                ButtonPressedEventArgs p = (ButtonPressedEventArgs)o;
                msg += "Button: " + p.Name + "\n";
                msg += "Automation ID: " + p.AutomationID + "\n";
                msg += "Automation Name: " + p.AutomationName + "\n";
                if (p.CommandPopulated)
                {
                    msg += "Command Name: " + p.Command.GetType().Name + "\n";
                }
            }
            else if (o is MouseFieldEventArgs)
            {
                MouseFieldEventArgs p = (MouseFieldEventArgs)o;
                msg += "Field: " + p.FieldName + "\n";
                msg += "Automation ID: " + p.AutomationID + "\n";
                msg += "Automation Name: " + p.AutomationName + "\n";
                if (p.FieldValuePopulated)
                    msg += "Value: " + p.FieldValue.ToString() + "\n";
                if (p.ControlPopulated)
                    msg += "Field Type: " + p.Control.GetType() + "\n";
                msg += "Left Button: " + p.LeftButtonState.ToString() + "\n";
                msg += "Right Button: " + p.RightButtonState.ToString() + "\n";
                msg += "Middle Button: " + p.MiddleButtonState.ToString() + "\n";
                msg += "X1 Button: " + p.X1ButtonState.ToString() + "\n";
                msg += "X2 Button: " + p.X2ButtonState.ToString() + "\n";
            }
            else if (o is FieldEventArgs)
            {
                FieldEventArgs p = (FieldEventArgs)o;
                msg += "Field: " + p.FieldName + "\n";
                msg += "Automation ID: " + p.AutomationID + "\n";
                msg += "Automation Name: " + p.AutomationName + "\n";
                if (p.FieldValuePopulated)
                    msg += "Value: " + p.FieldValue.ToString() + "\n";
                if (p.ControlPopulated)
                    msg += "Field Type: " + p.Control.GetType() + "\n";
            }
            // Published rather than handed to the shell alone: the shell's event debug pane and the
            // Link logging screen's field log both subscribe to DebugPrint.
            _eventAggregator.GetEvent<DebugPrint>().Publish(msg);
        }

        /// <summary>
        /// Publishes a lost-focus event for any UIElement source. When the source is the inner
        /// editable text part of a template, the payload is rebuilt from the nearest Control
        /// ancestor, so subscribers see the host field, such as an editable ComboBox, rather than
        /// its internal text box.
        /// </summary>
        private void ControlLostFocus(object sender, RoutedEventArgs e)
        {

            if (e.OriginalSource is UIElement)
            {
                FieldEventArgs p = PopulateControl(e.OriginalSource);
                if (IsEditableTextBox(p.FieldName))
                {
                    // FindVisualParent starts from the parent, so the inner text box itself is
                    // never returned even though it is a Control.
                    var c = FindVisualParent<Control>((UIElement)e.OriginalSource);
                    p = PopulateControl(c);
                }
                _eventAggregator.GetEvent<IntegrationFieldLostFocus>().Publish(p);
                DebugPrint("IntegrationFieldLostFocus", p);
            }
        }

        /// <summary>
        /// Same lifting to the host control as ControlLostFocus, published as the got-focus event.
        /// </summary>
        private void ControlGotFocus(object sender, RoutedEventArgs e)
        {
            if (e.OriginalSource is UIElement)
            {
                FieldEventArgs p = PopulateControl(e.OriginalSource);
                if (IsEditableTextBox(p.FieldName))
                {
                    var c = FindVisualParent<Control>((UIElement)e.OriginalSource);
                    p = PopulateControl(c);
                }

                _eventAggregator.GetEvent<IntegrationFieldGotFocus>().Publish(p);
                DebugPrint("IntegrationFieldGotFocus", p);
            }
        }

        //FIXES a problem where some templates have nested textboxes
        private void Keyboard_PreviewLostFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Same lifting to the host control, published as the keyboard preview lost-focus
            // event.
            if (e.OriginalSource is UIElement)
            {
                FieldEventArgs p = PopulateControl(e.OriginalSource);
                if (IsEditableTextBox(p.FieldName))
                {
                    var c = FindVisualParent<Control>((UIElement)e.OriginalSource);
                    p = PopulateControl(c);
                }

                _eventAggregator.GetEvent<IntegrationFieldKeyboardPreviewLostFocus>().Publish(p);
                DebugPrint("IntegrationFieldKeyboardPreviewLostFocus", p);
            }
        }

        /// <summary>
        /// Same lifting to the host control, published as the keyboard lost-focus event.
        /// </summary>
        private void Keyboard_LostFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (e.OriginalSource is UIElement)
            {
                FieldEventArgs p = PopulateControl(e.OriginalSource);
                if (IsEditableTextBox(p.FieldName))
                {
                    var c = FindVisualParent<Control>((UIElement)e.OriginalSource);
                    p = PopulateControl(c);
                }

                _eventAggregator.GetEvent<IntegrationFieldKeyboardLostFocus>().Publish(p);
                DebugPrint("IntegrationFieldKeyboardLostFocus", p);
            }
        }

        /// <summary>
        /// Keyboard focus gain is handled differently: template text parts are dropped rather than
        /// lifted to their host, and nothing is published while the sending ComboBox has its
        /// drop-down open.
        /// </summary>
        private void Keyboard_GotFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (e.OriginalSource is UIElement)
            {
                FieldEventArgs p = PopulateControl(e.OriginalSource);
                if (sender is ComboBox)
                {
                    var c = (ComboBox)sender;
                    if (c.IsDropDownOpen) return;
                }
                if (IsEditableTextBox(p.FieldName)) return;
                _eventAggregator.GetEvent<IntegrationFieldKeyboardGotFocus>().Publish(p);
                DebugPrint("IntegrationFieldKeyboardGotFocus", p);
            }
        }

        /// <summary>
        /// Copies the field details into a mouse payload and adds the five button states converted
        /// to the event enum. Sources that are template text parts are dropped instead of being
        /// lifted to their host.
        /// </summary>
        private void Mouse_GotCapture(object sender, MouseEventArgs e)
        {
            FieldEventArgs ep = PopulateControl(e.OriginalSource);
            MouseFieldEventArgs p = new MouseFieldEventArgs();
            p.AutomationID = ep.AutomationID;
            p.AutomationName = ep.AutomationName;
            p.Control = ep.Control;
            p.FieldName = ep.FieldName;
            p.FieldValue = ep.FieldValue;
            p.FieldValuePopulated = ep.FieldValuePopulated;
            p.LeftButtonState = Convert(e.LeftButton);
            p.RightButtonState = Convert(e.RightButton);
            p.MiddleButtonState = Convert(e.MiddleButton);
            p.X1ButtonState = Convert(e.XButton1);
            p.X2ButtonState = Convert(e.XButton2);
            // This check comes after the payload has been filled, so an early return simply
            // discards it.
            if (IsEditableTextBox(p.FieldName)) return;
            _eventAggregator.GetEvent<IntegrationFieldMouseGotCapture>().Publish(p);
            DebugPrint("IntegrationFieldMouseGotCapture", p);
            return;
        }

        /// <summary>
        /// Pressed and Released map straight across; any other value, for example an out-of-range
        /// number cast to the WPF enum, becomes None.
        /// </summary>
        private PriraVik.Client.Infrastructure.Events.MouseButtonState Convert(System.Windows.Input.MouseButtonState state)
        {
            switch (state)
            {
                case System.Windows.Input.MouseButtonState.Pressed:
                    return PriraVik.Client.Infrastructure.Events.MouseButtonState.Pressed;
                case System.Windows.Input.MouseButtonState.Released:
                    return PriraVik.Client.Infrastructure.Events.MouseButtonState.Released;
                default:
                    return PriraVik.Client.Infrastructure.Events.MouseButtonState.None;
            }
        }

        /// <summary>
        /// Mirror of Mouse_GotCapture for the loss of mouse capture, with the same template-part
        /// filter and the same button-state conversion.
        /// </summary>
        private void Mouse_LostCapture(object sender, MouseEventArgs e)
        {
            FieldEventArgs ep = PopulateControl(e.OriginalSource);
            MouseFieldEventArgs p = new MouseFieldEventArgs();
            p.AutomationID = ep.AutomationID;
            p.AutomationName = ep.AutomationName;
            p.Control = ep.Control;
            p.FieldName = ep.FieldName;
            p.FieldValue = ep.FieldValue;
            p.FieldValuePopulated = ep.FieldValuePopulated;
            p.LeftButtonState = Convert(e.LeftButton);        
            p.RightButtonState = Convert(e.RightButton);
            p.MiddleButtonState = Convert(e.MiddleButton);
            p.X1ButtonState = Convert(e.XButton1);
            p.X2ButtonState = Convert(e.XButton2);

            if (IsEditableTextBox(p.FieldName)) return;
            _eventAggregator.GetEvent<IntegrationFieldMouseLostCapture>().Publish(p);
            DebugPrint("IntegrationFieldMouseLostCapture", p);
            return;
        }

        /// <summary>
        /// Reports a text change, lifting a template's inner text box to its host control as the
        /// focus handlers do. The inner box's value is saved first so it can be restored if the
        /// host's payload carries no value.
        /// </summary>
        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (e.OriginalSource is UIElement)
            {
                FieldEventArgs pReset = PopulateControl(e.OriginalSource);
                object fieldValue = pReset.FieldValue;
                bool populated = pReset.FieldValuePopulated;
                if (IsEditableTextBox(pReset.FieldName))
                {
                    var c = FindVisualParent<Control>((UIElement)e.OriginalSource);
                    pReset = PopulateControl(c);
                    //Assume mask has been applied
                    if (pReset.FieldValue == null)
                    {
                        // For example, if the host payload comes back with a null FieldValue while
                        // the inner box holds "12-34", the payload reports "12-34" together with
                        // the inner box's populated flag.
                        pReset.FieldValue = fieldValue;
                        pReset.FieldValuePopulated = populated;
                    }
                }

                _eventAggregator.GetEvent<IntegrationTextBoxTextChanged>().Publish(pReset);
                DebugPrint("IntegrationTextBoxTextChanged", pReset);
            }
        }

        private void ComboBox_Selected(object sender, RoutedEventArgs e)
        {
            if (e.OriginalSource is ComboBox)
            {
                FieldEventArgs p = PopulateControl(e.OriginalSource);
                _eventAggregator.GetEvent<IntegrationComboBoxSelected>().Publish(p);
                DebugPrint("IntegrationComboBoxSelected", p);
            }
        }

        /// <summary>
        /// Identifies the inner text parts of control templates by FieldName. It matches three
        /// exact, case-sensitive spellings of the editable text part, or any name containing
        /// "Primitives". For example, "PART_EditableTextBox" gives true, "part_editabletextbox"
        /// gives false, and null gives false.
        /// </summary>
        private bool IsEditableTextBox(string name)
        {
            if (name == null) return false;
            if (name == "PartEditableTextBox") return true;
            if (name == "Part_EditableTextBox") return true;
            if (name == "PART_EditableTextBox") return true;
            if (name.Contains("Primitives")) return true;
            return false;
        }

        /// <summary>
        /// Walks up the visual tree until it finds a parent that is a T and returns that ancestor.
        /// The sender itself is never tested, and reaching the root returns null.
        /// </summary>
        public static T FindVisualParent<T>(DependencyObject sender) where T : DependencyObject
        {
            if (sender == null)
            {
                return null;
            }
            if (VisualTreeHelper.GetParent(sender) is T)
            {
                return VisualTreeHelper.GetParent(sender) as T;
            }

            DependencyObject parent = VisualTreeHelper.GetParent(sender);
            return FindVisualParent<T>(parent);
        }


        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        /// <summary>
        /// Checked and unchecked both publish the same IntegrationCheckBoxChanged event, so
        /// subscribers cannot tell the two changes apart by the event type alone.
        /// </summary>
        private void CheckBoxChecked(object sender, RoutedEventArgs e)
        {
            FieldEventArgs p = PopulateControl(e.OriginalSource);
            _eventAggregator.GetEvent<IntegrationCheckBoxChanged>().Publish(p);
            DebugPrint("IntegrationCheckBoxChanged", p);
        }

        private void CheckBoxUnchecked(object sender, RoutedEventArgs e)
        {
            FieldEventArgs p = PopulateControl(e.OriginalSource);
            _eventAggregator.GetEvent<IntegrationCheckBoxChanged>().Publish(p);
            DebugPrint("IntegrationCheckBoxChanged", p);
        }

        #endregion
    }
}
