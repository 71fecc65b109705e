/*
 * Closes a batch of consignments and produces their manifests. A before-close integration event
 * can stop the whole run. Otherwise the shipments are loaded by consignment number, their missing
 * values are filled in, and they are grouped by sender account number. Each account group gets its
 * own manifest ID, which is written to the shipment store. When requested, the group's EDI lines
 * and ASN file are built and uploaded, and an encrypted copy is kept. Manifest documents are then
 * built and printed. A single CloseReply is passed by ref through every step and collects EDI and
 * print statuses, and request.ManifestID is overwritten per group so the later steps act on the
 * current manifest.
 */
namespace PELVAVIO.Shipping.ShippingProvider.Services
{
    using PriraVik.BusinessObjects;
    using PriraVik.BusinessObjects.Enums;
    using PriraVik.Client.Infrastructure;
    using PriraVik.Client.Infrastructure.Adapters.Logging;
    using PriraVik.Client.Infrastructure.Events;
    using PriraVik.Client.Infrastructure.Settings;

    using Unity;

    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    using PELVAVIO.Shipping.BusinessObjects;
    using PELVAVIO.Shipping.BusinessObjects.DataProviders;
    using PELVAVIO.Shipping.BusinessObjects.Enums;
    using PELVAVIO.Shipping.BusinessObjects.Integration;
    using PELVAVIO.Shipping.BusinessObjects.Models;
    using PELVAVIO.Shipping.BusinessObjects.Print;
    using PELVAVIO.Shipping.BusinessObjects.Providers;
    using PELVAVIO.Shipping.BusinessObjects.Services;
    using PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressConnect;
    using PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressConnect.Response;


    using IEDIUploadWithDropProvider = PELVAVIO.Shipping.BusinessObjects.Services.IEDIUploadWithDropProvider;
    using Resources = PriraVik.Languages.Resources.PELVAVIOShippingProvider;
    using ShipmentStatus = PELVAVIO.Shipping.BusinessObjects.ShipmentStatus;
    using PELVAVIOAccountType = PriraVik.BusinessObjects.Enums.PELVAVIOAccountType;
    using Paths = PriraVik.Client.Infrastructure.Paths;
    using Package = PELVAVIO.Shipping.BusinessObjects.Package;

    /// <summary>
    /// The pelvavio shipping provider.
    /// </summary>
    public partial class PELVAVIOShippingProvider : BusinessObjects.Providers.ITNTShip
    {
        #region private methods

        /// <summary>
        /// Finds the files in Paths.DocumentPath whose path contains both the manifest ID and the
        /// document type name. For each file it saves a copy, prints it, or does both, as set by
        /// the ReportPrinters entry for that type. It adds one status per file to the reply.
        /// Exceptions are caught and recorded as a not-printed status, so PrintManifests still goes
        /// on to the next document type.
        /// </summary>
        private void PrintManifestByDocumentType(
            string manifestID,
            DocumentType docType,
            CloseRequest request,
            Printer printers,
            ref CloseReply c,
            DocumentFormatType documentFormatType = 0)
        {
            try
            {
                WriteCloseLog("Print Manifest ( " + manifestID + ") " + docType, TraceEventType.Information, Priority.Low);

                Printer p = Container.Resolve<IPrinters>().GetPrinter();
                
                // Both tests are case-sensitive substring matches on the full path, directory
                // included. The query is lazy, so each Count() call and the foreach below
                // enumerate the directory again.
                var docs =
                    Directory.EnumerateFiles(Paths.DocumentPath).Where(f => f.Contains(manifestID) && f.Contains(docType.ToString()));

                if (docs != null && docs.Count() > 0)
                {
                    // When more than one file matches, files with extension ".PDF" are still saved
                    // but are not printed. For example, M1_SUMMARYMANIFEST.PDF plus
                    // M1_SUMMARYMANIFEST.XPS sends only the .XPS to the printer. A single matching
                    // file is printed whatever its extension.
                    bool haveClosePDA = false;
                    if (docs.Count() > 1)
                        haveClosePDA = true;
                    foreach (string doc in docs)
                    {
                        // The copy count and report printer depend only on the request and the
                        // document type, so every file of one type gets the same values.
                        int n = DetermineNumberOfCopiesForClose(request, docType);
                        ReportPrinters rep = DetermineReportPrinter(printers, docType);

                        string ext = Path.GetExtension(doc);

                        // With no ReportPrinters entry for this type, the file is neither saved
                        // nor printed, but the status below is still added with Printed set to
                        // true.
                        if (null != rep)
                        {
                            if (rep.PrintOrSaveType == PrintSaveType.Both
                                || rep.PrintOrSaveType == PrintSaveType.Save)
                            {
                                // The comparison is case-sensitive, so only an extension of
                                // exactly ".XPS" is kept out of the save folder.
                                if (ext != ".XPS")
                                {
                                    // we need to store a copy of the consignments manifest
                                    if (!String.IsNullOrWhiteSpace(rep.SaveFilePath))
                                    {
                                        if (!Directory.Exists(rep.SaveFilePath))
                                            Directory.CreateDirectory(rep.SaveFilePath);
                                        
                                        string newFileName = Path.Combine(rep.SaveFilePath, Path.GetFileName(doc));
                                        
                                        // File.Copy without the overwrite flag throws when the
                                        // target exists, so any older copy with the same name is
                                        // removed first.
                                        if (File.Exists(newFileName))
                                            File.Delete(newFileName);
                                        
                                        File.Copy(doc, newFileName);
                                    }
                                }
                            }

                            if (rep.PrintOrSaveType == PrintSaveType.Both || rep.PrintOrSaveType == PrintSaveType.Print)
                            {
                                if (!haveClosePDA || (haveClosePDA && ext != ".PDF"))
                                    PrintReport(rep, doc, n, null, documentFormatType);
                            }
                        }

                        // One status entry is added per matched file, so two files of one type
                        // give two entries.
                        c.ReportsStatus.Add(new CloseReportsPrintStatus
                                                {
                                                    DocumentType = docType.ToString(), 
                                                    Message = Resources.MANIFEST_PRINTED_SUCCESSFULLY, 
                                                    Printed = true
                                                });
                    }
                }
                else
                {
                    string msg = Resources.REPRINT_MANIFEST_NO_FILES_FOUND_ERROR;
                    // The manifest ID is put into the localized message at its {PLACEHOLDER1}
                    // token.
                    msg = msg.Replace("{PLACEHOLDER1}", manifestID);

                    c.ReportsStatus.Add(
                        new CloseReportsPrintStatus { DocumentType = docType.ToString(), Message = msg, Printed = false });
                }
            }
            catch (Exception e)
            {
                WriteCloseLog("Print manfiest exception occurred", TraceEventType.Information, Priority.Low);
                WriteCloseLog(e);
                c.ReportsStatus.Add(
                    new CloseReportsPrintStatus { DocumentType = docType.ToString(), Message = e.Message, Printed = false });
            }
        }

        /// <summary>
        /// Gives 1 copy when the request is null or the type is not one of the three manifest
        /// types. Otherwise it takes the request's count as it stands, so a configured 0 is passed
        /// on to PrintReport unchanged.
        /// </summary>
        private int DetermineNumberOfCopiesForClose(CloseRequest request, DocumentType docType)
        {
            int n = 1;
            if (request != null)
                switch (docType)
                {
                    case DocumentType.DETAILEDMANIFEST:
                        n = request.DetailedManifestCopies;
                        break;
                    case DocumentType.PDFMANIFEST:
                        n = request.PDFManifestCopies;
                        break;
                    case DocumentType.SUMMARYMANIFEST:
                        n = request.SummarymanifestCopies;
                        break;
                }
            return n;
        }

        /// <summary>
        /// Fills gaps in place so that the EDI and document builders get no nulls. A missing
        /// package list or article list becomes empty, each missing dimension becomes 1, and each
        /// missing volume or weight becomes 0. For example, a package with no Dimensions ends up
        /// 1×1×1 with Volume 0. A null shipment is left alone.
        /// </summary>
        private void CleanUpUnexpectedNulls(Shipment s)
        {
            if (null == s)
                return;

            if (s.Packages == null)
                s.Packages = new List<Package>();

            foreach (Package p in s.Packages)
            {
                if (null == p.Dimensions) p.Dimensions = new Dimension();

                if (!p.Dimensions.Length.HasValue) p.Dimensions.Length = 1;

                if (!p.Dimensions.Width.HasValue) p.Dimensions.Width = 1;

                if (!p.Dimensions.Height.HasValue) p.Dimensions.Height = 1;

                if (!p.TotalVolume.HasValue) p.TotalVolume = 0;

                if (!p.Volume.HasValue) p.Volume = 0;

                if (!p.TotalWeight.HasValue) p.TotalWeight = 0;

                if (!p.Weight.HasValue) p.Weight = 0;

                if (null == p.Articles) p.Articles = new List<PELVAVIOArticle>();
            }
        }
        #endregion

        /// <summary>
        /// Completes a close of consignment given the <see cref="CloseRequest"/>.
        /// </summary>
        /// <param name="request">
        /// The close request.
        /// </param>
        /// <returns>
        /// The <see cref="CloseReply"/>.
        /// </returns>
        internal CloseReply close(CloseRequest request)
        {
            // Runs the close steps described at the top of the file and returns the reply built
            // across all account groups. The after-close event fires only when every group
            // finished without an exception.
            WriteCloseLog("------------- Start Close ----------------------------", TraceEventType.Information, Priority.Low);
            // A false result from the before-close event ends the close at once, with an empty
            // reply whose ManifestID is ""; true lets it go on.
            var isCancel = _LinkIntegration.FireBeforeEvent(request, "PELVAVIO_BEFORE_CLOSE");
            if (!isCancel)
            {
                Log(Resources.BEFORE_CLOSE_CANCELLATION_MESSAGE, Priority.Low, TraceEventType.Information);
                return new CloseReply
                {
                    EDIStatus = new List<DropProviderUploadStatus>(),
                    ManifestID = "",
                    ReportsStatus = new List<CloseReportsPrintStatus>()
                };
            }
            // c is shared by every account group: ReportsStatus grows with each group, while
            // EDIStatus is replaced by each group's upload.
            CloseReply c = new CloseReply();
            List<Shipment> shipments = new List<Shipment>();
            bool uploadSucess = true;

            try
            {
                LogPerformance("Close - START GetShipment by Consignment Number");
                // Each lookup blocks on the async call. A consignment whose lookup throws is
                // logged and left out, and the close goes on with the rest.
                foreach (string s in request.ConsignmentNumbers)
                {
                    try
                    {
                        var res = _ShipmentDatabase.GetAsync(s).GetAwaiter().GetResult();
                        shipments.Add(res.Result.Shipment);
                    }
                    catch (Exception e)
                    {
                        System.Diagnostics.Debug.WriteLine("Cons = " + s + " " + e.Message);
                        Log("Cons = " + s + " " + e.Message, Priority.High, TraceEventType.Error);
                        WriteCloseLog("Cons = " + s + " " + e.Message, TraceEventType.Error, Priority.High);
                    }
                }
                LogPerformance("Close - END GetShipment by Consignment Number");

                LogPerformance("Close - START CleanUpUnexpectedNulls");
                foreach (Shipment s in shipments)
                {
                    CleanUpUnexpectedNulls(s);
                }
                LogPerformance("Close - END CleanUpUnexpectedNulls");

                // Each distinct sender account number becomes one manifest. For example, A1 and A2
                // from account 100 plus B1 from account 200 give two manifest IDs, two EDI uploads
                // and two sets of documents.
                List<IGrouping<string, Shipment>> grpByAccountNumber = shipments.GroupBy(k => k.Sender.AccountNumber).ToList<IGrouping<string, Shipment>>();

                IEDIProvider em = this.TryResolve<IEDIProvider>();
                string asnData = "";

                foreach (IGrouping<string, Shipment> shipmentGrouByAccountNumber in grpByAccountNumber)
                {
                    // request.ManifestID is reassigned for every group. The ASN file name,
                    // UploadEDI and PrintManifests all read it, so each of them works on the
                    // current group's manifest.
                    string manifestID = CreateManifestID();

                    //write the manifestid back to the consignment table
                    request.ManifestID = manifestID;
                    List<string> consNumbersinManifest = new List<string>();
                    foreach (Shipment s in shipmentGrouByAccountNumber)
                    {
                        consNumbersinManifest.Add(s.ConsignmentNumber);
                    }
                    // Writes the new manifest ID to the stored consignments of this group before
                    // any EDI or document work starts.
                    SetManifestID(consNumbersinManifest, manifestID);

                    if (request.UploadEDI)
                    {
                        string fullPath = Paths.PELVAVIOPath + @"EDI\";
                        if (!Directory.Exists(fullPath)) Directory.CreateDirectory(fullPath);

                        // Create line items and then send each consignment off to be uploaded
                        WriteCloseLog("Create EDI Line Items", TraceEventType.Information, Priority.Low);
                        // Collects the EDI text of every consignment in the group. It is rewound
                        // before the upload so that the upload reads it from the start.
                        MemoryStream lineItems = new MemoryStream();
                        string accountNumber = "";
                        string countryCode = "";
                        PELVAVIOAccountType act = PELVAVIOAccountType.Unknown;
                        List<string> Consignments = new List<string>();
                        // Disposing the StreamWriter also closes lineItems, which is why the
                        // upload is called inside this using block while the stream is still open.
                        using (StreamWriter sw = new StreamWriter(lineItems))
                        {
                            foreach (Shipment s in shipmentGrouByAccountNumber)
                            {
                                // set manifest-id
                                s.ManifestID = manifestID;

                                // Attributes are taken from the consignments in the list; the last one wins.
                                c.ManifestID = s.ManifestID;
                                // These sender values are overwritten on each pass. All members of
                                // a group share the account number, but the type and country come
                                // from the last shipment.
                                accountNumber = s.Sender.AccountNumber;
                                act = EnumHelpers.ConvertPELVAVIOAccountType(s.Sender.AccountType);
                                countryCode = s.Sender.Country;
                                Consignments.Add(s.ConsignmentNumber);

                                string line = em.GenerateEDI(s);
                                sw.Write(line);

                            }
                            sw.Flush();
                            lineItems.Seek(0, SeekOrigin.Begin);

                            // ASNText is read once, after all lines of the group have been
                            // generated. It is cleared below so that its text is not written into
                            // the next group's ASN file.
                            asnData = em.ASNText;
                            if (!string.IsNullOrEmpty(asnData.Trim()))
                            {
                                asnData = FormatASNData(asnData); //clean up the ASN data

                                // The file is named ASN{manifestID}.csv in the EDI folder, for
                                // example EDI\ASNM1.csv. File.WriteAllText replaces any existing
                                // file of that name.
                                string asnFileLocation = Paths.PELVAVIOPath + string.Format(@"EDI\ASN{0}.csv", request.ManifestID);
                                WriteCloseLog(string.Format("Writing {0} to disk for transmission later.", asnFileLocation), TraceEventType.Information, Priority.Low);
                                File.WriteAllText(asnFileLocation, asnData);
                                FileIOSecurity.AdjustReadWriteFile(asnFileLocation);
                            }
                            asnData = "";
                            em.ASNText = "";
                            // One upload covers the whole group, under the account, country and
                            // account type captured in the loop.
                            c.EDIStatus = UploadEDI(lineItems, accountNumber, countryCode, act, request.ManifestID); // This will upload all consignment EDIs at once
                        }

                        // Any status whose Status is false sets uploadSucess to false, and the
                        // check below then marks the manifest ERROR instead of Closed.
                        foreach (DropProviderUploadStatus s in c.EDIStatus)
                        {
                            if (!s.Status)
                                uploadSucess = false;
                        }

                        lineItems.Dispose();

                        if (!uploadSucess)
                            UpdateShipmentStatus(manifestID, ShipmentStatus.ERROR);
                        else
                            UpdateShipmentStatus(manifestID, ShipmentStatus.Closed);
                    }

                    WriteCloseLog("Start Create Close Documents", TraceEventType.Information, Priority.Low);
                    // Documents are built for every group, whether or not EDI was uploaded.
                    CreateCloseDocuments(shipmentGrouByAccountNumber.ToList<Shipment>(), request, ref c);

                    if (request.PrintDetailManifest || request.PrintSummaryManifest || request.PrintPDF417Manifest)
                    {
                        WriteCloseLog("Start Print Manifest", TraceEventType.Information, Priority.Low);
                        // When no printer is returned, no manifest is printed and no print status
                        // is added for this group.
                        Printer p = Container.Resolve<IPrinters>().GetPrinter();
                        if (null != p)
                        {
                            PrintManifests(request, p, ref c);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception aborts the remaining groups and is rethrown as a new Exception
                // that carries only the message text. c.ManifestID is set only in the EDI branch,
                // so without an upload the placeholder is replaced with nothing.
                Log(ex.ToString(), Priority.High, TraceEventType.Error);
                string msg = Resources.CLOSE_PROCESSING_ERROR_MESSAGE;
                msg = msg.Replace("{PLACEHOLDER1}", c.ManifestID);
                WriteCloseLog(msg + ex.Message, TraceEventType.Error, Priority.High);
                throw new Exception(msg + ex.Message);
            }

            _LinkIntegration.FireAfterEvent(c, "PELVAVIO_AFTER_CLOSE");

            WriteCloseLog("------------- End Close ----------------------------", TraceEventType.Information, Priority.Low);
            return c;
        }
        /// <summary>
        /// Drops blank lines and replaces the [999REPLACEME] token with a zero-based count of the
        /// lines kept. For example, "a[999REPLACEME]", an empty line, then "b[999REPLACEME]" become
        /// "a0" and "b1", each ending in Environment.NewLine. Lines are split only on
        /// Environment.NewLine.
        /// </summary>
        private string FormatASNData(string asnData)
        {
            List<string> asnLines = asnData.Split(new string[] { Environment.NewLine }, StringSplitOptions.None).ToList();
            asnData = "";
            int lineNuber = 0;
            foreach (string line in asnLines)
            {
                if (string.IsNullOrWhiteSpace(line))
                    continue;
                asnData += line.Replace("[999REPLACEME]", lineNuber.ToString()) + Environment.NewLine;
                lineNuber += 1;
            }
            return asnData;
        }
        private void PrintManifests(CloseRequest request, Printer printers, ref CloseReply c )
        {
            // Only PDF or XPS is passed on; any other format returned for labels falls back to
            // PDF.
            DocumentFormatType formatType = DetermineDocumentFormatType(LabelTypes.PDF, true);
            if (formatType != DocumentFormatType.PDF && formatType != DocumentFormatType.XPS)
            {
                formatType = DocumentFormatType.PDF;
            }

            // The three manifests are handled in a fixed order: summary, detailed, then PDF417.
            // Each call records its own statuses, and a failure in one does not stop the others.
            if (request.PrintSummaryManifest)
            {
                PrintManifestByDocumentType(request.ManifestID, DocumentType.SUMMARYMANIFEST, request, printers, ref c, formatType);
            }

            if (request.PrintDetailManifest)
            {
                PrintManifestByDocumentType(request.ManifestID, DocumentType.DETAILEDMANIFEST, request, printers, ref c, formatType);
            }

            if (request.PrintPDF417Manifest)
            {
                PrintManifestByDocumentType(request.ManifestID, DocumentType.PDFMANIFEST, request, printers, ref c, formatType);
            }
        }

        private void UpdateShipmentStatus(List<string> conNumbers, ShipmentStatus status)
        {
            _ShipmentDatabase.UpdateStatus(conNumbers, status);
        }

        /// <summary>
        /// Update the shipment status in the system and / or the data
        ///     source.
        /// </summary>
        /// <param name="manifestID">
        /// The manifest id.
        /// </param>
        /// <param name="status">
        /// The status.
        /// </param>
        private void UpdateShipmentStatus(string manifestID, ShipmentStatus status)
        {
            _ShipmentDatabase.UpdateStatus(manifestID, status);
        }

        /// <summary>
        /// Undoes the dot padding that SaveEncryptedEDIFile adds. It removes one leading dot and
        /// every trailing dot, so ".abc.." becomes "abc". Any exception gives false and leaves
        /// decryptedData as "".
        /// </summary>
        private bool DecryptData(string encyptedData, out string decryptedData)
        {
            decryptedData = "";
            try
            {
                decryptedData = SettingsEncryptionHelper.Decrypt(encyptedData, "SETTINGS_ENCRYPTION_KEY_PLACEHOLDER");
                decryptedData = decryptedData.StartsWith(".") ? decryptedData.Substring(1) : decryptedData;
                decryptedData = decryptedData.EndsWith(".") ? decryptedData.TrimEnd('.') : decryptedData;
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads the EDI stream from its current position to the end, wraps the text in dots,
        /// encrypts it and writes it under SettingsPath\PELVAVIO\EDI. On failure it returns false
        /// and passes out the exception, and the caller only logs it.
        /// </summary>
        private bool SaveEncryptedEDIFile(EDIUploadParameters param, out Exception ex)
        {
            MemoryStream ediStream = param.EDIStream;
            ex = null;

            try
            {
                string filePath = Paths.SettingsPath + @"PELVAVIO\EDI\";
                // An empty manifest ID drops the prefix. For example, ManifestID "M1" and
                // UploadFileName "X" give "M1-X.enc", while "" gives "X.enc".
                string consNo = param.ManifestID == "" ? "" : param.ManifestID + "-";
                string filename = filePath + consNo + param.UploadFileName + ".enc";

                if (!Directory.Exists(filePath))
                {
                    Directory.CreateDirectory(filePath);
                }

                string data = new StreamReader(ediStream).ReadToEnd();
                // The surrounding dots are the padding that DecryptData strips again after
                // decryption.
                data = "." + data + ".";
                data = PriraVik.Client.Infrastructure.Services.StringEncryptionHelper.Encrypt(data, "SETTINGS_ENCRYPTION_KEY_PLACEHOLDER");

                File.WriteAllText(filename, data);
                ediStream = null;
                Log(filename + "written.", Priority.Low, TraceEventType.Information);
                WriteCloseLog("EDI Encrypted file saved to: " + filename, TraceEventType.Information, Priority.Low);
                return true;
            }
            catch (Exception exp)
            {
                Log(exp.ToString(), Priority.High, TraceEventType.Error);
                ex = exp;
                return false;
            }
        }

        /// <summary>
        /// Resolves the drop-provider uploader, builds the file name from the country, account and
        /// account type, and uploads the stream in one UploadAll call. It then saves an encrypted
        /// copy and deletes .enc files older than 14 days. Failures in those last two steps are
        /// only logged and do not change the returned statuses.
        /// </summary>
        private List<DropProviderUploadStatus> UploadEDI(MemoryStream ms, string accountNumber, string countryCode, PELVAVIOAccountType accountType, string ManifestID = "")
        {
            WriteCloseLog("Upload EDI Files", TraceEventType.Information, Priority.Low);

            List<DropProviderUploadStatus> statuses = new List<DropProviderUploadStatus>();
            EDIUploadParameters parameters = new EDIUploadParameters();
            try
            {
                IEDIUploadWithDropProvider uploadProvider = this.TryResolve<IEDIUploadWithDropProvider>();
                string uploadFileName = GetTNTEDIFileName(countryCode, accountNumber, accountType);

                parameters = new EDIUploadParameters
                {
                    AccountNumber = accountNumber,
                    CountryCode = countryCode,
                    EDIStream = ms,
                    TradingPartnerID = this.TradingPartnerID,
                    UploadFileName = uploadFileName,
                    UploadFilePath = "",
                    UploadProviderSettingsID = "",
                    UploadType = EDIUploadFileType.Stream,
                    ManifestID = ManifestID,
                    PELVAVIOAccountType = accountType
                };

                statuses = uploadProvider.UploadAll(parameters);
            }
            catch (System.Exception ex)
            {
                // Any exception from resolving the provider, naming the file or uploading is
                // rethrown with this same prefix and only the original message, and close then
                // aborts.
                throw new Exception("Error resolving EDI Provider" + System.Environment.NewLine + ex.Message);
            }

            Exception error;
            if (!SaveEncryptedEDIFile(parameters, out error))
            {
                Log(error.ToString(), Priority.High, TraceEventType.Information);
                WriteCloseLog("Save Encrypted EDI File Error: " + error.ToString(), TraceEventType.Error, Priority.High);
            }

            error = null;

            // An empty directory argument makes CleanUpFiles use the same
            // SettingsPath\PELVAVIO\EDI folder that SaveEncryptedEDIFile writes to.
            if (!CleanUpFiles(out error, "", 14, "enc", false))
            {
                Log(error.ToString(), Priority.High, TraceEventType.Information);
            }

            return statuses;
        }

        /// <summary>
        /// Clean up old encrypted EDI files
        /// </summary>
        /// <param name="ex">Exception Object to be returned</param>
        /// <param name="directoryPath">The directory path to the files to delete</param>
        /// <param name="howManyDays">The age of the files to be cleaned up</param>
        /// <param name="extension">The typs of file to clean up</param>
        /// <param name="recurse">Search within sub folders</param>
        /// <returns>Boolean for success</returns>
        public bool CleanUpFiles(out Exception ex, string directoryPath = "", int howManyDays = 14, string extension = "*", bool recurse = false)
        {
            // Deletes files whose creation time is more than howManyDays before now. Values below
            // 1 are raised to 1, so 0 or -5 act as 1 day.
            string defaultDirectoryPath = Paths.SettingsPath + @"PELVAVIO\EDI\";
            howManyDays = howManyDays < 1 ? 1 : howManyDays;

            // An empty or whitespace path falls back to the default folder. A trimmed path not
            // ending in "/" gets a backslash appended, so "C:\Temp" becomes "C:\Temp\".
            directoryPath = directoryPath.Trim() != "" ? (directoryPath.Trim().EndsWith(@"//") || directoryPath.Trim().EndsWith(@"/") ? directoryPath.Trim() : directoryPath.Trim() + @"\") : defaultDirectoryPath;
            ex = null;

            try
            {
                Log("clean up of files in directory " + directoryPath + ".", Priority.Low, TraceEventType.Information);

                // The pattern is "*." plus the extension, so the default "*" gives "*.*" and "enc"
                // gives "*.enc". A missing directory throws here and the method returns false.
                string[] files = Directory.GetFiles(directoryPath, "*." + extension, recurse ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);

                // The first delete that throws ends the loop, and any remaining old files are left
                // in place.
                foreach (string f in files)
                {
                    FileInfo fi = new FileInfo(f);
                    if (fi.CreationTime < System.DateTime.Now.AddDays(-1 * howManyDays))
                        fi.Delete();
                }

                Log("clean up of files in directory " + directoryPath + " completed.", Priority.Low, TraceEventType.Information);

                return true;
            }
            catch (Exception exp)
            {
                ex = exp;
                Log(ex.ToString(), Priority.High, TraceEventType.Error);
                return false;
            }
        }

        /// <summary>
        /// Blocks on the store lookup and returns its list as is, null included. The count is
        /// logged only when a list came back.
        /// </summary>
        public List<string> ConsignmentNumbersInManifestGroup(string manifestID)
        {
            WriteCloseLog("Get consignments in manifest group: " + manifestID, TraceEventType.Information, Priority.Low);

            List<string> consNumbers = new List<string>();

            var result = _ShipmentDatabase.GetConsignmentNumbers(manifestID).GetAwaiter().GetResult();
            consNumbers = result.Result;
            if (consNumbers != null)
            WriteCloseLog("Consignment Found: " + consNumbers.Count, TraceEventType.Information, Priority.Low);

            return consNumbers;
        }

        /// <summary>
        /// Builds the summary and detailed manifests for one account group. The PDF417 manifest is
        /// added only when "Use New Template" is set to true. All resulting print items go to the
        /// print manager in one call. Nothing is done for a null or empty list, which also ensures
        /// that shipments[0] below exists.
        /// </summary>
        private void CreateCloseDocuments(List<Shipment> shipments, CloseRequest request, ref CloseReply reply)
        {
            if (shipments != null && shipments.Count > 0)
            {
                List<PrintItem> printRequests = new List<PrintItem>();
                CreateCloseManifest(shipments, DocumentType.SUMMARYMANIFEST, ref printRequests, ref reply);
                // The summary manifest is built with the default PDF417 option, while the detailed
                // manifest takes the request's PDF417 type.
                CreateCloseManifest(shipments, DocumentType.DETAILEDMANIFEST, ref printRequests, ref reply, request.PDF417Type);

                // Convert.ToBoolean throws on text that is neither "True" nor "False"; an empty
                // value, when no item has this name, gives false.
                string useNewTemplateValue = GetConfigurationItemValue("Use New Template");
                bool useNewTemplate = !string.IsNullOrEmpty(useNewTemplateValue) && Convert.ToBoolean(useNewTemplateValue);
                if (useNewTemplate)
                {
                    CreateCloseManifest(shipments, DocumentType.PDFMANIFEST, ref printRequests, ref reply, request.PDF417Type);
                }

                // When every CreateCloseManifest call failed, the list is empty and nothing is
                // sent for printing; the failures are already recorded in the reply.
                if (printRequests != null && printRequests.Count > 0)
                {
                    try
                    {
                        WriteCloseLog("Set Print DLL Options", TraceEventType.Information, Priority.Low);
                        // Print options and response handling take their values from the first
                        // shipment of the group.
                        SetPrintDLLCustomOptions(shipments[0]);

                        WriteCloseLog("Print Documents", TraceEventType.Information, Priority.Low);
                        List<PrintResponse> printResponses = _PrintManager.PrintDocuments(printRequests);

                        HandleManifestPrintResponses(printResponses, shipments[0], ref reply);
                    }
                    catch (Exception ex)
                    {
                        Log(ex.ToString(), Priority.High, TraceEventType.Error);

                        // A failure here is recorded with the manifest ID in the DocumentType
                        // field and the sender ID prefixed to the exception text.
                        var resp = new CloseReportsPrintStatus
                                       {
                                           DocumentType = shipments[0].ManifestID,
                                           Printed = false,
                                           Message = shipments[0].Sender.ID + "-" + ex.ToString()
                                       };
                        reply.ReportsStatus.Add(resp);
                    }
                }
            }
        }

        /// <summary>
        /// Reads the "PDF417 Format" configuration item as a PDF417FormatOptionType name or number.
        /// Enum.TryParse without ignoreCase matches names case-sensitively.
        /// </summary>
        private PDF417FormatOptionType GetPDF417FormatOptionType()
        {
            PDF417FormatOptionType pdf417FormatOption = PDF417FormatOptionType.PL05;
            Enum.TryParse(GetConfigurationItemValue("PDF417 Format"), out pdf417FormatOption);
            return pdf417FormatOption;
        }

        /// <summary>
        /// Builds a ConsignmentBatch for the given type, serializes it, logs it and sends it to
        /// TransEdit as a Print transaction. It then adds print items built from the same
        /// serialized text and the first shipment. An exception adds a not-printed status to the
        /// reply and no print item, so the other manifest types still get built.
        /// </summary>
        private void CreateCloseManifest(List<Shipment> shipments, DocumentType docType, ref List<PrintItem> printRequests, ref CloseReply reply, PDF417FormatOptionType pdf417 = 0)
        {
            try
            {
                WriteCloseLog("Create Close Manifest: " + docType, TraceEventType.Information, Priority.Low);

                ConsignmentBatch request = _ECBuilder.BuildDocument(shipments, docType, pdf417);
                string requestSerialized = _TNTAPIManager.ExpressLabel_SerializeObject<ConsignmentBatch>(request);
                Log(requestSerialized, Priority.Low, TraceEventType.Information);
                // The transaction is sent before the print items are built, so when
                // BuildPrintRequest throws, the document has already gone to TransEdit but nothing
                // is queued for printing.
                _TNTAPIManager.SendTransactionToTransEdit(requestSerialized, TransacationType.Print, null);

                printRequests.AddRange(BuildPrintRequest(shipments[0], requestSerialized, docType, true));

            }
            catch (Exception e)
            {
                Log(e.ToString(), Priority.High, TraceEventType.Error);

                var resp = new CloseReportsPrintStatus
                    {
                       DocumentType = shipments[0].ManifestID,
                       Printed = false,
                       Message = shipments[0].Sender.ID + "-" + docType.ToString() + "-" + e.ToString()
                   };
                reply.ReportsStatus.Add(resp);
            }
        }
    }
}
