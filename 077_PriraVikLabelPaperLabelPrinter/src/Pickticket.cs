/*
 * Produces, prints, merges and displays XPS label documents for a COM caller. Create is the main
 * path: LoadProfile must run first to set ProfileName and load _profile, and Data supplies the
 * field values. CreateLabel renders these through LabelPaginator into a temporary XPS file, which
 * is then optionally copied to Data.Save.Path and sent to the printer chosen by
 * Data.PrintInformation. PrintFile, PrintFolder, MergeDirectory and DisplayFile work on XPS files
 * already on disk, finding a printer either by name or through a saved profile. PrintThermal draws
 * an image file onto one page, and failures everywhere are logged and rethrown as plain Exception
 * objects with a message prefix.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Printing;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using System.Xml.Serialization;

namespace PriraVik.Label.PaperLabelPrinter
{
    [Guid("BA635CC6-ACFB-412F-892D-54191E0C5BD4")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class Pickticket : _Pickticket
    {
        public const string BLANK_Image = "BLANK_IMAGE";
        public const string BLANK_BARCODE = "BLANK_BARCODE";
        /// <summary>
        /// Sends one existing file to a printer as a single job named after the file. When
        /// printNamePassed is false, the second argument is a profile name and the printer comes
        /// from the profile file; when it is true, the argument is used as the printer name. The
        /// name must match an installed printer, and a missing file is logged and thrown before any
        /// queue is opened.
        /// </summary>
        public void PrintFile(string fileName, string profileOrPrinterName, bool printNamePassed)
        {
            String printerName = "";

            if (!printNamePassed)
            {
                //THis is a profile, lets find that printer
                PriraVik.Label.PaperLabel.PaperLabel p = new PaperLabel.PaperLabel();
                // For a profile named A this loads SettingPath + "PTLProfile_A.lbl". A failed load
                // throws here without writing to the log.
                if (p.Load(PaperLabel.Paths.SettingPath + @"PTLProfile_" + profileOrPrinterName + ".lbl"))
                {
                    printerName = p.PrinterName;
                }
                else
                {
                    throw new Exception("Profile not found: " + profileOrPrinterName);
                }
            }
            else
            {
                printerName = profileOrPrinterName;
            }

            #region check for printer existance

            bool printerExists = false;

            // The comparison is an exact, case-sensitive string match against each installed
            // printer name, so "Printer1" does not match "printer1".
            foreach (string str in
                  System.Drawing.Printing.PrinterSettings.InstalledPrinters)
            {
                if (str == printerName)
                {
                    printerExists = true;
                }
            }
            if (!printerExists)
            {
                throw new Exception("Printer not found: " + printerName);
            }
            #endregion

            String PrintMsg = "";

            if (File.Exists(fileName))
            {
                try
                {
                    // The print queue objects are built on a new STA thread. The method waits for
                    // that thread, and an error there is thrown again here for the catch below.
                    Exception error = null;
                    System.Threading.Thread t = new System.Threading.Thread(() =>
                    {
                        try
                        {
                            //Create a local queue
                            LocalPrintServer printServer = new LocalPrintServer();
                            PrintQueue localprintQueue = new PrintQueue(printServer, printerName);
                            String FName = System.IO.Path.GetFileNameWithoutExtension(fileName);
                            bool printAsXPS = false;
                            // The job is named after the file without its extension, so
                            // "C:\out\T1.xps" gives "PriraVik Reprint: T1".
                            localprintQueue.AddJob("PriraVik Reprint: " + FName,fileName, printAsXPS); //Add my file to the queue
                            PrintMsg = "Print of file (" + fileName + ") on printer (" + printerName + ").";
                            Log(PrintMsg, LogType.Information, 2, LoggingType.Both);
                        }
                        catch (Exception ex) { error = ex; }
                    });
                    // Join blocks the caller until the job is queued or has failed, so PrintMsg
                    // and error are set when it returns.
                    t.SetApartmentState(System.Threading.ApartmentState.STA);
                    t.Start();
                    t.Join();
                    if (error != null) throw error;
                }
                catch (Exception e)
                {
                    // Errors from the thread and from the rethrow above are logged here and
                    // rethrown with the original exception attached as the inner exception.
                    PrintMsg = "Printing of File (" + fileName + ") on printer (" + printerName + ") failed.  " + e.Message.ToString();
                    Log(PrintMsg, LogType.Error, 2, LoggingType.Both);
                    throw new Exception(PrintMsg, e);
                }
            }
            else
            {
                PrintMsg = "Printing of file (" + fileName + ") on printer (" + printerName + ") failed. File is missing.\n";
                Log(PrintMsg, LogType.Error, 2, LoggingType.Both);
                throw new Exception(PrintMsg);
            }

        }
        /// <summary>
        /// Queues every .xps file found directly in folderName, one job per file, on a printer
        /// found the same way as in PrintFile. The folder is checked before the printer, so a bad
        /// path fails without loading a profile. An empty folder queues nothing and returns with no
        /// error and no log entry.
        /// </summary>
        public void PrintFolder(string folderName, string profileOrPrinterName, bool printNamePassed)
        {
            if (!Directory.Exists(folderName))
            {
                throw new Exception("Document folder `"+folderName+"` does not exist.  Please submit with a different path.");
            }

            String printerName = "";

            if (!printNamePassed)
            {
                //THis is a profile, lets find that printer
                PriraVik.Label.PaperLabel.PaperLabel p = new PaperLabel.PaperLabel();
                if (p.Load(PaperLabel.Paths.SettingPath + @"PTLProfile_" + profileOrPrinterName + ".lbl"))
                {
                    printerName = p.PrinterName;
                }
                else
                {
                    throw new Exception("Profile not found: " + profileOrPrinterName);
                }
            }
            else
            {
                printerName = profileOrPrinterName;
            }

            #region check for printer existance

            bool printerExists = false;

            foreach (string str in
                  System.Drawing.Printing.PrinterSettings.InstalledPrinters)
            {
                if (str == printerName)
                {
                    printerExists = true;
                }
            }
            if (!printerExists)
            {
                throw new Exception("Printer not found: " + printerName);
            }
            #endregion


            String[] files = Directory.GetFiles(folderName, "*.xps");
            

            String PrintMsg = "";

                try
                {
                    // All jobs share one queue on one background thread, so files are submitted
                    // one after another; the caller waits, and an error there is thrown again here.
                    Exception error = null;
                    System.Threading.Thread t = new System.Threading.Thread(() =>
                    {
                        try
                        {
                            //Create a local queue
                            LocalPrintServer printServer = new LocalPrintServer();
                            PrintQueue localprintQueue = new PrintQueue(printServer, printerName);
                            // If AddJob fails partway through, later files are not queued, but
                            // jobs already added stay in the queue. The error message names the
                            // folder, not the file.
                            foreach (String file in files)
                            {
                                String FName = System.IO.Path.GetFileNameWithoutExtension(file);
                                bool printAsXPS = false;
                                localprintQueue.AddJob("PriraVik Reprint: " + FName, file, printAsXPS); //Add my file to the queue
                                PrintMsg = "Print of file (" + file + ") on printer (" + printerName + ").";
                                Log(PrintMsg, LogType.Information, 2, LoggingType.Both);


                            }
                        }
                        catch (Exception ex) { error = ex; }
                    });
                    t.SetApartmentState(System.Threading.ApartmentState.STA);
                    t.Start();
                    t.Join();
                    if (error != null) throw error;
                }
                catch (Exception e)
                {
                    PrintMsg = "Printing of File (" + folderName + ") on printer (" + printerName + ") failed.  " + e.Message.ToString();
                    Log(PrintMsg, LogType.Error, 2, LoggingType.Both);
                    throw new Exception(PrintMsg, e);
                }
            
        }
        /// <summary>
        /// Prints an image file onto one page of the named printer by calling PrintVisual on a WPF
        /// PrintDialog directly, so no dialog is shown. No STA thread is started here, so the
        /// caller's thread must be STA for the WPF objects created below.
        /// </summary>
        public void PrintThermal(string fileName, string ThermalPrinterName)
        {
            try
            {
                String PrintMsg;

                //Check for Valid Thermal Printer Name
                if (ThermalPrinterName == null || ThermalPrinterName.Trim() == "")
                {
                    PrintMsg = "Thermal Printer Name not set.";
                    Log(PrintMsg, LogType.Error, 2, LoggingType.Both);
                    throw new Exception(PrintMsg);
                }

                //Check for Valid File Name
                if (fileName == null || fileName.Trim() == "")
                {
                    PrintMsg = "Label File not found.";
                    Log(PrintMsg, LogType.Error, 2, LoggingType.Both);                    
                    throw new Exception(PrintMsg);
                }

                PrintMsg = "";

                //Check that printer exists
                bool printerExists = false;

                foreach (string str in
                      System.Drawing.Printing.PrinterSettings.InstalledPrinters)
                {
                    if (str == ThermalPrinterName)
                    {
                        printerExists = true;
                    }
                }
                if (printerExists)
                {
                    try
                    {
                        LocalPrintServer printServer = new LocalPrintServer();
                        System.Windows.Controls.PrintDialog pd = new System.Windows.Controls.PrintDialog();
                        pd.PrintQueue = new PrintQueue(printServer, ThermalPrinterName);

                        String FName = System.IO.Path.GetFileNameWithoutExtension(fileName);

                        // A missing image does not raise an error. A page with the text File
                        // Missing and the path is printed instead, and the success message is
                        // still logged.
                        if (File.Exists(fileName))
                        {
                            BitmapImage bitmap = new BitmapImage();
                            bitmap.BeginInit();
                            // OnLoad reads the whole image during EndInit, so the file is not held
                            // open after loading.
                            bitmap.CacheOption = BitmapCacheOption.OnLoad;
                            // new Uri needs an absolute path here. A relative fileName throws
                            // UriFormatException, which ends up in the catch below.
                            bitmap.UriSource = new Uri(fileName);
                            bitmap.EndInit();

                            // The image is drawn into a 4:6 rectangle, 4 * 95 = 380 wide and 6 *
                            // 95 = 570 high, offset 5 from the top-left corner. This happens
                            // whatever the image's own size, so the image is scaled to fill it.
                            int imgHeight = 95;
                            int Width = 4 * imgHeight;
                            int Height = 6 * imgHeight;
                            
                            // Create a DrawingVisual/Context to render with
                            DrawingVisual drawingVisual = new DrawingVisual();
                            DrawingContext drawingContext = drawingVisual.RenderOpen();

                            drawingContext.DrawImage(bitmap, new System.Windows.Rect { Width = Width, X = 5, Y = 5, Height = Height});
                            
                            // Persist the drawing content.
                            drawingContext.Close();

                            pd.PrintVisual(drawingVisual, FName);
                        }
                        else
                        {
                            TextBlock tb = new TextBlock();
                            tb.FontSize = 10;
                            tb.Text = "File Missing\n" + fileName;
                            tb.TextWrapping = System.Windows.TextWrapping.WrapWithOverflow;
                            tb.Width = 500;
                            pd.PrintVisual(tb, FName);
                        }

                        PrintMsg = "Print of file (" + fileName + ") on printer (" + ThermalPrinterName + ").";
                        Log(PrintMsg, LogType.Information, 2, LoggingType.Both);
                    }
                    catch (Exception e)
                    {
                        // The rethrown exception carries only the message; the original exception
                        // is not attached.
                        PrintMsg = "Printing of Profile (" + _ProfileName + ") on printer (" + ThermalPrinterName + ") failed.  " + e.Message.ToString();
                        Log(PrintMsg, LogType.Error, 2, LoggingType.Both);
                        throw new Exception(PrintMsg);
                    }
                }
                else
                {
                    PrintMsg = "Printing of Profile (" + _ProfileName + ") failed because the printer (" + ThermalPrinterName + ") does not exist.";
                    Log(PrintMsg, LogType.Error, 2, LoggingType.Both);                    
                    throw new Exception(PrintMsg);
                }
            }
            catch (Exception e)
            {
                String PrintMsg = "Error creating Label XPS document with Profile (" + _ProfileName + "). " + e.Message.ToString();
                Log(PrintMsg, LogType.Error, 2, LoggingType.Both);
                throw new Exception(PrintMsg);
            }
        }

        /// <summary>
        /// Merges the folder's .xps files into outputFileName and then prints that one file. Any
        /// merge error throws before printing is attempted.
        /// </summary>
        public void MergeAndPrintDirectory(String folderName, String outputFileName, String profileOrPrinterName, bool printNamePassed)
        {
            MergeDirectory(folderName, outputFileName);
            PrintFile(outputFileName, profileOrPrinterName, printNamePassed);
        }
        /// <summary>
        /// Checks run in this order: output extension, output directory, input directory, then at
        /// least one .xps file. The extension test ignores case, so "a.Xps" passes. An existing
        /// output file is deleted before the merge writes a new one.
        /// </summary>
        public void MergeDirectory(string folderName, string outputFileName)
        {

            if (!outputFileName.ToUpper().EndsWith(".XPS")) { throw new Exception("Output file name must end with .XPS"); }

            // A bare file name such as "out.xps" has an empty directory part, which
            // Directory.Exists rejects, so the output path must include a folder.
            if (!Directory.Exists(Path.GetDirectoryName(outputFileName))) { throw new Exception("Output directory does not exist."); }

            if (!Directory.Exists(folderName))
            {
                throw new Exception("Input directory does not exist.");
            }

            String[] files = Directory.GetFiles(folderName, "*.xps");

            if (files == null || files.Length < 1)
            {
                throw new Exception("Could not find XPS documents in `" + folderName + "`");
            }

            if(File.Exists(outputFileName))
            {
                File.Delete(outputFileName);
            }

            
            CreateXPSStream(outputFileName, files);
        }

        /// <summary>
        /// Builds one package whose fixed document sequence refers to every fixed document of every
        /// source file, in the order the list gives them. XpsDocumentWriter then writes that
        /// sequence into the new package. The package is opened with FileMode.Create, so an
        /// existing target is replaced either way.
        /// </summary>
        private void CreateXPSStream(string targetDocument, string[] list)
        {
            if (File.Exists(targetDocument))
                File.Delete(targetDocument);

            Package package = Package.Open(targetDocument, FileMode.Create);
            XpsDocument doc = new XpsDocument(package);

            FixedDocumentSequence seqNew = new FixedDocumentSequence();

            foreach (string i in list)
            {
                AddXPSDocuments(i, seqNew);
            }

            // Until Write runs, the sequence holds only references. Writing it is what copies the
            // source pages into the target package.
            XpsDocumentWriter writer = XpsDocument.CreateXpsDocumentWriter(doc);
            writer.Write(seqNew);
            doc.Close();
            package.Close();
        }

        /// <summary>
        /// Adds one new DocumentReference for each fixed document in the source file, so a source
        /// holding two documents contributes two references. The source is opened read-only.
        /// </summary>
        private void AddXPSDocuments(string sourceDocument, FixedDocumentSequence seqNew)
        {
            XpsDocument docs = new XpsDocument(sourceDocument, FileAccess.Read);

            foreach (DocumentReference fds in docs.GetFixedDocumentSequence().References)
            {
                DocumentReference newDocRef = new DocumentReference();
                ((System.Windows.Markup.IUriContext)newDocRef).BaseUri = ((System.Windows.Markup.IUriContext)fds).BaseUri;
                newDocRef.Source = fds.Source;
                seqNew.References.Add(newDocRef);
            }
        }

        /// <summary>
        /// Opens an XPSViewer window for an existing file on its own STA thread and returns without
        /// waiting for the window to close. The thread is not marked as background, so it keeps the
        /// process alive while the window is open. A missing file throws before any thread starts.
        /// </summary>
        public void DisplayFile(String file)
        {
            if (System.IO.File.Exists(file))
            {
                System.Threading.Thread t = new System.Threading.Thread(() =>
                {
                        var xpsvr = new XPSViewer();

                        xpsvr.FileName = file;
                        xpsvr.Show();

                        // When the viewing window closes we need to kill the event loop
                        // on this thread, so set up a handler 
                        xpsvr.Closed += (o,e2) => xpsvr.Dispatcher.InvokeShutdown();

                        // the following call runs the event loop for the background thread,
                        // thereby keeping the viewing window alive, and handling its
                        // messages
                        Dispatcher.Run();
                });
                t.SetApartmentState(System.Threading.ApartmentState.STA);
                t.Start();
            }
            else
            {
                throw new Exception("Missing file: " + file);
            }

        }

        /// <summary>
        /// Created in the constructor, so Create can read Save and PrintInformation without a null
        /// check.
        /// </summary>
        private IntegrationData _Data;
        public IntegrationData Data
        {
            get { return _Data; }
            set { _Data = value; }
        }

        private string _ProfileName;
        public string ProfileName
        {
            get { return _ProfileName; }
            set { _ProfileName = value; }
        }

        /// <summary>
        /// With the default Data, Create only writes the temporary label, because saving is
        /// disabled and the print method is DoNotPrint.
        /// </summary>
        public Pickticket()
        {
            _Data = new IntegrationData();
            _ProfileName = "";
        }

        /// <summary>
        /// Joins the seconds component, the milliseconds component and the total tick count. For
        /// 65.2 seconds this gives Seconds 5, Milliseconds 200 and Ticks 652000000, so the result
        /// is "05:200.652000000".
        /// </summary>
        private string FormatTime(System.TimeSpan ts)
        {
            return ts.Seconds.ToString("00") + ":" + ts.Milliseconds.ToString("000") + "." + ts.Ticks.ToString();
        }

        /// <summary>
        /// Set by LoadProfile and passed to CreateLabel by Create. It is null after a failed load.
        /// </summary>
        private PaperLabel.PaperLabel _profile;
        /// <summary>
        /// Log maps these values to PaperLabel.LogType by name, not by number.
        /// </summary>
        public enum LogType : int { Error = 0, Warning = 1, Information = 2, Other = 3, ExtraInformation = 4 }
        /// <summary>
        /// Chooses where Log writes: File goes to Paths.WriteLogItem, EventViewer goes to
        /// Logging.WriteLog, and Both goes to both.
        /// </summary>
        public enum LoggingType : int { File = 0, EventViewer = 1, Both = 2 }
        /// <summary>
        /// Loads the profile file named by Paths.FormatLabelFileName and times the load for an
        /// ExtraInformation entry in the log file. ProfileName is assigned before loading and stays
        /// set if the load fails. In that case _profile is cleared and the error is logged and
        /// thrown.
        /// </summary>
        public void LoadProfile(string Name)
        {
            ProfileName = Name;
            _profile = new PaperLabel.PaperLabel();

            DateTime opStart = DateTime.Now;
            string file = PriraVik.Label.PaperLabel.Paths.FormatLabelFileName(Name);
            if (_profile.Load(file))
            {
                string TimeMsg = "Profile " + this.ProfileName + " has been loaded [" + FormatTime(DateTime.Now.Subtract(opStart)) + "]";
                Log(TimeMsg, LogType.ExtraInformation, 2, LoggingType.File); 
            }
            else
            {
                _profile = null;//Remove this profile
                String FailMsg = "Profile (" + ProfileName + ") Creation terminated.";                
                Log(FailMsg, LogType.Error, 2, LoggingType.Both);
                throw new Exception(FailMsg);
            }            
        }
        /// <summary>
        /// Renders _profile with Data into a temporary XPS file, optionally copies it to
        /// Data.Save.Path, then optionally queues it on a printer. It needs a non-blank
        /// ProfileName, a label that Paths.LabelExists finds under that name, and _profile from
        /// LoadProfile. Every failure inside reaches the outer catch, including failures already
        /// logged, and is logged again and rethrown with only the prefixed message.
        /// </summary>
        public void Create()
        {
            try
            {
                if (this.ProfileName == null || this.ProfileName.Trim() == "")
                {
                    String FailMsg = "Profile was not loaded.  Please load profile before creating document";                    
                    Log(FailMsg, LogType.Error, 2, LoggingType.Both);
                    throw new Exception(FailMsg);
                }

                if (PriraVik.Label.PaperLabel.Paths.LabelExists(this.ProfileName))
                {
                    DateTime op2Start = DateTime.Now;
                    string StatusMsg = "";
                    
                    //Lets generate labels.
                    //Write to log file...
                    DateTime opUp = DateTime.Now;

                     string FileName = CreateLabel(this._profile); //Create Label

                    TimeSpan tsUp = DateTime.Now.Subtract(opUp);
                    // Uses the same layout as FormatTime, but the tick count is padded to at least
                    // five digits, so 0.0012 seconds gives "00:001.12000".
                    Log("Label Created in: " + tsUp.Seconds.ToString("00") + ":" + tsUp.Milliseconds.ToString("000")+ "." + tsUp.Ticks.ToString("00000"),LogType.Information,1,LoggingType.File);

                    StatusMsg = "Temp label has been created at: " + FileName;
                    Log(StatusMsg, LogType.ExtraInformation, 1, LoggingType.File);

                    //Handle Saving the document
                    if (this.Data.Save.IsEnabled)
                    {
                        // File.Copy without an overwrite flag throws if Save.Path already exists.
                        // The temporary file stays where it is.
                        File.Copy(FileName, this.Data.Save.Path);
                        StatusMsg = "Label saved to: " + this.Data.Save.Path + " from " + FileName;
                        Log(StatusMsg, LogType.Information, 1, LoggingType.File);
                    }

                    //Handle Printing the document
                    bool mustPrint = true;
                    string PrinterName = ""; //Blank string for printer name

                    // A PrintMethod value not listed here leaves PrinterName blank with mustPrint
                    // true, so it fails below as a printer that does not exist.
                    switch (this.Data.PrintInformation.PrintMethod)
                    {
                        case PrintData.PrintMethods.DoNotPrint:
                            mustPrint = false;
                            break;
                        case PrintData.PrintMethods.PrintUsingDefinedPrinter:
                            PrinterName = this.Data.PrintInformation.PrinterName;
                            break;
                        case PrintData.PrintMethods.PrintUsingProfilesPrinter:
                            PrinterName = this._profile.PrinterName;
                            break;
                        case PrintData.PrintMethods.PrintUsingWindowsDefaultPrinter:
                            // A new PrinterSettings starts on the Windows default printer, so its
                            // PrinterName is that printer's name.
                            System.Drawing.Printing.PrinterSettings Defprinter = new System.Drawing.Printing.PrinterSettings();
                            PrinterName = Defprinter.PrinterName;
                            break;
                    }
                    if (mustPrint)
                    {
                        bool printerExists = false;

                        foreach (string str in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
                        {
                            if (str == PrinterName)
                            {
                                printerExists = true;
                            }
                        }
                        if (printerExists)
                        {
                            try
                            {
                                //Create a local queue
                                LocalPrintServer printServer = new LocalPrintServer();
                                PrintQueue localprintQueue = new PrintQueue(printServer, PrinterName);
                                // Unlike in PrintFile, this AddJob runs on the caller's thread,
                                // and the job is named after the profile rather than the file.
                                localprintQueue.AddJob("PriraVik Pick Ticket Print Job: " + ProfileName, FileName, false); //Add my file to the queue
                                StatusMsg = "Print of Profile (" + this.ProfileName + ") on printer (" + PrinterName + ").";
                                Log(StatusMsg, LogType.Information, 2, LoggingType.Both);
                            }
                            catch (Exception e)
                            {
                                StatusMsg = "Printing of Profile (" + this.ProfileName + ") on printer (" + PrinterName + ") failed.  " + e.Message.ToString();
                                Log(StatusMsg, LogType.Error, 2, LoggingType.Both);
                                throw new Exception(StatusMsg);
                            }
                        }
                        else
                        {
                            StatusMsg = "Printing of Profile (" + this.ProfileName + ") failed because the printer (" + PrinterName + ") does not exist.";
                            Log(StatusMsg, LogType.Error, 2, LoggingType.Both);                            
                            throw new Exception(StatusMsg);                            
                        }
                    }
                }
                else
                {
                    String FailMsg = "Profile Name was not found (" + ProfileName + ")";                    
                    Log(FailMsg, LogType.Error, 2, LoggingType.Both);                    
                    throw new Exception(FailMsg);
                }
            }
            catch (Exception e)
            {
                String FailMsg = "Error creating Label XPS document with Profile (" + ProfileName + "). " + e.Message.ToString();
                Log(FailMsg, LogType.Error, 2, LoggingType.Both);
                throw new Exception(FailMsg);
            }
        }

        /// <summary>
        /// Builds a fresh PaperLabel.IntegrationData from Data on every read. It copies field
        /// numbers and values, label file names, and table rows item by item, so the paginator
        /// receives the PaperLabel library's types rather than this library's.
        /// </summary>
        private PriraVik.Label.PaperLabel.IntegrationData _IntegrationsData
        {
            get
            {
                PriraVik.Label.PaperLabel.IntegrationData d = new PaperLabel.IntegrationData();
                foreach (IntegrationField f in Data.IntegrationsFields)
                {
                    d.IntegrationFields.Add(new PaperLabel.IntegrationField(f.FieldNumber,f.Value));
                }
                foreach (string s in Data.LabelFiles)
                {
                    d.LabelFiles.Add(s);
                }
                foreach (TableData t in Data.TablesData)
                {
                    PaperLabel.TableData tData = new PaperLabel.TableData();
                    tData.IntegrationID = t.IntegrationID;
                    foreach (TableRowData tr in t.Data)
                    {
                        PaperLabel.TableRowData ttrd = new PaperLabel.TableRowData();
                        ttrd.Items.AddRange(tr.Items);
                        tData.Data.Add(ttrd);
                    }
                    d.TableData.Add(tData);
                }
                return d;
            }
        }
        /// <summary>
        /// Clears old temporary and test label files from Paths.LabelPath, then writes the
        /// paginated label to a new temporary XPS file and returns its path.
        /// </summary>
        private String CreateLabel(PaperLabel.PaperLabel profile)
        {
            //Set the Margin Display to false for label generation
            profile.PageSize.Margin.DisplayMargin = false;

            // The DisplayMargin change just above is made on the passed profile object itself, so
            // it stays in place for later calls with the same profile.
            PriraVik.Label.PaperLabelDesigner.Printing.LabelPaginator pDocPaginator = new PriraVik.Label.PaperLabelDesigner.Printing.LabelPaginator(profile,this._IntegrationsData);

            //Look for any temp labels and remove them

            foreach (string F in Directory.GetFiles(PriraVik.Label.PaperLabel.Paths.LabelPath))
            {
                // Temporary labels are deleted only once they are more than 8 minutes old: one
                // last written 10 minutes ago is removed, one written 5 minutes ago is kept. This
                // test lowercases the name before checking the extension.
                if (F.Contains("TempPriraVikLabel_") && F.ToLower().EndsWith(".xps"))
                {
                    //Temporary label files
                    FileInfo fi = new FileInfo(F);
                    if (fi.LastWriteTime < DateTime.Now.AddMinutes(-8)) //Only Delete the older than 8 minutes
                    {
                        try
                        {
                            File.Delete(F);//Delete the label
                        }
                        catch (Exception)
                        { }//Do not return an error if CS can not delete a temp label.
                    }
                }
                else if (F.Contains("PriraVikTestLabel_") && F.EndsWith(".xps"))
                {
                    //Test label files
                    try
                    {
                        // Test labels are deleted whatever their age, but only when the name ends
                        // in lowercase ".xps". Failed deletes are ignored, so cleanup does not
                        // stop label creation.
                        File.Delete(F);//Delete the label
                    }
                    catch (Exception)
                    { }//Do not return an error if CS can not delete a test label.
                }
            }
            //Build the temporary label....
            String FullName = PriraVik.Label.PaperLabel.Paths.GetTempLabelFile();
            // Disposing the XpsDocument at the end of the using block closes the package, so the
            // file is complete before Create copies or prints it.
            using (XpsDocument gen = new XpsDocument(FullName, System.IO.FileAccess.Write))
            {
                XpsDocumentWriter SA = XpsDocument.CreateXpsDocumentWriter(gen);
                SA.Write(pDocPaginator);
                
            }
            return FullName; //PASS BACK THE FULL FILE IN CASE IT HAS TO BE MOVED
        }

        /// <summary>
        /// Writes a message to the sinks chosen by types. Every exception raised inside is
        /// swallowed, so a logging failure never reaches the caller.
        /// </summary>
        private void Log(String msg, LogType logType, short category, LoggingType types)
        {
            try
            {

                //Lets Log this with the event viewer
                if (types == LoggingType.Both || types == LoggingType.EventViewer)
                {
                    PriraVik.Label.PaperLabel.LogType lType = PriraVik.Label.PaperLabel.LogType.Information;
                    // The value is converted through its name, so it maps to a PaperLabel.LogType
                    // member only when one has the same name.
                    Enum.TryParse<PriraVik.Label.PaperLabel.LogType>(logType.ToString(), out lType);
                    PriraVik.Label.PaperLabel.Logging.WriteLog(msg, lType, category, 1);
                }

                //Lets output log file
                if (types == LoggingType.File || types == LoggingType.Both)
                {
                    // The file entry is prefixed with the level name, for example "[Information]
                    // Print of file (...)".
                    PriraVik.Label.PaperLabel.Paths.WriteLogItem(@"[" + logType.ToString() + "] " + msg);
                }
            }
            catch (Exception) { }

        }
    }
}
