/*
 * Runs a WPF label designer. It holds the label's items as view models, along with the page size,
 * grid lines, selected printer and profile name, and exposes commands for the view to bind to.
 * Those commands and the event-aggregator events subscribed in the constructor lead into the same
 * private methods, which change LabelItems and raise property-changed notifications.
 * GetCurrentModel builds a PaperLabel from the on-screen state for saving, print preview and code
 * generation, and LoadModel rebuilds that state from a file. Popups are opened by resolving their
 * view model from the container and publishing OpenPopupWindow, and their results come back as
 * events such as SaveProfileEvent and DesignerSettingsSavedEvent.
 */
using Microsoft.Practices.Prism.Events;
using Unity;

using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Label.PaperLabel;
using MessageBoxResult = System.Windows.MessageBoxResult;
using Paths = PriraVik.Label.PaperLabel.Paths;
using PriraVik.Label.PaperLabelDesigner.Views;
using PriraVik.Label.PaperLabelDesigner.Models;
using PriraVik.Label.PaperLabelDesigner.Printing;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using PriraVik.Label.PaperLabelDesigner.Events;
using System.ComponentModel;
using System.Windows.Xps.Packaging;
using System.IO;
using System.Drawing.Printing;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using Microsoft.CSharp;

namespace PriraVik.Label.PaperLabelDesigner.ViewModels
{
    /// <summary>
    /// Built by the container from the view, event aggregator, container and logger. The base class
    /// receives the view, the container and the title "Label Designer".
    /// </summary>
    public class DesignerViewModel : ViewModelBase, IDesignerViewModel
    {
        /// <summary>
        /// Shared hub through which this class opens popups, shows messages, starts and stops the
        /// wait indicator, and receives the events it subscribes to in the constructor.
        /// </summary>
        IEventAggregator _eventAggregator;
        private string _PrinterNameSelected;

        public string PrinterNameSelected
        {
            get { return _PrinterNameSelected; }
            // Only names found in PrinterNames are accepted. A null or uninstalled name is ignored
            // and the previous selection stays, so a loaded profile whose printer is missing keeps
            // whatever printer was selected before.
            set
            {
                if (PrinterNames.Contains(value))
                {
                    _PrinterNameSelected = value;
                    OnPropertyChanged("PrinterNameSelected");
                }
            }
        }

        /// <summary>
        /// Font copied into each new text, barcode or check item and cloned into each new stacked
        /// item. SetSettings replaces it with a clone of the settings' default font, and EditItem
        /// hands it to the edit popup.
        /// </summary>
        private Fontz _defaultFont;
        /// <summary>
        /// Settings last loaded or created here. NewLabelCommand reapplies them as they are held in
        /// memory, without reading them from disk again.
        /// </summary>
        private DesignerSettings _settings;
        private ILogger _Logger;
        private string _Name;
        public string Name
        {
            get { return _Name; }
            set
            {
                _Name = value;
                OnPropertyChanged("Name");
            }
        }
        public string FileName
        {
            get 
            {
                // Checks only for null or empty, so a name of spaces trims down to
                // "PTLProfile_.lbl". For example, " Box " gives "PTLProfile_Box.lbl".
                if (Name == null || Name == "")
                    return "";
                return "PTLProfile_" + Name.Trim()+ ".lbl" ; 
            }
        }
        /// <summary>
        /// Fills data with sample values so the print preview has something to draw in each bound
        /// field, chosen by the item's type. A text item gets its field id as text, a barcode gets
        /// the test string for its barcode type, and a rich text item gets each of its field ids in
        /// parentheses, for example field 7 gives "(7)". Any type not listed adds nothing.
        /// </summary>
        private void PopulateIntegrationItem(object o, ref IntegrationData data)
        {
            if (o is TextItem)
            {
                int integration_field = (((TextItem)o).IntegrationFieldId); 
                data.IntegrationFields.Add(new IntegrationField(integration_field, integration_field.ToString()) );
            }
            else if (o is Barcode)
            {
                Barcode tItem = ((Barcode)o);
                data.IntegrationFields.Add(new IntegrationField(tItem.IntegrationFieldID, PriraVik.Label.PaperLabel.BarcodeTestData.GetTestString(tItem.barcodeType )));
            }
            else if (o is RichTextItem)
            {
                List<int> fields = ((RichTextItem)o).IntegrationFieldIDs();

                foreach (int field in fields)
			    {
			           data.IntegrationFields.Add(new IntegrationField(field, "(" + field.ToString() + ")" ));
			    }
            }
            else if (o is Stacked)
            {
                // Each child of a stack is a StackedItem, which recurses again into the item it
                // wraps, so stacks nested inside stacks are walked to any depth.
                foreach(StackedItem item in ((Stacked)o).Items)
                {
                    PopulateIntegrationItem(item, ref data);
                }
            }
            else if (o is StackedItem)
            {
                StackedItem tItem = ((StackedItem)o);
                PopulateIntegrationItem(tItem.Item, ref data);
            }
            else if (o is Table)
            {
                Table tItem = ((Table)o);
                TableData tData = new TableData();
                tData.IntegrationID = ((Table)o).TableIntegrationID;

                // Caps the sample rows for the preview. A page size of up to 10 is used as it is,
                // and anything above 10 becomes 15, so 8 gives 8 rows while 12 and 40 both give
                // 15. Zero or a negative value gives no rows but still adds an empty TableData for
                // the table.
                int lCount = tItem.MaxItemsPerPage;
                if (lCount > 10)
                {
                    lCount = 15;
                }

                for ( int i = 0 ;i < lCount; i++)
                {
                    TableRowData rData = new TableRowData();
	                int c = 0;
                	
                    // Cells follow the column order. Barcode columns get a valid test string for
                    // their type so the barcode can render, and other columns get a position
                    // label, so the third column of the first row reads "Col 2 row0".
                    foreach (ColumnItem item in tItem.Columns)
	                {
                        if (item.Template is Barcode)
                        {
                            string x = PriraVik.Label.PaperLabel.BarcodeTestData.GetTestString(((Barcode)(item.Template)).barcodeType);
                            rData.Add(x);
                        }
                        else
                        {
                            string x = "Col " + c + " row" + i;
                            rData.Add(x);
                        }
                        c++;
                    }
                    tData.Data.Add(rData);
                }
                data.TableData.Add(tData);
            }
        }
        /// <summary>
        /// Builds the current model and its sample data, paginates it into a new XPS file in the
        /// label folder and publishes that file name for display. The ApplicationWaitStarted and
        /// ApplicationWaitCompleted events bracket the work.
        /// </summary>
        private void Print()
        {
            _eventAggregator.GetEvent<ApplicationWaitStarted>().Publish("start");
            
                PriraVik.Label.PaperLabel.PaperLabel curModel = GetCurrentModel();
                IntegrationData data = new IntegrationData();

                foreach (object item in curModel.LabelItems )
                {
                    PopulateIntegrationItem(item, ref data);
                }
                
                // curModel.PageSize is the designer's own PageSize object (GetCurrentModel assigns
                // it directly), so the margin display is switched on for the designer as well
                // until it is reset after writing.
                curModel.PageSize.Margin.DisplayMargin = true;

                LabelPaginator d = new LabelPaginator(curModel, data);

                // Removes earlier preview files with the same prefix and extension so they don't
                // pile up. A delete that fails, for example because a viewer still has the file
                // open, is ignored and the preview goes ahead.
                foreach (string fn in System.IO.Directory.GetFiles(Paths.LabelPath))
                {
                    if ((fn.Contains("PriraVikTestLabel_")) && (fn.EndsWith(".xps")))
                    {
                        try
                        {
                            File.Delete(fn);
                        }
                        catch (Exception)
                        {}
                    }
                }

                // A timestamp in the name keeps each preview distinct from files left behind by
                // failed deletes.
                var fileName = Paths.LabelPath + @"\PriraVikTestLabel_" + System.DateTime.Now.ToString("MMddyyy_HHmmssfffff" )  + ".xps";

                using (XpsDocument doc = new XpsDocument(fileName, System.IO.FileAccess.Write))
                {
                    // If the writer throws, the exception is swallowed. The file name is still
                    // published, and the margin flag is still reset.
                    try
                    {
                        System.Windows.Xps.XpsDocumentWriter w = XpsDocument.CreateXpsDocumentWriter(doc);
                        w.Write(d);
                    }
                    catch (Exception)
                    {
                    }
                }

                curModel.PageSize.Margin.DisplayMargin = false;
                _eventAggregator.GetEvent<DisplayXPSDocument>().Publish(fileName);

            _eventAggregator.GetEvent<ApplicationWaitCompleted>().Publish("stop");
        }

        /// <summary>
        /// Rebuilt from the installed printers on every get and sorted by name. The printer setter
        /// calls this too, so each assignment queries the system again.
        /// </summary>
        public List<string> PrinterNames
        {
            get 
            {
                List<string> printerList = new List<string>();
                foreach (string printer in PrinterSettings.InstalledPrinters)
                {
                    printerList.Add(printer);
                }
                printerList.Sort();
                return printerList; 
            }
        }
        /// <summary>
        /// List order is what the front and back commands change: SendToFront moves an item to the
        /// end and SendToBack moves it to index 0.
        /// </summary>
        private ObservableCollection<LabelItemViewModel> _LabelItems;
        public ObservableCollection<LabelItemViewModel> LabelItems
        {
            get 
            {
                return _LabelItems;
            }
            set
            {
                _LabelItems = value;
                OnPropertyChanged("LabelItems");
            }
        }
        private RelayCommand _ClearLabelCommand;
        public System.Windows.Input.ICommand ClearLabelCommand
        {
            get
            {
                // Like every command here, it is created on first access and cached, and it can
                // always execute.
                if (_ClearLabelCommand == null)
                    _ClearLabelCommand = new RelayCommand(param => this.ClearLabel(), param => true);
                return _ClearLabelCommand;
            }
        }
        private RelayCommand _RegisterTLBCommand;
        public System.Windows.Input.ICommand RegisterTLBCommand
        {
            get
            {
                if (_RegisterTLBCommand == null)
                    _RegisterTLBCommand = new RelayCommand(
                        param => 
                            {
                                // Starts the installer that sits next to this assembly through the
                                // shell. The message is logged only after the process has started,
                                // so a failure to start skips the log line.
                                System.Diagnostics.Process.Start(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetAssembly(this.GetType()).Location) + @"\PriraVik Pick Ticket COM.msi");
                                LogInformation("Run MSI to Register TLB Library");
                            },
                        param => true);
                return _RegisterTLBCommand;
            }
        }
        private RelayCommand _NewLabelCommand;
        public System.Windows.Input.ICommand NewLabelCommand
        {
            get
            {
                if (_NewLabelCommand == null)
                    _NewLabelCommand = new RelayCommand(param => 
                        {
                            // Resets to a blank, unnamed label and reapplies the page setup, grid,
                            // default font and printer from the settings held in memory.
                            this.ClearLabel(); 
                            this.Name = "";
                            this.SetSettings(_settings);
                        }, 
                        param => true);
                return _NewLabelCommand;
            }
        }
        private RelayCommand _SaveLabelCommand;
        public System.Windows.Input.ICommand SaveLabelCommand
        {
            get
            {
                if (_SaveLabelCommand == null)
                    _SaveLabelCommand = new RelayCommand(param => this.Save(), param => true);
                return _SaveLabelCommand;
            }
        }
        private RelayCommand _SettingsCommand;
        public System.Windows.Input.ICommand SettingsCommand
        {
            get
            {
                if (_SettingsCommand == null)
                {
                    _SettingsCommand = new RelayCommand(param =>
                    {
                        // Selection is cleared first, then the settings are reloaded from disk
                        // into a new object that becomes _settings and is passed to the popup. A
                        // save in the popup returns through DesignerSettingsSavedEvent to
                        // SaveDesignerSettings.
                        UnselectCommand.Execute(null);
                        _settings = new DesignerSettings();
                        _settings.Load();
                        SettingsPopupViewModel viewModel = this.Container.Resolve<SettingsPopupViewModel>();
                        viewModel.Settings = _settings;
                        this._eventAggregator.GetEvent<OpenPopupWindow>().Publish(viewModel);
                    }, param => true);
                }
                return _SettingsCommand;
            }
        }
        private RelayCommand _GenerateCodeCommand;
        public System.Windows.Input.ICommand GenerateCodeCommand
        {
            get
            {
                if (_GenerateCodeCommand == null)
                    _GenerateCodeCommand = new RelayCommand(
                        param => 
                        {
                            // The command parameter names the language; a null parameter does
                            // nothing.
                            if(param != null)
                            this.GenerateCode(param); 
                        }, 
                        param => true);
                return _GenerateCodeCommand;
            }
        }
        private void GenerateCode(object o)
        {
            //generate code for making this label. Caller needs to load a PaperLabel model and call Print()
            PriraVik.Label.PaperLabel.PaperLabel m = GetCurrentModel();

            // GetCurrentModel copies this.Name into the model, so this checks whether the profile
            // has been named, and it shows a warning instead of generating code when it has not.
            if (m.Name == "" || m.Name == null)
            {
                Message msg = new Message(); 
                    msg.Title = "Warning";
                    msg.MessageContents = "Please save the profile before generating the code.";
                this._eventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                return; 
            }

            string code;
            code = "";
            // Matching ignores case: "c#" and "vb" work too. Any other value leaves code empty,
            // and the empty text is still written and opened.
            string lang = o.ToString().ToUpper();
            if (lang == "C#")
            {
                code = BuildCode.CSharp(m);
            }
            else if (lang == "VB")
            {
                code = BuildCode.VB(m);
            }

            // Written to the same file in the log folder each time, overwriting the previous
            // sample. The file's access is adjusted and then it is opened with its default shell
            // program.
            string temp = Paths.LogPath + @"\SampleCode.txt";
            File.WriteAllText(temp, code); 
            
            FileIOSecurity.AdjustReadWriteFile(temp);

            System.Diagnostics.Process.Start(temp);
        }
        private RelayCommand _SaveAsLabelCommand;
        public System.Windows.Input.ICommand SaveLabelAsCommand
        {
            get
            {
                if (_SaveAsLabelCommand == null)
                    _SaveAsLabelCommand = new RelayCommand(param => 
                        { 
                            // The name chosen in the popup comes back through SaveProfileEvent to
                            // SaveProfile.
                            SaveAsPopupViewModel viewModel = this.Container.Resolve<SaveAsPopupViewModel>();
                            this._eventAggregator.GetEvent<OpenPopupWindow>().Publish(viewModel);
                        }, 
                        param => true);
                return _SaveAsLabelCommand;
            }
        }
        private RelayCommand _ImportCommand;
        public System.Windows.Input.ICommand ImportCommand
        {
            get
            {
                if (_ImportCommand == null)
                    _ImportCommand = new RelayCommand(param => 
                        {
                            // Only the name is cleared; the items on the canvas stay, so the next
                            // Save opens Save As instead of overwriting the open profile.
                            Name = "";
                            Import(); 
                        }, 
                        param => true);
                return _ImportCommand;
            }
        }
        private RelayCommand _ExportCommand;
        public System.Windows.Input.ICommand ExportCommand
        {
            get
            {
                if (_ExportCommand == null)
                    _ExportCommand = new RelayCommand(param =>
                    {
                        // The export itself is handled by the popup's view model.
                        ExportProfilePopupViewModel viewModel = this.Container.Resolve<ExportProfilePopupViewModel>();
                        this._eventAggregator.GetEvent<OpenPopupWindow>().Publish(viewModel);
                    }, param => true);
                return _ExportCommand;
            }
        }


        private RelayCommand _PrintCommand;
        public System.Windows.Input.ICommand PrintCommand
        {
            get
            {
                if (_PrintCommand == null)
                    _PrintCommand = new RelayCommand(param => this.Print(), param => true);
                return _PrintCommand;
            }
        }
        private RelayCommand _PackageCommand;
        public System.Windows.Input.ICommand PackageCommand
        {
            get
            {
                if (_PackageCommand == null)
                    _PackageCommand = new RelayCommand(param =>
                    {
                        //gather info
                        string installerFolder = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location.Replace("file://",""))+ @"\";
                        // A new timestamped folder under the user's documents folder, so each run
                        // starts empty.
                        string packageFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + @"\PTDInstaller_" + System.DateTime.Now.ToString("yyyyMMddhhmmss") + @"\";
                        string msiFileName = "PriraVik Pick Ticket COM.msi";
                        string zipFileName = "PTDProfiles.zip";
                        string exeFileName = "PTDInstaller.exe";
                        if (!Directory.Exists(packageFolder))
                        {
                            Directory.CreateDirectory(packageFolder);
                        }
                        // Fixed profile location. If the folder does not exist, Directory.GetFiles
                        // throws and the command stops after the installer copy.
                        string profileFolder = @"C:\ProgramData\PriraVik Client\PriraVik Pick Ticket Designer\"; 
                        //copy msi into folder
                        if (System.IO.File.Exists(installerFolder + msiFileName))
                        {
                            System.IO.File.Copy(installerFolder + msiFileName, packageFolder + msiFileName);
                        }
                        string folderName = packageFolder + @"Profiles\";
                        if (!Directory.Exists(folderName))
                        {
                            Directory.CreateDirectory(folderName);
                        }
                        foreach (string file in Directory.GetFiles(profileFolder))
                        {
                            string tempFile = folderName + Path.GetFileName(file);
                            // The extension check ignores case. File.Copy does not overwrite,
                            // which is fine here because the Profiles folder is newly created.
                            if (file.ToLower().EndsWith(".lbl"))
                            {
                                File.Copy(file, tempFile);
                            }
                        }



                        // The Profiles folder is zipped into PTDProfiles.zip and also stays in the
                        // package folder as plain files.
                        System.IO.Compression.ZipFile.CreateFromDirectory(folderName, packageFolder + zipFileName);
                        
                        //copy installer into folder
                        if (System.IO.File.Exists(installerFolder + exeFileName))
                        {
                            System.IO.File.Copy(installerFolder + exeFileName, packageFolder + exeFileName);
                        }
                        

                        //show install folder in explorer
                        System.Diagnostics.Process.Start(packageFolder);

                    }, param => true);
                return _PackageCommand;
            }
        }
        private RelayCommand _CloneItemCommand;
        public System.Windows.Input.ICommand CloneItemCommand
        {
            get
            {
                if (_CloneItemCommand == null)
                    _CloneItemCommand = new RelayCommand(param =>
                    {
                        // Acts only when the selection is a LabelItem; null or any other selected
                        // object is ignored. The edit, order, delete and snap commands below use
                        // the same guard.
                        if (this.SelectedItem is LabelItem)
                        {
                            CloneItem((LabelItem)this.SelectedItem);
                        }
                    }, param => true);
                return _CloneItemCommand;
            }
        }
        private RelayCommand _OpenLabelCommand;
        public System.Windows.Input.ICommand OpenLabelCommand
        {
            get
            {
                if (_OpenLabelCommand == null)
                    _OpenLabelCommand = new RelayCommand(param => 
                        {
                            OpenProfilePopupViewModel viewModel = this.Container.Resolve<OpenProfilePopupViewModel>();
                            this._eventAggregator.GetEvent<OpenPopupWindow>().Publish(viewModel);
                        }, 
                        param => true);
                return _OpenLabelCommand;
            }
        }
        private RelayCommand _EditSelectedCommand;
        public System.Windows.Input.ICommand EditSelectedCommand
        {
            get
            {
                if (_EditSelectedCommand == null)
                    _EditSelectedCommand = new RelayCommand(param =>
                    {
                        if (this.SelectedItem is LabelItem)
                        {
                            LabelItem item = (LabelItem)this.SelectedItem;
                            // Passes the wrapped label object, not the LabelItem wrapper, so the
                            // popup edits the item itself.
                            EditItem(item.Item);
                        }
                    }, param => true);
                return _EditSelectedCommand;
            }
        }
        private RelayCommand _SendToBackCommand;
        public System.Windows.Input.ICommand SendToBackCommand
        {
            get
            {
                if (_SendToBackCommand == null)
                    _SendToBackCommand = new RelayCommand(param =>
                    {
                        if (this.SelectedItem is LabelItem)
                        {
                            LabelItem item = (LabelItem)this.SelectedItem;
                            SendToBack(item);
                        }
                    }, param => true);
                return _SendToBackCommand;
            }
        }
        private RelayCommand _DeleteSelectedCommand;
        public System.Windows.Input.ICommand DeleteSelectedCommand
        {
            get
            {
                if (_DeleteSelectedCommand == null)
                    _DeleteSelectedCommand = new RelayCommand(param =>
                    {
                        if (this.SelectedItem is LabelItem)
                        {
                            LabelItem item = (LabelItem)this.SelectedItem;
                            DeleteItem(item);
                        }
                    }, param => true);
                return _DeleteSelectedCommand;
            }
        }
        private RelayCommand _BringToFrontCommand;
        public System.Windows.Input.ICommand BringToFrontCommand
        {
            get
            {
                if (_BringToFrontCommand == null)
                    _BringToFrontCommand = new RelayCommand(param =>
                    {
                        if (this.SelectedItem is LabelItem)
                        {
                            LabelItem item = (LabelItem)this.SelectedItem;
                            SendToFront(item);
                        }
                    }, param => true);
                return _BringToFrontCommand;
            }
        }
        private RelayCommand _SnapToGridCommand;
        public System.Windows.Input.ICommand SnapToGridCommand
        {
            get
            {
                if (_SnapToGridCommand == null)
                    _SnapToGridCommand = new RelayCommand(param =>
                    {
                        if (this.SelectedItem is LabelItem)
                        {
                            LabelItem item = (LabelItem)this.SelectedItem;
                            // Only BaseLabelItem carries a Position; its Position is snapped in
                            // place and nothing else moves.
                            if (item.Item is BaseLabelItem)
                            {
                                SnapItemToGrid(((BaseLabelItem)item.Item).Position);
                            }
                        }
                    }, param => true);
                return _SnapToGridCommand;
            }
        }
        private RelayCommand _UnselectCommand;
        public System.Windows.Input.ICommand UnselectCommand
        {
            get
            {
                if (_UnselectCommand == null)
                    _UnselectCommand = new RelayCommand(param =>
                        {
                            // Makes sure the collection exists, then clears the selected flag on
                            // every item before dropping the selection.
                            if (this.LabelItems == null)
                                this.LabelItems = new ObservableCollection<LabelItemViewModel>();

                            foreach (var item in this.LabelItems)
                            {
                                item.Item.isSelected = false;
                            }

                            this.SelectedItem = null;
                            
                       }, param => true);
                return _UnselectCommand;
            }
        }
        private RelayCommand _AddLabelItemCommand;
        public System.Windows.Input.ICommand AddLabelItemCommand
        {
            get
            {
                if (_AddLabelItemCommand == null)
                    _AddLabelItemCommand = new RelayCommand(param =>
                        {
                            if(param != null )
                            {
                                // The parameter must name a LabelItemTypes member. Enum.TryParse
                                // matches names case-sensitively and also accepts numbers, and a
                                // number that matches no member falls to the default branch. If
                                // parsing fails, nothing happens.
                                string t = param.ToString();
                                PriraVik.Label.PaperLabel.LabelItemTypes type = LabelItemTypes.Table;

                                if (Enum.TryParse<LabelItemTypes>(t, out type))
                                {
                                    // Starts as a line so that the default branch still produces a
                                    // valid item.
                                    object o = new PriraVik.Label.PaperLabel.LineItem();

                                    switch (type)
                                    {
                                        case LabelItemTypes.Barcode:
                                            o = new PriraVik.Label.PaperLabel.Barcode();

                                            // The default font is copied into the barcode's
                                            // existing font object instead of replacing it (see
                                            // CopyFont).
                                            CopyFont(_defaultFont, ((PriraVik.Label.PaperLabel.Barcode)o).font);
                                            break;
                                        case LabelItemTypes.CheckItem:
                                            o = new PriraVik.Label.PaperLabel.CheckItem();
                                            CopyFont(_defaultFont, ((PriraVik.Label.PaperLabel.CheckItem)o).font);
                                            break;
                                        case LabelItemTypes.ImageItem:
                                            o = new PriraVik.Label.PaperLabel.ImageItem();
                                            break;
                                        case LabelItemTypes.Line:
                                            o = new PriraVik.Label.PaperLabel.LineItem();
                                            break;
                                        case LabelItemTypes.Oval:
                                            o = new PriraVik.Label.PaperLabel.OvalItem();
                                            break;
                                        case LabelItemTypes.Rectangle:
                                            o = new PriraVik.Label.PaperLabel.Rectangle();
                                            break;
                                        case LabelItemTypes.RichTextItem:
                                            o = new PriraVik.Label.PaperLabel.RichTextItem();
                                            break;
                                        case LabelItemTypes.Stacked:
                                            o = new PriraVik.Label.PaperLabel.Stacked();
                                            ((PriraVik.Label.PaperLabel.Stacked)o).defaultFont = (Fontz)_defaultFont.Clone();
                                            break;
                                        case LabelItemTypes.Table:
                                            o = new PriraVik.Label.PaperLabel.Table();
                                            break;
                                        case LabelItemTypes.TextItem:
                                            o = new PriraVik.Label.PaperLabel.TextItem();
                                            CopyFont(_defaultFont, ((PriraVik.Label.PaperLabel.TextItem)o).font);
                                            break;
                                        case LabelItemTypes.ShipLabel:
                                            o = new PriraVik.Label.PaperLabel.PriraVikLabel();
                                            break;
                                        default:
                                            break;
                                    }

                                    // Places the new item just inside the top-left margin, in
                                    // device units. With a 0.25 margin at 96 DPI, Left becomes
                                    // 0.25 × 96 + 10 = 34.
                                    if (o is PriraVik.Label.PaperLabel.BaseLabelItem)
                                    {
                                        ((PriraVik.Label.PaperLabel.BaseLabelItem)o).Position.Left = (PageSize.Margin.Left * PageSize.DPI) + 10;
                                        ((PriraVik.Label.PaperLabel.BaseLabelItem)o).Position.Top = (PageSize.Margin.Top * PageSize.DPI) + 10;
                                    }

                                    // Adds the item, opens the edit popup for it, then selects its
                                    // LabelItem wrapper so the new item is highlighted while being
                                    // edited.
                                    object _newLabelItemViewModel = this.AddLabelItem(o);

                                    EditItem(o);

                                    if (_newLabelItemViewModel is LabelItemViewModel)
                                    {
                                        this.SelectItem(((LabelItemViewModel)_newLabelItemViewModel).Item);
                                    }
                                }
                            }
                        }, param => true);
                return _AddLabelItemCommand;
            }
        }
        /// <summary>
        /// Handler for SaveProfileEvent from the Save As popup. Name is set before saving, so later
        /// plain saves reuse it without asking again.
        /// </summary>
        private void SaveProfile(string name)
        {
            var fname = PriraVik.Label.PaperLabel.Paths.FormatLabelFileName(name);
            this.Name = name;
            this.SaveModel(fname);
            LogInformation("Save label: " + fname);
        }
        private void Save()
        { 
            // An unnamed label is handed to the Save As popup, and the actual save happens when
            // its SaveProfileEvent arrives. A named label is written straight to its formatted
            // file name.
            if (this.Name == null || this.Name == "") 
            {
                this.Name = "";
                SaveAsPopupViewModel viewModel = this.Container.Resolve<SaveAsPopupViewModel>();
                this._eventAggregator.GetEvent<OpenPopupWindow>().Publish(viewModel);
            }
            else
            {
                string fname = PriraVik.Label.PaperLabel.Paths.FormatLabelFileName(this.Name);
                this.SaveModel(fname);
                LogInformation("Save label: " + fname);
            }
        }
        /// <summary>
        /// Copies the chosen profile files into the settings folder without opening them in the
        /// designer. Each file is handled on its own: an existing profile is overwritten only if
        /// the user answers Yes, and a copy error is shown for that file while the loop carries on.
        /// </summary>
        private void Import()
        { 
	        Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();

            // Set filter for file extension and default file extension
            dlg.Filter = "Label Designer Profiles|*.LBL|All Files (*.*)|*.*";
            dlg.Title = "Select Profile(s)";
            dlg.InitialDirectory = @"C:\";
            dlg.Multiselect = true;

            // Display OpenFileDialog by calling ShowDialog method 
            Nullable<bool> result = dlg.ShowDialog();

            if (result.HasValue && result.Value == true)
            {
                foreach (var item in dlg.FileNames)
                {
                    try{
                            string fileName = System.IO.Path.GetFileName(item);
                        // The path is built by joining strings, so SettingPath must end with a
                        // separator.
                        if (System.IO.File.Exists(PriraVik.Label.PaperLabel.Paths.SettingPath + fileName))
                        {
                            if (System.Windows.MessageBox.Show("Do you wish to overwrite the profile " + fileName + "?", "Confirm Overwrite", MessageBoxButton.YesNo)  == MessageBoxResult.Yes)
                            {
                                System.IO.File.Copy(item, PriraVik.Label.PaperLabel.Paths.SettingPath + fileName,true);
                            }
                        }
                        else
                        {
                            System.IO.File.Copy(item, PriraVik.Label.PaperLabel.Paths.SettingPath + fileName);
                        }
                        }
                        catch (Exception ex)
                        {
                        MessageBox.Show("Error copying profile. Error: " + ex.Message);
                        }
                    }
                }
        }
        private LabelItemViewModel _ComboSelectedItem;
        /// <summary>
        /// do not use - only for setting the combobox
        /// </summary>
        public LabelItemViewModel ComboSelectedItem
        {
            get
            {
                return (_ComboSelectedItem);
            }
            // The combo box and SelectedItem set each other. Picking a view model sets
            // SelectedItem to its Item, whose setter sets this property back to the same view
            // model. By then value.Item equals SelectedItem, so the second pass stops without
            // recursing again.
            set
            {
                _ComboSelectedItem = value;
                if(value != null)
                if (value.Item != SelectedItem) 
                {
                    SelectedItem = value.Item;
                }
                OnPropertyChanged("ComboSelectedItem");
            }
        }
        private object _selectedItem;
        public object SelectedItem
        {
            get
            {
                return _selectedItem;
            }
            set
            {
                // Moves the isSelected flag from the old selection to the new one, for LabelItem
                // values only.
                if (_selectedItem != null && _selectedItem is LabelItem)
                    ((LabelItem)_selectedItem).isSelected = false;
                _selectedItem = value;
                if (_selectedItem != null && _selectedItem is LabelItem)
                    ((LabelItem)_selectedItem).isSelected = true;

                // Points the combo box at the view model that wraps the new selection. Single
                // throws when there is no match (null, DesignerSettings or an empty list) or more
                // than one, and in each case the combo box is left empty.
                try
                {
                    ComboSelectedItem = null;
                    LabelItemViewModel cvmi = LabelItems.Single(k => k.Item == value);
                    ComboSelectedItem = cvmi;
                }
                catch (Exception )
                {
                    ComboSelectedItem = null;
                }

                
                OnPropertyChanged("SelectedItem");
                // Raised here because EditingMaxWidth is derived from the selection and has no
                // setter of its own.
                OnPropertyChanged("EditingMaxWidth");
            }
        }
        public int? EditingMaxWidth
        {
            get
            {
                // 0 when nothing is selected, and null otherwise.
                if (this.SelectedItem == null)
                    return 0;
                return null;
            }
        }

        private PageSize _pageSize;
        public PageSize PageSize
        {
            get 
            {
                return _pageSize;
            }
            // The value must not be null, because the handler is attached to it unconditionally.
            // The old page size is unhooked first so it no longer drives this view model, and the
            // handler then runs once directly so the grid matches the new page straight away.
            set
            {
                if (_pageSize != null)
                {
                    _pageSize.PropertyChanged -= _pageSize_PropertyChanged;
                }
                _pageSize = value;
                _pageSize.PropertyChanged += _pageSize_PropertyChanged;
                OnPropertyChanged("PageSize");

                _pageSize_PropertyChanged(null, null);
            }
        }
        void _pageSize_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged("PageSize");

            // The constructor sets PageSize before GridLines exists, so this guard skips the grid
            // rebuild on that first call.
            if (GridLines != null)
            {
                double h;
                double w;

                // Grid size in device units, with width and height swapped for any orientation
                // other than Portrait. For example, 8.5 x 11 at 96 DPI gives 816 wide by 1056 high
                // when Portrait, and 1056 by 816 otherwise.
                if (_pageSize.PageOrientation == PageOrientation.Portrait)
                {
                    h = _pageSize.Height * _pageSize.DPI;
                    w = _pageSize.Width * _pageSize.DPI;
                }
                else 
                {
                    h = _pageSize.Width * _pageSize.DPI;
                    w = _pageSize.Height * _pageSize.DPI;
                }
                // Builds a new grid object, keeping the spacing and enabled flag, and assigns it
                // through the GridLines setter so the old one is unhooked and the new one hooked.
                GridLines = new GridLineViewModel() { gridSize = GridLines.gridSize, isEnabled = GridLines.isEnabled, pageHeight = h, pageWidth = w };
            }
        }


        private GridLineViewModel _gridLines;
        public GridLineViewModel GridLines
        {
            get
            {
                return _gridLines;
            }
            set
            {
                // Same pattern as PageSize: a null value would throw when the handler is attached.
                if (_gridLines != null) _gridLines.PropertyChanged -= _gridLines_PropertyChanged;
                _gridLines = value;
                _gridLines.PropertyChanged += _gridLines_PropertyChanged;
                OnPropertyChanged("GridLines");
            }
        }

        void _gridLines_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any change inside the grid is announced as a change of the whole GridLines property,
            // so bindings refresh.
            OnPropertyChanged("GridLines");
        }

        /// <summary>
        /// Order matters here: LabelItems, PageSize and GridLines must exist before SetSettings and
        /// the SelectedItem reset touch them. The first SetSettings applies the defaults of an
        /// unloaded DesignerSettings. Then the saved settings are loaded: if loading fails, the
        /// settings popup opens, otherwise the loaded values are applied.
        /// </summary>
        public DesignerViewModel(IDesignerView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger)
            : base(view, container, "Label Designer")
        {
            _Logger = logger;
            _settings = new DesignerSettings();
            
            _defaultFont = new Fontz();
            this._eventAggregator = eventaggregator;
            this._LabelItems = new ObservableCollection<LabelItemViewModel>();
            
            this.PageSize = new PageSize();
            this.GridLines = new GridLineViewModel();

            this.SetSettings(_settings);

            this._eventAggregator.GetEvent<DeleteProfileEvent>().Subscribe(DeleteProfile);
            this._eventAggregator.GetEvent<DeleteItemEvent>().Subscribe(DeleteItem);
            this._eventAggregator.GetEvent<SendToBackEvent>().Subscribe(SendToBack);
            this._eventAggregator.GetEvent<SendToFrontEvent>().Subscribe(SendToFront);
            this._eventAggregator.GetEvent<EditItemEvent>().Subscribe(EditItem);
            this._eventAggregator.GetEvent<SnapItemEvent>().Subscribe(SnapItemToGrid);
            this._eventAggregator.GetEvent<SelectItemEvent>().Subscribe(SelectItem);
            this._eventAggregator.GetEvent<CloneItemEvent>().Subscribe(CloneItem);
            this._eventAggregator.GetEvent<OpenProfileEvent>().Subscribe(this.LoadModel);
            this._eventAggregator.GetEvent<RestoreComplete>().Subscribe(RestoreCompleted);
            // Published rather than subscribed: this announces to the rest of the application that
            // the designer is now showing.
            this._eventAggregator.GetEvent<QuickLinksClosed>().Publish("Label Designer");

            this._eventAggregator.GetEvent<SaveProfileEvent>().Subscribe(SaveProfile); 
            this._eventAggregator.GetEvent<DesignerSettingsSavedEvent>().Subscribe(SaveDesignerSettings);

            this.SelectedItem = null;

            if (!_settings.Load())
            {
                SettingsCommand.Execute(null);
            }
            else
            {
                this.SetSettings(_settings);
            }
        }

        private void LogInformation(string msg)
        {
            
            // Writes only when the logger reports logging as enabled, at high priority, under this
            // module's name. LogError below does the same at error level.
            if (_Logger.LoggingEnabled())
            {
                _Logger.Log(msg, ModuleNamez.Name, Priority.High, 0, TraceEventType.Information);
            }
        }
        private void LogError(string msg)
        {
            if (_Logger.LoggingEnabled())
            {
                _Logger.Log(msg, ModuleNamez.Name, Priority.High, 0, TraceEventType.Error);
            }
        }
        /// <summary>
        /// Handler for RestoreComplete. It reacts only when the restored module is this one,
        /// clearing the label and reapplying settings reloaded from disk.
        /// </summary>
        private void RestoreCompleted(string s)
        {
            if (s == Models.ModuleNamez.Name)
            {
                this.ClearLabel();
                if (this._settings == null)
                {
                    this._settings = new DesignerSettings();
                }
                _settings.Load();
                SetSettings(_settings);
            }
        }
        /// <summary>
        /// Copies values into the existing GridLines and PageSize objects instead of replacing
        /// them, so their change handlers stay hooked. The default font is cloned, so later edits
        /// to sz don't alter it, and the printer goes through the setter, so an uninstalled one is
        /// ignored.
        /// </summary>
        private void SetSettings(DesignerSettings sz)
        {
            this.GridLines.gridSize = sz.GridLines.Size;
            this.GridLines.isEnabled = sz.GridLines.IsEnabled;

            this.PageSize.PaperSize = sz.PageSize.PaperSize;
            this.PageSize.PageOrientation = sz.PageSize.PageOrientation;
            this._defaultFont = (Fontz)sz.DefaultFont.Clone();
            PageSize.Margin.Bottom = sz.PageSize.Margin.Bottom;
            PageSize.Margin.Left = sz.PageSize.Margin.Left;
            PageSize.Margin.Right = sz.PageSize.Margin.Right;
            PageSize.Margin.Top = sz.PageSize.Margin.Top;

            this.PrinterNameSelected = sz.DefaultPrinterName;
        }
        /// <summary>
        /// Handler for DesignerSettingsSavedEvent; a null payload is ignored. It applies the
        /// settings, clears the selection, then applies them again.
        /// </summary>
        private void SaveDesignerSettings(DesignerSettings ds)
        {
            //setSettings
            if(ds != null)
            {
                this.SetSettings(ds);
                this.UnselectCommand.Execute(null);
                this.SetSettings(ds);
            }
        }
        private void SelectItem(object o)
        {
            SelectedItem = o;
        }
        /// <summary>
        /// Rounds a position to the nearest multiple of the grid spacing, in place; a spacing of 0
        /// leaves it unchanged. roundTo / 2 is integer division, so with spacing 10, 37 becomes 40
        /// and 35 becomes 30, and with spacing 5 a remainder above 2 rounds up. A negative
        /// coordinate has a negative remainder and so always moves toward zero: -7 becomes 0.
        /// </summary>
        private void SnapItemToGrid(object o)
        {
            if(o is PriraVik.Label.PaperLabel.Position)
            {
                PriraVik.Label.PaperLabel.Position p = (PriraVik.Label.PaperLabel.Position)o;

                if (GridLines.gridSize == 0)
                {
                    return; 
                }

                int roundTo = GridLines.gridSize;
                double hremain = p.Left % roundTo;
                double vremain = p.Top % roundTo;
                if (hremain > roundTo / 2)
                {
                    p.Left = p.Left - p.Left % roundTo + roundTo;
                }
                else
                {
                    p.Left = p.Left - p.Left % roundTo;
                }
                if (vremain > roundTo / 2)
                {
                    p.Top = p.Top - p.Top % roundTo + roundTo;
                }
                else
                {
                    p.Top = p.Top - p.Top % roundTo;
                }
            }
        }
        /// <summary>
        /// Copies a font into the item's own font rather than assigning a new one, so the change
        /// handlers the item hooked to its font stay in place.
        /// </summary>
        internal static void CopyFont(Fontz from, Fontz f)
        {
            f.FamilyName = from.FamilyName; f.Size = from.Size; f.Weight = from.Weight;
            f.Style = from.Style; f.Strecth = from.Strecth;
            // Decorations and Color are cloned instead of shared, so later changes to the item's
            // decorations or color don't reach the source font.
            f.Decorations = (FontzTextDecoration)from.Decorations.Clone();
            f.Color = (Colour)from.Color.Clone();
        }
        private void EditItem(object o)
        {
            // Settings are edited in their own popup. Any other object opens the item editor with
            // the current default font.
            if (o is DesignerSettings)
            {
                SettingsCommand.Execute(null);
                return;
            }

            EditItemPopupViewModel viewModel = this.Container.Resolve<EditItemPopupViewModel>();
            viewModel.DefaultFont = _defaultFont;
            viewModel.EditingItem = o;

            this._eventAggregator.GetEvent<OpenPopupWindow>().Publish(viewModel);
        }
        private void SendToFront(LabelItem o)
        {
            // Acts only when exactly one view model wraps the item; if it is missing or wrapped
            // twice, nothing changes. It then moves that view model to the end of the list.
            if (LabelItems.Count(k => k.Item == o ) == 1)
            {
                int i  = LabelItems.IndexOf(LabelItems.Single(k => k.Item == o));
                LabelItems.Move(i, LabelItems.Count - 1);
                this.OnPropertyChanged("LabelItems");
            }
        }
        private void SendToBack(LabelItem o)
        {
            // Same single-match guard as SendToFront, but the view model moves to index 0.
            if (LabelItems.Count(k => k.Item == o) == 1)
            {
                    int i = LabelItems.IndexOf(LabelItems.Single(k => k.Item == o));
                LabelItems.Move(i, 0);
                this.OnPropertyChanged("LabelItems");
            }
        }
        private void DeleteItem(LabelItem o)
        {
            // Same single-match guard. Removing the item also clears the selection so nothing
            // points at the removed item.
            if (LabelItems.Count(k => k.Item == o ) == 1)
            {
                    LabelItems.Remove(LabelItems.Single(k => k.Item == o));
                this.SelectedItem = null;
                this.OnPropertyChanged("LabelItems");
            }
        }
        private void DeleteProfile(string name)
        {
            // Clears the canvas only when the deleted profile is the one open. The names are
            // compared exactly, including case.
            if(name == this.Name)
            {
                ClearLabel();
            }
        }
        private void CloneItem(LabelItem o )
        {
            // Only items that implement ICloneable can be cloned; others are silently skipped. The
            // copy is placed at 5,5 in device units, not relative to the margin like new items,
            // and it is added without being selected.
            if (typeof(System.ICloneable).IsAssignableFrom(o.Item.GetType()))
            {
                object tItem = ((System.ICloneable)o.Item).Clone();
                if (tItem is BaseLabelItem)
                {
                    ((BaseLabelItem)tItem).Position.Left = 5;
                    ((BaseLabelItem)tItem).Position.Top = 5;
                }
                AddLabelItem(tItem);
            }
        }
        public object AddLabelItem(object o = null)
        {
            // Each item gets its own view model resolved from the container. The cast means the
            // registration for ILabelItemViewModel must produce a LabelItemViewModel. Null or any
            // object that is not a BaseLabelItem throws.
            if (o is PriraVik.Label.PaperLabel.BaseLabelItem)
            {
                ILabelItemViewModel viewmodel = this.Container.Resolve<ILabelItemViewModel>();
                viewmodel.SetItem(o);
                LabelItems.Add((LabelItemViewModel)viewmodel);
                this.OnPropertyChanged("LabelItems");

                return (viewmodel);
            }
            else
            {
                throw new Exception("The item being added to the label does not resolve to a base type of : PriraVik.Label.PaperLabel.BaseLabelItem.");
            }
        }

        public void SaveModel(string sFile)
        {
            PriraVik.Label.PaperLabel.PaperLabel curModel = GetCurrentModel();
            // The stored name comes from the file name; LoadModel strips "PTLProfile_" when
            // reading it back.
            curModel.Name = Path.GetFileNameWithoutExtension(sFile);
            curModel.Save(sFile);
        }

        /// <summary>
        /// A new PaperLabel is built on each call, but its items and PageSize are the same objects
        /// the designer is showing. The exception is tables, which are cloned with IntegrationData
        /// cleared, so saving or printing never changes the designer's tables.
        /// </summary>
        private PriraVik.Label.PaperLabel.PaperLabel GetCurrentModel()
        {
            PriraVik.Label.PaperLabel.PaperLabel m = new PriraVik.Label.PaperLabel.PaperLabel();
            foreach (LabelItemViewModel item in LabelItems)
            {
                if (item.Item.Item is PriraVik.Label.PaperLabel.Table)
                {
                    PriraVik.Label.PaperLabel.Table t = (PriraVik.Label.PaperLabel.Table)((PriraVik.Label.PaperLabel.Table)(item.Item.Item)).Clone();
                    t.IntegrationData = null;
                    m.LabelItems.Add(t);
                }
                else
                {
                    m.LabelItems.Add(item.Item.Item);
                }
            }
            m.Name = Name;
            m.PrinterName = this.PrinterNameSelected;

            m.PageSize = PageSize;
            m.RotatePage = this.RotatePage;

            return (m);
        }
        /// <summary>
        /// Stored only so it travels with the model through GetCurrentModel and LoadModel.
        /// </summary>
        private bool _RotatePage;
public bool RotatePage
 {
        get 
        {
            return _RotatePage;
        }
        set
        {
            _RotatePage = value;
            OnPropertyChanged("RotatePage");
        }
}
        public void LoadModel(string sFile)
        {
            bool cleared = false;
            try
            {
                _eventAggregator.GetEvent<ApplicationWaitStarted>().Publish("start");
                // Loads into a separate model before clearing, so a file that fails to load leaves
                // the current label untouched.
                PriraVik.Label.PaperLabel.PaperLabel m = new PriraVik.Label.PaperLabel.PaperLabel();
                m.Load(sFile);
                this.ClearLabel();
                // Set once the canvas has been cleared, so a failure after this point clears again
                // instead of leaving a half-loaded label.
                cleared = true;

                // ClearLabel has just chosen the system default printer, so a saved printer that
                // isn't installed falls back to that default.
                this.PrinterNameSelected = m.PrinterName;
                this.PageSize = m.PageSize;
                this.RotatePage = m.RotatePage;
                this.Name = Path.GetFileNameWithoutExtension(sFile); ;
                // Replace removes every occurrence of the prefix. For example,
                // "C:\x\PTLProfile_Box.lbl" gives "Box".
                this.Name = this.Name.Replace("PTLProfile_", "");

                foreach (var item in m.LabelItems)
                {
                    this.AddLabelItem(item);
                }
                _eventAggregator.GetEvent<ApplicationWaitCompleted>().Publish("stop");
            }
            catch (Exception e)
            {
                LogError("Open label failed: " + sFile + " " + e.Message);
                if (cleared)
                {
                    this.ClearLabel();
                }
                // The wait indicator is stopped on failure too, then the error is logged and shown
                // to the user.
                _eventAggregator.GetEvent<ApplicationWaitCompleted>().Publish("stop");
                Message msg = new Message();
                msg.Title = "Error";
                msg.MessageContents = "Error opening profile. Error: " + e.Message;
                this._eventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
            }
        }

        /// <summary>
        /// Empties the canvas, the selection and the name, and selects the system's default printer
        /// through the setter. Page size, grid and default font are left as they are.
        /// </summary>
        public void ClearLabel()
        {
            SelectedItem = null;
            LabelItems.Clear();
            this.OnPropertyChanged("Items");
            this.Name = "";
            this.SelectedItem = null;
            
            var ps = new PrinterSettings();
            this.PrinterNameSelected = ps.PrinterName;
        }
        private RelayCommand _DeleteProfileCommand;
        public System.Windows.Input.ICommand DeleteProfileCommand
        {
            get
            {
                if (_DeleteProfileCommand == null)
                    _DeleteProfileCommand = new RelayCommand(param =>
                    {
                        DeleteProfilePopupViewModel viewModel = this.Container.Resolve<DeleteProfilePopupViewModel>();
                        this._eventAggregator.GetEvent<OpenPopupWindow>().Publish(viewModel);
                    }, param => true);
                return _DeleteProfileCommand;
            }
        }
    }
}
