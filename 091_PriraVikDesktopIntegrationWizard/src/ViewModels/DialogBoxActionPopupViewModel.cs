/*
 * Backs a popup that configures a dialog box action: its title, message text, buttons, image and
 * listening id. The fields are packed into a DialogBoxSettings object by Item, then into a
 * WizardEventSubItem by DatabaseItem, and a later assignment to Item unpacks them again.
 * SaveCommand checks that the message text is not blank, then inserts the record or updates it
 * depending on whether DatabaseID already holds an id from an earlier insert. After a successful
 * save it publishes the id and minimizes the window, and on failure it shows an error message
 * through the event aggregator.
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
public class DialogBoxActionPopupViewModel : PopupViewModelBase, IDialogBoxActionPopupViewModel
{
#region Private Variables

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// Filled in the constructor with every DialogBoxButtonTypes value, for the view to offer
        /// as choices.
        /// </summary>
        private List<DialogBoxButtonTypes> _ButtonOptions;
        private string _ListeningID;
        private List<DialogBoxImageTypes> _ImageTypes;
        private DialogBoxImageTypes _Image;
        private DialogBoxButtonTypes _ButtonType;
        private string _Text;
        private RelayCommand _SaveCommand;
        private RelayCommand _CancelCommand;
        private RelayCommand _ClearCommand;
        /// <summary>
        /// Null until the first successful insert, and Save uses that to pick insert or update.
        /// </summary>
        private int? _DatabaseID;
        private int? _EventParentID;
        private string _Title;
#endregion

#region Public Variables

public List<DialogBoxButtonTypes> ButtonOptions
{
    get { return _ButtonOptions; } 
    set { _ButtonOptions = value; OnPropertyChanged("ButtonOptions"); }
}

public string ListeningID
{
    get { return this._ListeningID; }
    set { this._ListeningID = value; OnPropertyChanged("ListeningID"); }
}

public List<DialogBoxImageTypes> ImageTypes
{
    get { return _ImageTypes; } 
    set { _ImageTypes = value; OnPropertyChanged(" ImageTypes"); }
}

public DialogBoxImageTypes Image
{
    get { return _Image; } 
    set { _Image = value; OnPropertyChanged("Image"); }
}

public DialogBoxButtonTypes ButtonType
{
    get { return _ButtonType; } 
    set { _ButtonType = value; OnPropertyChanged("ButtonType"); }
}
#endregion
#region Constructors
/// <summary>
/// The base receives PopupWindowState.Minimized, and every field starts from the constructor body
/// below.
/// </summary>
public DialogBoxActionPopupViewModel(IDialogBoxActionPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry) :
        base(view, container, "Dialog Box Setup", "Link Screen Events", "DialogBoxSetupAction", PopupWindowState.Minimized)
{
    _EventAggregator = eventaggregator;
    _Container = container;

    _Logger = logger;
    _SecurityRegistry = securityRegistry;

    // Text, Title and ListeningID start as empty strings, so Save blocks the initial state and
    // Name reads "Dialog Box: ". Image and ButtonType keep their enums' zero-valued defaults.
    this.Title = "";
    this.Text = "";
    this.ListeningID = "";

    var listEnum = new List<DialogBoxButtonTypes>();

    // Enum.GetValues returns the values in order of their underlying numbers, so the lists follow
    // that order.
    foreach (var s in Enum.GetValues(typeof(DialogBoxButtonTypes)))
    {
        listEnum.Add((DialogBoxButtonTypes)s);
    }
    this.ButtonOptions = listEnum;

    var listEnum2 = new List<DialogBoxImageTypes>();

    foreach (var s in Enum.GetValues(typeof(DialogBoxImageTypes)))
    {
        listEnum2.Add((DialogBoxImageTypes)s);
    }
    this.ImageTypes = listEnum2;
}

public void Show()
{
    // Opening is done by publishing this view model on OpenPopupWindow.
    _EventAggregator.GetEvent<OpenPopupWindow>().Publish(this);
}


private void TalkActionPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
{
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
#region Public Properties

public string Text
{
    get { return _Text; }
    set { _Text = value; OnPropertyChanged("Text"); }
}
#endregion
#region Public Commands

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

                    // Whitespace-only text fails too: "   " trims to "" and is rejected before the
                    // database is touched. FocusStart is set false before the message is published
                    // and true afterwards.
                    if (Text == null || Text.Trim() == "")
                    {
                        this.FocusStart = false;

                        var msg = new PriraVik.Client.Infrastructure.Message() { Title = "Message Error", MessageContents = "Message must be populated." };
                        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);

                        this.FocusStart = true;

                        return;
                    }

                    // The provider is resolved from the container on each save.
                    var db = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

                    var item = this.DatabaseItem;

                    if (this.DatabaseID.HasValue)
                    {
                        db.Update(item);
                    }
                    else
                    {
                        // Keeping the returned id makes later saves of this popup update the same
                        // record.
                        this.DatabaseID = db.Insert(item);
                    }

                    // DatabaseID has a value here in both branches, so .Value does not throw.
                    this._EventAggregator.GetEvent<LogicItemSavedEvent>().Publish(this.DatabaseID.Value);
                    this.WindowState = PopupWindowState.Minimized;
                }
                catch (Exception ex)
                {
                    // Any exception from the provider ends here, and the window stays open because
                    // minimizing comes after the save.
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

        // Missing ids are written as -500 in the record instead of null.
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
                // Cancel only minimizes the window: fields keep their edited values and nothing is
                // saved.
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

                this.Text = "";
                this.Title = "";
                // Clearing sets Image to None and ButtonType to YesNo, which may differ from the
                // constructor's zero-valued defaults. ListeningID keeps its current value.
                this.Image = DialogBoxImageTypes.None;
                this.ButtonType = DialogBoxButtonTypes.YesNo;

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

public string Title
{
    get { return _Title; }
    set { _Title = value; OnPropertyChanged("Title"); }
}
#endregion
#region ISubItemControl - not UI
public object Item
{
    get 
    {
        // A new DialogBoxSettings is built on each read from the five current field values.
        var retVal = new DialogBoxSettings();
        retVal.Title = this.Title;
        retVal.Message = this.Text;
        retVal.Buttons = this.ButtonType;
        retVal.Image = this.Image;
        retVal.ListeningID = this.ListeningID;
        return retVal;
    }
    set
    {
        // Only DialogBoxSettings values are unpacked, and anything else, including null, leaves
        // the fields as they are.
        if (value is DialogBoxSettings)
        {
            this.Text = ((DialogBoxSettings)value).Message;
            this.Title = ((DialogBoxSettings)value).Title;
            this.ButtonType = ((DialogBoxSettings)value).Buttons;
            this.Image = ((DialogBoxSettings)value).Image;
            this.ListeningID = ((DialogBoxSettings)value).ListeningID;
        }
    }
}

public System.Type ItemType
{
    get { return typeof(DialogBoxSettings); }
}

public string Name
{
    // The label comes from the message text, so Text "Save changes?" gives "Dialog Box: Save
    // changes?". Assigned names are discarded.
    get { return "Dialog Box: " + this.Text; }
    set { }
}

public SubItemType SubItemType
{
    get { return SubItemType.Action; }
}

public string ValidationErrors
{
    // Always empty, because the only check, blank message text, is made inside SaveCommand.
    get { return ""; }
}
#endregion
}
}
