/*
 * Backs a popup that edits the special service options allowed for one ServiceType and stores them
 * as XML. Setting Service or Folder rebuilds File from the folder, a fixed prefix and the Service
 * member name, then clears Options and reloads them from that file. Once WorkingFolder is set,
 * WorkingFile names a second copy at a parallel path. The Add, Delete and Edit commands act only
 * on the Options held in memory, and Edit opens a constraints popup through the event aggregator.
 * Save replaces both files with the current Options and closes the popup, while Cancel closes it
 * without writing anything.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Xml.Serialization;

using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects.Shipping.Requests;
using PriraVik.BusinessObjects.Shipping.Responses;
using PriraVik.Client.Infrastructure;
using Message = PriraVik.Client.Infrastructure.Message;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Adapters.Shipping;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Shipping.ServiceAvailability;
using PriraVik.Shipping.ServiceAvailability.Configuration.Events;
using PriraVik.Shipping.ServiceAvailability.Configuration.Views;

using Microsoft.Practices.Prism.Events;
using Unity;


namespace PriraVik.Shipping.ServiceAvailability.Configuration.ViewModels
{
  public class EditSpecialServicesPopupViewModel : PopupViewModelBase, IEditSpecialServicesPopupViewModel
  {
    #region ***  Member Variables  ***

    IEventAggregator _EventAggregator;
    IUnityContainer _Container;
    PriraVik.Client.Infrastructure.Adapters.Logging.ILogger _Logger;
    IUserSecurityPermissions _SecurityRegistry;

    ServiceType _Service;
    /// <summary>
    /// _File is the main storage path and _WorkingFile the second copy; each is rebuilt from its
    /// folder and the current Service.
    /// </summary>
    string _File;
    string _Folder;
    string _WorkingFile;
    string _WorkingFolder;
    SpecialServiceTypes _SelectedSpecialService;

    RelayCommand _SaveCommand;
    RelayCommand _CancelCommand;
    RelayCommand _EditCommand;
    RelayCommand _DeleteCommand;
    RelayCommand _AddCommand;

    ObservableCollection<SpecialServiceOption> _Options;

    #endregion ********  Member Variables  ********




    #region ***  Constructors  ***

    public EditSpecialServicesPopupViewModel(IEditSpecialServicesPopupView view, IEventAggregator eventaggregator, IUnityContainer container, PriraVik.Client.Infrastructure.Adapters.Logging.ILogger logger, IUserSecurityPermissions securityRegistry)
      : base(view, container, "EditSpecailService", "Service Availability Configuration", "SCREEN NAME CONSTANT NO MAGIC STRINGS!", PopupWindowState.Normal)
    {
      _EventAggregator = eventaggregator;
      _Container = container;
      _Logger = logger;
      _SecurityRegistry = securityRegistry;



      // This assigns the field, not the Folder property, so no path is built and nothing loads
      // until Service or Folder is set.
      _Folder = Paths.SettingsPath;


      // NONE is also the value AddCommand restores after each successful add.
      SelectedSpecialService = SpecialServiceTypes.NONE;
      Options = new ObservableCollection<SpecialServiceOption>();
    }

    /// <summary>
    /// The caption shows the Service value's description text from EnumGetDescription, not its raw
    /// enum name.
    /// </summary>
    void UpdateCaption()
    {
      Caption = "Allowed Special Service Types for " + PriraVik.Client.Infrastructure.EnumHelpers.EnumGetDescription.GetDescription(Service);
    }

    #endregion ********  Constructors  ********
    #region ***************  Delegated Properties  *********************************
    /// <summary>
    /// Setting this updates the caption, rebuilds WorkingFile if WorkingFolder is set, and then
    /// rebuilds File. The last step discards the current Options and reloads them from disk, so
    /// unsaved edits are dropped.
    /// </summary>
    public ServiceType Service
    {
      get
      {
        return _Service;
      }
      set
      {
        _Service = value;
        // GetCurrentMethod().Name here is "set_Service", and Substring(4) strips "set_" to report
        // "Service" as the changed property. The other setters use the same pattern.
        OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
        UpdateCaption();
        // _WorkingFolder stays null until WorkingFolder is set, and until then no working path is
        // built.
        if (_WorkingFolder != null)
        {
          SetWorkingFile();
        }

        SetFile();
      }
    }

    public string File
    {
      get
      {
        return _File;
      }
      set
      {
        _File = value;
        OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
      }
    }

    /// <summary>
    /// Changing the folder rebuilds File and reloads Options for the current Service.
    /// </summary>
    public string Folder
    {
      get
      {
        return _Folder;
      }
      set
      {
        _Folder = value;
        OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
        SetFile();
      }
    }

    void SetFile()
    {
      // For a Service member named A, File becomes Folder + "SrvSpecialServices_A.XML". Folder is
      // joined by plain concatenation, so it must end with a path separator.
      File = _Folder + "SrvSpecialServices_" + PriraVik.BusinessObjects.EnumNames.MemberName(Service) + ".XML";
      // Load appends to the existing Options, so they are cleared first and only this file's
      // entries are listed.
      Options = new ObservableCollection<SpecialServiceOption>();
      Load();
    }


    public string WorkingFile
    {
      get
      {
        return _WorkingFile;
      }
      set
      {
        _WorkingFile = value;
        OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
      }
    }

    /// <summary>
    /// Setting this builds WorkingFile at once, but Options are never loaded from the working copy.
    /// </summary>
    public string WorkingFolder
    {
      get
      {
        return _WorkingFolder;
      }
      set
      {
        _WorkingFolder = value;
        OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
        SetWorkingFile();
      }
    }

    /// <summary>
    /// Uses the current Service; it runs again when Service changes after WorkingFolder is set.
    /// </summary>
    void SetWorkingFile()
    {
      WorkingFile = _WorkingFolder + "SrvSpecialServices_" + PriraVik.BusinessObjects.EnumNames.MemberName(Service) + ".XML";
    }

    /// <summary>
    /// Packs Options and Service into a SpecialServiceOptions object and deletes both files before
    /// writing. If the list is empty, neither path holds a file afterwards, and a later Load then
    /// gives an empty list.
    /// </summary>
    void Save()
    {
      XmlSerializer serializer = new XmlSerializer(typeof(SpecialServiceOptions));
      SpecialServiceOptions options = new SpecialServiceOptions();
      options.Options = Options.ToList();
      options.ServiceType = Service;

      if (System.IO.File.Exists(File))
      {
        System.IO.File.Delete(File);
      }
      if (System.IO.File.Exists(WorkingFile))
      {
        System.IO.File.Delete(WorkingFile);
      }

      // ToList never returns null, so the count alone decides whether anything is written.
      if (options.Options != null && options.Options.Count > 0)
      {
        // The object is serialized once to a string so both files get identical text.
        StringBuilder sb = new StringBuilder();
        using(System.IO.StringWriter writer = new System.IO.StringWriter(sb))
        {
            serializer.Serialize(writer, options);
        }
        System.IO.File.WriteAllText(File, sb.ToString());
        System.IO.File.WriteAllText(WorkingFile, sb.ToString());
      }
    }

    /// <summary>
    /// Each read builds a new list of every SpecialServiceTypes value, sorted by enum name rather
    /// than by numeric value.
    /// </summary>
    public List<SpecialServiceTypes> SpecialServiceList
    {
      get
      {
        List<SpecialServiceTypes> list = new List<SpecialServiceTypes>();
        foreach (object o in Enum.GetValues(typeof(SpecialServiceTypes)))
        {
          list.Add((SpecialServiceTypes)o);
        }

        list = list.OrderBy(k => k.ToString()).ToList();

        return list;
      }
    }
    public SpecialServiceTypes SelectedSpecialService
    {
      get
      {
        return _SelectedSpecialService;
      }
      set
      {
        _SelectedSpecialService = value;
        OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
      }
    }



    #endregion ************  Delegated Properties  ********************************


    #region ************  ICommand Properties  ***************************

    public ICommand SaveCommand
    {
      get
      {
        // The command is created on first read and reused after that. Its can-execute predicate
        // always returns true, as it does for every command here.
        if (_SaveCommand == null)
          _SaveCommand = new RelayCommand(
              param =>
              {
                // Save runs first so that a failure during Save leaves the popup open.
                Save();
                // Save runs before the popup is closed; if Save throws, the popup stays as it
                // was.
                WindowState = PopupWindowState.Closed;
              },
              param => { return true; }
          );


        return _SaveCommand;
      }
    }
    /// <summary>
    /// Only closes the popup; Options edits stay in memory and the files are not touched.
    /// </summary>
    public ICommand CancelCommand
    {
      get
      {
        if (_CancelCommand == null)
          _CancelCommand = new RelayCommand(
              param =>
              {
                WindowState = PopupWindowState.Closed;
              },
              param => { return true; }
          );


        return _CancelCommand;
      }
    }
    public ICommand EditCommand
    {
      get
      {
        if (_EditCommand == null)
          _EditCommand = new RelayCommand(
              param =>
              {
                // A null parameter, or one that is not a SpecialServiceOption, is ignored.
                if (param != null && param is SpecialServiceOption)
                {
                  SpecialServiceOption option = (SpecialServiceOption)param;

                  // The constraints view model is resolved from the container and given the
                  // clicked option; publishing it through OpenPopupWindow opens that popup.
                  EditSpecialServiceConstraintsPopupViewModel model = _Container.Resolve<EditSpecialServiceConstraintsPopupViewModel>();
                  model.Option = option;

                  _EventAggregator.GetEvent<OpenPopupWindow>().Publish(model);

                }//end if
              },
              param => { return true; }
          );


        return _EditCommand;
      }
    }

    public ICommand DeleteCommand
    {
      get
      {
        if (_DeleteCommand == null)
          _DeleteCommand = new RelayCommand(
              param =>
              {
                if (param != null && param is SpecialServiceOption)
                {
                  SpecialServiceOption option = (SpecialServiceOption)param;
                  // Remove deletes the first matching entry, and does nothing if no entry matches.
                  Options.Remove(option);

                }//end if
              },
              param => { return true; }
          );


        return _DeleteCommand;
      }
    }

    public ICommand AddCommand
    {
      get
      {
        if (_AddCommand == null)
          _AddCommand = new RelayCommand(
              param =>
              {
                // Options is replaced only when it is null; normally the constructor or SetFile
                // has already created it.
                if (Options == null)
                {
                  Options = new ObservableCollection<SpecialServiceOption>();
                }

                // Duplicates are checked by the Option enum value: if that value is already
                // listed, an error message is published and nothing is added.
                if (Options.Count(k => k.Option == SelectedSpecialService) > 0)
                {
                  Message message = new PriraVik.Client.Infrastructure.Message() { Title = "Error", MessageContents = "Special Service is already in the list of supported special services `" + SelectedSpecialService.ToString() + "`" };

                  _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                  return;
                }

                SpecialServiceOption option = new SpecialServiceOption();
                option.Option = SelectedSpecialService;

                Options.Add(option);
                // Resets the selection to NONE after each successful add.
                SelectedSpecialService = SpecialServiceTypes.NONE;

              },
              param => { return true; }
          );


        return _AddCommand;
      }
    }


    #endregion ************  ICommand Properties  ***************************
    #region ***********************  Public Properties  ******************

    /// <summary>
    /// Replacing the collection raises a change notification for Options, while adds and removes
    /// are reported by the collection itself.
    /// </summary>
    public ObservableCollection<SpecialServiceOption> Options
    {
      get
      {
        return _Options;
      }
      set
      {
        _Options = value;
        OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
      }
    }

    #endregion ********************  Public Properties  *********************

    #region ***********************  Public Methods  ***********************
    /// <summary>
    /// Reads File if it exists and appends its entries to the current Options; a missing file
    /// leaves Options unchanged. SetFile clears Options before calling this, so entries are not
    /// duplicated. If deserialization throws, the exception passes up through the Service or Folder
    /// setter that triggered the load.
    /// </summary>
    void Load()
    {
      XmlSerializer serializer = new XmlSerializer(typeof(SpecialServiceOptions));
      SpecialServiceOptions options = new SpecialServiceOptions();
      if (System.IO.File.Exists(File))
      {
        using (var reader = new System.IO.StreamReader(File))
        {
          options = (SpecialServiceOptions)serializer.Deserialize(reader);
        }
        if (Options == null)
        {
          Options = new ObservableCollection<SpecialServiceOption>();
        }
        if (options.Options != null)
        {
          foreach (SpecialServiceOption option in options.Options)
          {
            Options.Add(option);
          }
        }
      }
    }
    #endregion ********************  Public Methods  *********************

  }
}
