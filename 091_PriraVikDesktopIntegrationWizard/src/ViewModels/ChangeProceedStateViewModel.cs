/*
 * Backs a popup where the user picks "Yes" or "No" as the before-event proceed status and saves
 * that choice as an action sub-item of a wizard event. The chosen text in Action is turned into a
 * boolean by blnAction, wrapped in a ProceedValue by Item, and packed with the ids into a
 * WizardEventSubItem by DatabaseItem. SaveCommand inserts that record the first time and updates
 * it afterwards, because the id returned by the first insert is kept in DatabaseID. After a save
 * it announces the id through the event aggregator and minimizes the popup.
 */
using System;
using System.Windows.Input;
using System.Windows.Controls;
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.Practices.Prism.Events;
using Unity;

using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Configuration;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;

using PriraVik.Desktop.IntegrationWizard.FieldActionEvent.ViewModels;
using PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Views;
using PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models;

namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.ViewModels
{
public class ChangeProceedStateViewModel : PopupViewModelBase, IChangeProceedStateViewModel
{
#region Private Variables

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// The order matters: blnAction and ClearCommand treat index 0 as "Yes" and index 1 as
        /// "No".
        /// </summary>
        private List<string> _Actions;
        private string _Action;
        private RelayCommand _SaveCommand;
        private RelayCommand _CancelCommand;
        private RelayCommand _ClearCommand;
        /// <summary>
        /// Null until the first successful insert, and SaveCommand uses that to choose between
        /// insert and update.
        /// </summary>
        private int? _DatabaseID;
        private int? _EventParentID;
#endregion

#region Public Variables

public List<string> Actions
{
    get { return _Actions; } 
    set { _Actions = value; OnPropertyChanged("Actions"); }
}

public string Action
{
    get { return _Action; } 
    set { _Action = value; OnPropertyChanged("Action"); }
}

public void Show()
{
    // Opening is done by publishing this view model, so whatever handles OpenPopupWindow decides
    // how it is displayed.
    _EventAggregator.GetEvent<OpenPopupWindow>().Publish(this);
}
#endregion
#region Constructors
/// <summary>
/// The base receives PopupWindowState.Minimized, and Action defaults to "Yes" before the handler
/// below is attached.
/// </summary>
public ChangeProceedStateViewModel(IChangeProceedStateView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry) :
        base(view, container, "Message Box Setup", "Link Screen Events", "MessageBoxSetupAction", PopupWindowState.Minimized)
{
    this.Actions = new List<string>() { "Yes", "No" };

    this.Action = "Yes";

    _EventAggregator = eventaggregator;
    _Container = container;

    _Logger = logger;
    _SecurityRegistry = securityRegistry;

    // The handler listens to this object's own changes, so it runs for every property but acts
    // only on WindowState.
    this.PropertyChanged += TalkActionPopupViewModel_PropertyChanged;
}

private void TalkActionPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
{
    // On each change to Normal, FocusStart is set false and, after a 100 ms sleep on a worker
    // thread, back to true in RunWorkerCompleted, so the flag changes again once the window has
    // become Normal.
    if (e.PropertyName == "WindowState")
    {
        if (this.WindowState == PopupWindowState.Normal)
        {
            this.FocusStart = false;

            var bw1 = new BackgroundWorker();
            bw1.WorkerReportsProgress = true;
            bw1.WorkerSupportsCancellation = false;

            bw1.DoWork += (s, args) =>
            {
                System.Threading.Thread.Sleep(100);
            };

            bw1.RunWorkerCompleted += (s, args) =>
            {
                this.FocusStart = true;
            };

            bw1.RunWorkerAsync();
        }
    }
}
#endregion
#region Private Properties

private bool blnAction
{
    get 
    {
        // Trim and ToUpper make " yes " and "Yes" both count as true, and anything else counts as
        // false.
        if (this.Action.Trim().ToUpper() == "YES")
            return true;
        else return false;
    }
    set
    {
        // Maps back through the list positions, so true becomes Actions[0] ("Yes") and false
        // becomes Actions[1] ("No").
        if (value == true)
            this.Action = this.Actions[0];
        else
            this.Action = this.Actions[1];
    }
}
#endregion
#region Commands

public ICommand SaveCommand
{
    get
    {
        if (this._SaveCommand == null)
        {
            this._SaveCommand = new RelayCommand((param) =>
            {
                try
                {

                    // The provider is resolved from the container each time the command runs.
                    var db = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

                    var item = this.DatabaseItem;

                    if (this.DatabaseID.HasValue)
                    {
                        db.Update(item);
                    }
                    else
                    {
                        // Storing the new id means a second save of the same popup goes to Update
                        // instead of inserting again.
                        this.DatabaseID = db.Insert(item);
                    }

                    // Reached only after a successful insert or update, so DatabaseID has a value
                    // here.
                    this._EventAggregator.GetEvent<LogicItemSavedEvent>().Publish(this.DatabaseID.Value);
                    this.WindowState = PopupWindowState.Minimized;
                }
                catch (Exception ex)
                {
                    // Any exception from resolving, inserting or updating lands here, and the
                    // popup stays open because the minimize step was skipped.
                    var msg = new Message() { Title = "Database Error", MessageContents = "Error saving logic item: " + ex.Message };
                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                }
            }, (param) => true);
        }
        return _SaveCommand;
    }
}

private WizardEventSubItem DatabaseItem
{
    get
    {
        var retVal = new WizardEventSubItem();

        // A missing id or parent id is replaced by -500 in the record, not left null.
        if (this.DatabaseID.HasValue)
            retVal.DatabaseID = this.DatabaseID.Value;
        else
            retVal.DatabaseID = -500;

        if (this.EventParentID.HasValue)
            retVal.EventID = this.EventParentID.Value;
        else
            retVal.EventID = -500;

        retVal.Item = this.Item;
        retVal.Name = this.Name;
        retVal.JoinType = SubItemJoinType.None;
        retVal.ItemType = SubItemType.Action;

        return retVal;
    }
}

public ICommand CancelCommand
{
    get
    {
        if (this._CancelCommand == null)
        {
            this._CancelCommand = new RelayCommand((param) =>
            {
                this.WindowState = PopupWindowState.Minimized;
            }, (param) => true);
        }
        return _CancelCommand;
    }
}

public ICommand ClearCommand
{
    get
    {
        if (this._ClearCommand == null)
        {
            this._ClearCommand = new RelayCommand((param) =>
            {
                this.FocusStart = false;

                // Clearing resets the choice to "Yes", the same as the constructor default.
                this.Action = this.Actions[0];

                this.FocusStart = true;
            }, (param) => true);
        }
        return _ClearCommand;
    }
}

public int? DatabaseID
{
    get { return _DatabaseID; }
    set { _DatabaseID = value; }
}

public int? EventParentID
{
    get { return _EventParentID; }
    set { _EventParentID = value; }
}
#endregion
#region ISubItemControl - Not UI
public object Item
{
    get 
    {
        var retVal = new ProceedValue();

        // A new ProceedValue is built on every read, so changing it does not change this view
        // model.
        retVal.State = this.blnAction;

        return retVal;
    }
    set
    {
        // Values of any other type, including null, are ignored and leave Action unchanged.
        if (value is ProceedValue)
        {
                this.blnAction = ((ProceedValue)value).State;
        }
    }
}

public System.Type ItemType
{
    get { return typeof(ProceedValue); }
}

public string Name
{
    // The label follows Action, for example "Change before event proceed status (yes/no): No", and
    // anything assigned is discarded.
    get { return "Change before event proceed status (yes/no): " + this.Action; }
    set { }
}

public SubItemType SubItemType
{
    get { return SubItemType.Action; }
}

public string ValidationErrors
{
    get { return ""; }
}
#endregion
}
}
