/*
 * View model for a popup that edits one Excel OLE DB import source and saves it through
 * IProviderSourceProvider. An existing source comes in through SetProvider: its XML is
 * deserialized into an ExcelConnection, and the Connection setter copies that into the bound
 * fields. When FileName is set, SetFile guesses the Excel version from the extension, reads the
 * sheet names and selects the first sheet. AddCommand validates a fresh Connection snapshot and
 * serializes it to XML. It then inserts or updates the record on a BackgroundWorker, and
 * afterwards clears the form and hides the popup. All messages and status dialogs go out as events
 * on the Prism event aggregator.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Desktop.Import.ExcelOLEDB.Views;
using PriraVik.Desktop.Import.ExcelOLEDB.Models;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.ComponentModel;
using PriraVik.BusinessObjects;

namespace PriraVik.Desktop.Import.ExcelOLEDB.ViewModels
{
   public class ExcelOLEDBSetupPopupViewModel : PopupDataSourceViewModelBase, IExcelOLEDBSetupPopupViewModel
   {
      #region Private Fields
      private IEventAggregator _EventAggregator;
      private IUnityContainer _Container;
      private ILogger _Logger;
      private IUserSecurityPermissions _SecurityRegistry;
      
      
      
      /// <summary>
      /// Choices for the version picker, filled once in the constructor with xls_2007Plus first and
      /// xls9x_2003 second.
      /// </summary>
      private List<ExcelVersion> _Versions;
      public List<ExcelVersion> Versions { get { return _Versions; } set { _Versions = value; } }
      
      /// <summary>
      /// Null means the popup is creating a new source; a value means AddCommand updates that
      /// record instead of inserting.
      /// </summary>
      private int?        _DatabaseID;
      private RelayCommand _TestCommand;
      
      
      
      
      private string _SourceName;
      private ExcelVersion _Version;
      private string _FileName;
      /// <summary>
      /// Sheet names read from the current file, replaced as a whole list each time SetFile runs.
      /// </summary>
      private List<string> _Sheets; 
      private string _SheetName;
      private bool _ColumnHeaders;
      
      private RelayCommand _AddCommand;
      private RelayCommand _ClearCommand;
      /// <summary>
      /// Shows "Add" until SetProvider loads a source that already has a DatabaseID.
      /// </summary>
      private string _ButtonText = "Add";
      
      #endregion Private Fields

      #region Constructor
      public ExcelOLEDBSetupPopupViewModel( IExcelOLEDBSetupPopupView view, 
                                            IEventAggregator eventaggregator, 
                                            IUnityContainer container,
                                            ILogger logger,
                                            IUserSecurityPermissions securityRegistry)
         : base(view,container, "Excel OLE DB Connection", "Import Provider Excel OLEDB", "ExcelOLEDBConnection", PopupWindowState.Hide)
      {
         _EventAggregator = eventaggregator;
         _Container = container;
         _Logger = logger;
         _SecurityRegistry = securityRegistry;
         
        
         
         this._Versions = new List<ExcelVersion> {
            ExcelVersion.xls_2007Plus,
            ExcelVersion.xls9x_2003
         };
         
         
         // The view model listens to its own change notifications so it can react when the base
         // class's WindowState changes.
         PropertyChanged += ExcelOLEDBSetupPopupViewModel_PropertyChanged;
      }
      
      /// <summary>
      /// Runs only when WindowState changes to Show. FocusStart is set to false at once and back to
      /// true after a 200 ms sleep on a worker thread.
      /// </summary>
      void ExcelOLEDBSetupPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
      {
         if (e.PropertyName == "WindowState")
         {
            if (WindowState == PopupWindowState.Show)
            {
               FocusStart = false;
               BackgroundWorker bg = new BackgroundWorker();
               bg.WorkerReportsProgress = true;
               bg.WorkerSupportsCancellation = false;
               bg.DoWork += delegate(object s, DoWorkEventArgs args)
               {
                  System.Threading.Thread.Sleep(200);
               };
               // RunWorkerCompleted is raised on the thread's synchronization context, so
               // FocusStart goes back to true on the UI thread when the worker was started from
               // there.
               bg.RunWorkerCompleted += delegate(object s, RunWorkerCompletedEventArgs args)
               {
                  FocusStart = true;
               };

               bg.RunWorkerAsync();
                  
            }
         }
      }
     
      #endregion Constructor
      
      
      /// <summary>
      /// Runs on every FileName assignment, so choosing a file always resets ColumnHeaders to true
      /// and replaces the sheet list and the selected sheet. Blank or whitespace-only names are
      /// ignored.
      /// </summary>
      private void SetFile()
      {
         if (_FileName != null && _FileName.Trim() != "")
         {
            // Set the defaults
            Version      = ExcelVersion.xls_2007Plus;
            ColumnHeaders  = true;
            SheetName    = "";
            // Lets figure out the type of database based
            // on the file extension.
            if (FileName.ToUpper().EndsWith("XLSX"))
            {
               Version = ExcelVersion.xls_2007Plus;
            }
            else
            {
               Version = ExcelVersion.xls9x_2003;
            }
            // Now lets grab the sheet names from the file
            // and add it to the sheet collection
            string[] sheetnames = ExcelHelper.GetWorkSheetNames(_FileName, _Version);
            List<string> sheets = new List<string>();
            
            sheets.AddRange(sheetnames);
            Sheets = sheets;
            
            // The first sheet found is selected by default; with no sheets, SheetName stays at the
            // empty string set above.
            if (sheets.Count > 0) SheetName = sheets[0].ToString();
         }
      }
      
      #region Properties
     
      public ICommand TestCommand
      {
         get
         {
            if (_TestCommand == null)
            {
               _TestCommand = new RelayCommand((param) =>
               {
                  // Reads the workbook with the current file and version fields, whatever has been
                  // typed or loaded, without validating them first.
                  string[] sheetnames = ExcelHelper.GetWorkSheetNames(_FileName, _Version);
                  string message      = "";
                  // Both branches produce the same text shape, for example "3 sheets found" or "0
                  // sheets found".
                  if (sheetnames.Length > 0)
                     message = sheetnames.Length.ToString() + " sheets found";
                  else
                     message = "0 sheets found";
                  Message displaymessage = new Message();
                  displaymessage.Title = "Test Results";
                  displaymessage.MessageContents = message;
                  _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(displaymessage);
               }, (param) => true);
            }
            return _TestCommand;
         }
      }
      
      public string ButtonText
      {
         set
         {
            _ButtonText = value;
            OnPropertyChanged("ButtonText");
         }
         get
         {
            return _ButtonText;
         }
      }
      
      /// <summary>
      /// A null source leaves the form unchanged. If deserialization throws, the exception
      /// propagates after the reader is disposed, while ButtonText, _DatabaseID, UserID and GroupID
      /// keep the values already set.
      /// </summary>
      public override void SetProvider(ProviderSource s)
      {
         // The providersource represents a set of connection settings
         // in XML format. We need to parse this to get back to the 
         // connection object.
         if (s != null)
         {
            if (s.DatabaseID != null) 
               ButtonText = "Update";
            
            _DatabaseID     = s.DatabaseID;            
            UserID    = s.UserID;
            GroupID   = s.GroupID;

         
            // ProviderSource keeps its XML as a char array, so it is turned back into a string
            // before reading.
            StringReader st = new StringReader(new string(s.XML));
            try
            {
               XmlSerializer deserializer    = new XmlSerializer(typeof(ExcelConnection));
               // DTDs are prohibited and no resolver is set, so the stored text cannot pull in
               // external entities while it is read.
               XmlReader reader              = XmlReader.Create(st, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null });
               ExcelConnection connectionxml = (ExcelConnection)deserializer.Deserialize(reader);
               // The Connection setter fills the bound fields without going through FileName, so
               // SetFile does not run and Sheets is not reloaded for a stored source.
               Connection           = connectionxml;
               // SourceName is set only after the XML has been read without error.
               SourceName           = s.Name;                     
            }
            finally
            {
               st.Dispose();
            }
         }
      }
      
      public string SourceName
      {
         get
         {
            return _SourceName;
         }
         set
         {
            _SourceName = value;
            OnPropertyChanged("SourceName");
         }
      }
      /// <summary>
      /// Gets the current connection.
      /// </summary>
      /// <returns>Returns the current ExcelConnection model</returns>
      private ExcelConnection Connection
      {
         get
         {
            try
            {    
               // Each read builds a new object from the four backing fields, so the snapshot
               // reflects the form at the moment of the call.
               return new ExcelConnection 
                {
                  ColumnHeaders = _ColumnHeaders,
                  FileName      = _FileName,
                  Version       = _Version,
                  WorkSheetName = _SheetName
               };
            }
            catch (Exception ex)
            {               
               // Any exception while building the snapshot is shown as a "Connection Error"
               // message, and the getter returns null.
               Message displaymessage = new Message();
               displaymessage.Title = "Connection Error";
               displaymessage.MessageContents = ex.Message;
               _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(displaymessage);
               return null;
            }
         }
         
         set
         {
            // Pull values from the object and apply them to the Viewmodel
            // for Binding
            if (value != null)
            {
               // Writing the backing fields directly skips the property setters, and with them the
               // SetFile side effects; each field's notification is raised afterwards so the
               // bindings refresh. A null value is ignored.
               _ColumnHeaders          = value.ColumnHeaders;
               _FileName               = value.FileName;               
               _Version                = value.Version;
               _SheetName              = value.WorkSheetName;               
               OnPropertyChanged("ColumnHeaders");
               OnPropertyChanged("FileName");
               OnPropertyChanged("Version");
               OnPropertyChanged("SheetName");
               
            }
         }
      }
      
      /// <summary>
      /// Excel database type. 
      /// </summary>
      /// <returns>Returns a value from the enumeration ExcelVersion</returns>
      public ExcelVersion Version
      {
         get
         {
            return _Version;
         }
         set
         {
            // Only the field is stored; the "Version" notification is raised by the Connection
            // setter.
            _Version = value;
         }
      }
      /// <summary>
      /// Gets or sets the file fully qualified file.
      /// </summary>
      /// <returns>Returns a string.</returns>
      public string FileName
      {
         get
         {
            return _FileName;
         }
         set
         {
            _FileName = value;
            OnPropertyChanged("FileName");
            // SetFile is called after the notification, so its changes to version, headers and
            // sheets follow the new name.
            SetFile();
         }
      }
      
      /// <summary>
      /// Sheets
      /// </summary>
      /// <returns>Returns a list of sheet names.</returns>
      public List<string> Sheets
      {
         get
         {
            return _Sheets;
         }
         set
         {
            _Sheets = value;
            OnPropertyChanged("Sheets");
         }         
      }
      
      /// <summary>
      /// Sheet Name
      /// </summary>
      /// <returns>Returns a string.</returns>
      public string SheetName
      {
         get
         {
            return _SheetName;
         }
         set
         {
            _SheetName = value;
            OnPropertyChanged("SheetName");
         }         
      }
      
      /// <summary>
      /// Column Headers
      /// </summary>
      /// <returns>Returns a true of false value</returns>
      public bool  ColumnHeaders
      {
         get
         {
            return _ColumnHeaders;
         }
         set
         {
            _ColumnHeaders = value;
            OnPropertyChanged("ColumnHeaders");
         }
      }

      #region Commands

      public ICommand AddCommand
      {
         get
         {
            if (_AddCommand == null)
            {
               _AddCommand = new RelayCommand((param) =>
               {
                  // Validate returns an empty string when the connection is acceptable; any other
                  // text is shown as an error and nothing is saved.
                  string message = Connection.Validate();
                  if (message.Length > 0)
                  {
                     Message displaymessage = new Message();
                     displaymessage.Title = "Error";
                     displaymessage.MessageContents = message;
                     _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(displaymessage);
                  }
                  else
                  {
                     try
                     {
                        // Serialize the connections into text to store in the
                        // database and recreate them when requested.
                        StringBuilder sb        = new StringBuilder();                        
                        StringWriter sw         = new StringWriter(sb);
                        try
                        {
                           XmlSerializer serializer = new XmlSerializer(typeof(ExcelConnection));
                           // Connection is read a second time here, giving a new snapshot of the
                           // same field values that were validated just above.
                           serializer.Serialize(sw, Connection);
                        }
                        finally
                        {
                           // Disposing the writer leaves the text in sb, which is read below for
                           // source.XML.
                           sw.Dispose();
                        }
                        
                        BackgroundWorker bg = new BackgroundWorker();
                        bg.WorkerReportsProgress = true;
                        bg.WorkerSupportsCancellation = true;
                        // The same GUID opens the status dialog here and closes it in the
                        // completion handler, tying the two events to one save job.
                        string processID = Guid.NewGuid().ToString();
                        OpenStatusEvent data = new OpenStatusEvent();
                        data.AllowCancel = false;
                        data.JobGUID = processID;
                        data.Message = "Saving Connection";
                        data.Title = "Saving: " + SourceName;
                        _EventAggregator.GetEvent<StatusDialogOpen>().Publish(data);
                        
                        var database    = _Container.Resolve<IProviderSourceProvider>();
                        ProviderSource source = new ProviderSource();
                        // CreateDate is set to the current time for updates as well as inserts.
                        source.CreateDate = DateTime.Now;
                        source.DatabaseID = _DatabaseID;
                        source.GroupID    = this.GroupID;
                        source.Name       = SourceName;
                        // ProviderType stores the full type name of ExcelOleDbConnection with the
                        // settings.
                        source.ProviderType = typeof(ExcelOleDbConnection).FullName;
                        source.UserID     = this.UserID;
                        source.XML        = sb.ToString().ToCharArray();
                     
                        // Runs on a worker thread. An exception from Update or Insert does not
                        // reach the catch below; it arrives as args.Error in the completion
                        // handler.
                        bg.DoWork += delegate(object s, DoWorkEventArgs  args)
                        {
                           
                           if (_DatabaseID != null)
                           {
                              database.Update(source);
                           }
                           else
                           {
                              database.Insert(source);   
                           }
                           
                        };
                        // This runs on the UI thread once the save finishes. It closes the status
                        // dialog; a failed save shows its error and keeps the form, a good one
                        // blanks the form and hides the popup.
                        bg.RunWorkerCompleted += delegate(object s, RunWorkerCompletedEventArgs args)
                        {
                           // The status dialog is closed before the error check, so it closes
                           // whether or not the save succeeded.
                           _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID} );
                           if (args.Error != null)
                           {
                              Message errormessage = new Message();
                              errormessage.Title           = "Database Error";
                              errormessage.MessageContents = "Error" + args.Error.Message;
                              _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(errormessage);
                              return;
                           }
                           // Clearing resets only the four connection fields; _DatabaseID, UserID,
                           // GroupID, SourceName and ButtonText keep their values.
                           this.ClearCommand.Execute(null);
                           WindowState = PopupWindowState.Hide;
                        };

                        bg.RunWorkerAsync();
                     }
                     catch(Exception ex)
                     {
                        Message displaymessage = new Message();
                        displaymessage.Title           = "Database Error";
                        displaymessage.MessageContents = "Error" + ex.Message.ToString();
                        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(displaymessage);
                     }
                  }
                  
               }, (param) => true);
            }
            return _AddCommand;
         }
      }
      /// <summary>
      /// Resets the current connection settings to a blank state.
      /// </summary>
      public ICommand ClearCommand
      {
         get
         {
            if (_ClearCommand == null)
            {
               _ClearCommand = new RelayCommand(
                  (param) =>
                  {
                     FocusStart = false;
                     // Assigning a default ExcelConnection goes through the Connection setter,
                     // which raises notifications for the four bound fields without calling
                     // SetFile.
                     Connection = new ExcelConnection();
                     FocusStart = true;
                  }
               , (param) => true);
            }
            return _ClearCommand;
         }
      }
      

      
      #endregion Commands

      #endregion
   }
}
