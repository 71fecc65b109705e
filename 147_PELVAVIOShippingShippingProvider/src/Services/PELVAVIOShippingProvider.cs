/*
 * Assigns consignment numbers to shipments and re-runs the close of a manifest that already has an
 * ID. AssignConsignmentNumber gets its number from GetConsignmentNumber. That method either takes
 * the next number from the consignment provider and shapes it with ModifyConsignmentNumber, or
 * validates a number already on the shipment. The number is then copied to the return and the
 * packages. ReClose loads the manifest's shipments from the shipment database, builds the close
 * documents and prints them, then re-uploads EDI and saves readable EDI files as the request asks;
 * both use stored encrypted EDI files when any exist and otherwise regenerate EDI per sender
 * account. Close progress and failures go to the end-of-day log through WriteCloseLog, which
 * swallows its own exceptions.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Services.PELVAVIO;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.DataProviders;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PELVAVIO.Shipping.BusinessObjects.Models;
using PELVAVIO.Shipping.BusinessObjects.Providers;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PELVAVIO.Shipping.ShippingProvider.Utilities;
using PELVAVIO.WebServices;
using Resources = PriraVik.Languages.Resources.PELVAVIOShippingProvider;
using TraceEventType = PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType;
using ITNTShippingProvider = PELVAVIO.Shipping.BusinessObjects.DataProviders.ITNTShippingProvider;
using Paths = PriraVik.Client.Infrastructure.Paths;
using IPrinters = PELVAVIO.Shipping.BusinessObjects.Services.IPrinters;

namespace PELVAVIO.Shipping.ShippingProvider.Services
{
    public partial class PELVAVIOShippingProvider : ITNTShip
    {
        private IEventAggregator _EventAggregator;
        private ILogger _Logger;
        private IApplicationCommands _Commands;
        private IDispatcher _Dispatcher;
        /// <summary>
        /// Source of new consignment numbers; GetConsignmentNumber calls GetNext only when the
        /// shipment has no number yet.
        /// </summary>
        private ITNTConsignmentNumbersProvider _ConsignmentProvider;
        /// <summary>
        /// Checks a consignment number already on the shipment; any message it returns becomes the
        /// error string handed back to the caller.
        /// </summary>
        private ITNTShipmentValidation _ShipmentValidation;
        private ITNTOnlineShipping _PELVAVIOWebServices;
        /// <summary>
        /// Shipment store used to change status, set manifest IDs and load shipments by consignment
        /// number; its asynchronous calls are waited on synchronously in this class.
        /// </summary>
        private ITNTShippingProvider _ShipmentDatabase;
        private IEDIProvider _EDI;
        private IUser _CurrentUser;
        private ITNTExpressAPIManager _TNTAPIManager;
        private IExpressLabelBuilder _ELBuilder;
        private IExpressConnectBuilder _ECBuilder;
        private IPrintManager _PrintManager;
        private ITNTConfigurationItems _Configuration;
        private ITNTShipmentProcessLogging _PELVAVIOServiceLogger;
        private IEUCountries _EUCountries;
        private IProfileSettingsService _ProfileService;
        private string _SystemID;
        private string _ToolboxVersion;

        /// <summary>
        /// Gives the shipment its consignment number and stamps it on the return and packages. It
        /// returns an error message, which is empty when the number was assigned. An empty string
        /// also comes back when the shipment, its sender or an account type of NONE rules out
        /// numbering, and then nothing changes. packageIDsToPrint is only read.
        /// </summary>
        private string AssignConsignmentNumber(ref Shipment st, ref List<string> packageIDsToPrint)
        {
            LogPerformance("Start AssignConsignmentNumber");
            string consignmentNumberErrorMessage = string.Empty;
            if (st != null && st.Sender != null && st.Sender.AccountType != PELVAVIOAccountType.NONE)
            {
                // Starts from the number already on the shipment, so a supplied number is
                // validated rather than replaced.
                string consignmentNumber = st.ConsignmentNumber;
                consignmentNumberErrorMessage = GetConsignmentNumber(ref consignmentNumber, st.Sender.AccountType);
                // Any error leaves the shipment, return and packages untouched.
                if (string.IsNullOrWhiteSpace(consignmentNumberErrorMessage))
                {
                    bool isReturnsService = false;
                    if (st.Returns != null && st.Returns.Enabled)
                    {
                        isReturnsService = true;
                    }

                    if (isReturnsService)
                    {
                        st.Returns.ConsignmentNumber = consignmentNumber;
                    }

                    st.ConsignmentNumber = consignmentNumber;

                    if (st.Packages != null)
                    {
                        if (isReturnsService)
                        {
                            // For multiple returns with more than one copy, only the package whose
                            // UniqueID equals the last entry of packageIDsToPrint is kept, so each
                            // call labels one package. This needs packageIDsToPrint to hold at
                            // least one ID.
                            if (st.Returns.MultipleReturns && st.Returns.Copies > 1)
                            {
                                if (st.Packages.Count > 1)
                                {
                                    string packageIDToPrint = packageIDsToPrint[packageIDsToPrint.Count - 1];
                                    st.Packages.RemoveAll(x => x.UniqueID != packageIDToPrint);
                                }
                            }
                            else if (!st.Returns.MultipleReturns)
                            {
                                // A single return printed in several copies gets one package per
                                // copy by cloning the first package: Copies 3 with 1 package adds
                                // 2 clones. With more packages than copies the difference is
                                // negative and the loop adds nothing.
                                if (st.Returns.Copies > 1 && st.Packages.Count != st.Returns.Copies)
                                {
                                    int additionaPackagesToAdd = st.Returns.Copies - st.Packages.Count;
                                    Package basePackage = st.Packages[0];
                                    for (int i = 0; i < additionaPackagesToAdd; i++)
                                    {
                                        st.Packages.Add(basePackage.CloneObject());
                                    }

                                }
                            }
                        }

                        // Return packages carry the return's number as is. Other packages get the
                        // shipment number through FormatConsignmentEnding, which only changes
                        // numbers shorter than two characters.
                        for (int i = 0; i < st.Packages.Count; i++)
                        {
                            if (isReturnsService)
                            {
                                st.Packages[i].ConsignmentNumber = st.Returns.ConsignmentNumber;
                            }
                            else
                            {
                                st.Packages[i].ConsignmentNumber = FormatConsignmentEnding(st.ConsignmentNumber, 2);
                            }

                        }
                    }
                }
            }
            LogPerformance("End AssignConsignmentNumber");
            return consignmentNumberErrorMessage;
        }

        /// <summary>
        /// Puts the number to use in consignmentNumber and returns an error message, empty on
        /// success. A missing number is taken from the provider, then padded or cut to eight digits
        /// with a check digit added where the account needs one. A supplied number that validates
        /// is kept exactly as given. A supplied number that fails keeps its value while the
        /// validation messages are returned.
        /// </summary>
        private string GetConsignmentNumber(ref string consignmentNumber, PELVAVIOAccountType accountType)
        {
            bool useDatabaseConsingmentNumber = false;
            string consignmentNumberErrorMessage = string.Empty;
            if (string.IsNullOrEmpty(consignmentNumber))
            {
                consignmentNumber = _ConsignmentProvider.GetNext().ToString();
            }
            else
            {
                ValidationResponse response = _ShipmentValidation.ValidateConsignmentNumber(consignmentNumber, accountType);
                if (response != null && response.Messages != null && response.Messages.Count > 0)
                {
                    consignmentNumberErrorMessage = response.FormattedMessages;
                }
                else
                {
                    useDatabaseConsingmentNumber = true;
                }
            }
            // A number made only of zeros, such as a provider value of 0 turned into "0", is
            // reported as running out of numbers. This message replaces any validation message set
            // above.
            bool isoutOfConsignmentNumber = consignmentNumber.All(c => c == '0');
            if (isoutOfConsignmentNumber)
            {
                consignmentNumberErrorMessage = Resources.OUT_OF_CONSIGNMENT_NUMBERS_ERROR_MESSAGE;
            }
            if (string.IsNullOrWhiteSpace(consignmentNumberErrorMessage))
            {
                if (!useDatabaseConsingmentNumber)
                {
                    consignmentNumber = ModifyConsignmentNumber(consignmentNumber, accountType);
                }
            }

            return consignmentNumberErrorMessage;
        }

        /// <summary>
        /// Forces the number to exactly eight characters, padding with leading zeros ("12345"
        /// becomes "00012345") or keeping the first eight. For UK national accounts it then appends
        /// one check digit chosen by the "Consignment Type" configuration item. Other account
        /// types, and a configured type other than MOD7 or MOD11, keep the eight characters
        /// unchanged.
        /// </summary>
        private string ModifyConsignmentNumber(string consignmentNumber, PELVAVIOAccountType accountType)
        {
            if (consignmentNumber.Length < 8)
            {
                consignmentNumber = consignmentNumber.PadLeft(8, Convert.ToChar("0"));
            }
            else if (consignmentNumber.Length > 8)
            {
                consignmentNumber = consignmentNumber.Substring(0, 8);
            }

            if (accountType == PELVAVIOAccountType.UK_National)
            {
                Modulus consignmentType;
                // If the setting cannot be parsed, consignmentType keeps the enum's default value
                // and is compared like any parsed value.
                Enum.TryParse<Modulus>(GetConfigurationItemValue("Consignment Type"), out consignmentType);
                if (consignmentType == Modulus.MOD7)
                {
                    consignmentNumber = ModifyConsignmentNumberMod7(consignmentNumber);
                }
                else if (consignmentType == Modulus.MOD11)
                {
                    consignmentNumber = ModifyConsignmentNumberMod11(consignmentNumber);
                }
            }

            return consignmentNumber;
        }

        /// <summary>
        /// Appends a weighted modulus-11 check digit to an eight-digit number, giving nine
        /// characters. The weights are 8, 6, 4, 2, 3, 5, 9 and 7 from left to right. Each digit is
        /// parsed on its own, so a non-digit character throws.
        /// </summary>
        private string ModifyConsignmentNumberMod11(string consignmentNumber)
        {
            int csn_value = Convert.ToInt32(consignmentNumber);

            int value = Convert.ToInt32(consignmentNumber.Substring(0, 1)) * 8;
            value += Convert.ToInt32(consignmentNumber.Substring(1, 1)) * 6;
            value += Convert.ToInt32(consignmentNumber.Substring(2, 1)) * 4;
            value += Convert.ToInt32(consignmentNumber.Substring(3, 1)) * 2;
            value += Convert.ToInt32(consignmentNumber.Substring(4, 1)) * 3;
            value += Convert.ToInt32(consignmentNumber.Substring(5, 1)) * 5;
            value += Convert.ToInt32(consignmentNumber.Substring(6, 1)) * 9;
            value += Convert.ToInt32(consignmentNumber.Substring(7, 1)) * 7;

            // These three lines compute value modulo 11 from the fractional part of value/11, with
            // rounding to absorb floating-point error. For "00000001" the weighted sum is 1×7 = 7,
            // the remainder is 7 and the check digit is 11 − 7 = 4, giving "000000014".
            double div = value / 11.0;
            div = div - value / 11;
            value = (int)Math.Round(div * 11);

            int check_digit = 11 - value;

            // A remainder of 1 gives 10, written as 0, and a remainder of 0 gives 11, written as
            // 5, so the check digit is always a single character.
            switch (check_digit)
            {
                case 10:
                    check_digit = 0;
                    break;

                case 11:
                    check_digit = 5;
                    break;
            }
            consignmentNumber += check_digit.ToString();

            return consignmentNumber;
        }
        /// <summary>
        /// Appends value modulo 7 as the check digit, computed as the value minus its largest
        /// multiple of 7. For "12345678", 12345678 / 7 * 7 = 12345676, so the check digit is 2 and
        /// the result is "123456782". The whole number goes through Convert.ToInt32, so it must be
        /// all digits.
        /// </summary>
        private string ModifyConsignmentNumberMod7(string consignmentNumber)
        {
            int csn_value = Convert.ToInt32(consignmentNumber);
            int realConsignmentValue = csn_value / 7 * 7;
            int check_digit = csn_value - realConsignmentValue;

            consignmentNumber += check_digit.ToString();

            return consignmentNumber;
        }

        /// <summary>
        /// returns the no prepended with 0s until the given length is achieved
        /// </summary>
        private string FormatConsignmentEnding(string no, int length)
        {
            // For example, "5" with length 2 becomes "05", while a nine-character consignment
            // number comes back unchanged.
            while (no.Length < length)
                no = "0" + no;
            return no;
        }

        /// <summary>
        /// Each overload forwards to the shipment database's UpdateStatus. Single values are
        /// wrapped in a one-item list, and the int overload targets shipments by integer ID instead
        /// of consignment number.
        /// </summary>
        public void changeShipmentState(string ConsignmentNumber, ShipmentStatus status)
        {
            _ShipmentDatabase.UpdateStatus(new List<string> { ConsignmentNumber }, status);
        }

        public void changeShipmentState(List<string> ConsignmentNumbers, ShipmentStatus status)
        {
            _ShipmentDatabase.UpdateStatus(ConsignmentNumbers, status);
        }

        public void changeShipmentState(int ID, ShipmentStatus status)
        {
            _ShipmentDatabase.UpdateStatus(new List<int> { ID }, status);
        }

        /// <summary>
        /// Writes to the end-of-day logger, which is resolved from the container on every call. Any
        /// exception, including a failed resolve, is swallowed so logging never interrupts a close.
        /// </summary>
        private void WriteCloseLog(string message, TraceEventType logType = TraceEventType.Information, Priority priority = Priority.Medium, int eventID = 432)
        {
            try
            {
                IEndOfDayLogger endOfDayLogger = Container.Resolve<IEndOfDayLogger>();
                endOfDayLogger.Log(message, logType, priority, eventID);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Logs a whole exception to the end-of-day logger, swallowing failures in the same way as
        /// the message overload.
        /// </summary>
        private void WriteCloseLog(Exception ex)
        {
            try
            {
                IEndOfDayLogger endOfDayLogger = Container.Resolve<IEndOfDayLogger>();
                endOfDayLogger.Log(ex);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Stores manifestID on every listed consignment, blocking on the asynchronous database
        /// update. A failed update throws with the database's message and writes nothing to the
        /// close log.
        /// </summary>
        public void SetManifestID(List<string> consignmentNumbers, string manifestID)
        {
            DatabaseMessage<string> result = _ShipmentDatabase.UpdateManifestID(consignmentNumbers, manifestID).GetAwaiter().GetResult();
            if (result.Status)
            {
                WriteCloseLog("Manifest ID set: " + manifestID, TraceEventType.Information);
            }
            else
            {
                throw new Exception(result.Message);
            }
        }

        /// <summary>
        /// Repeats the close work for a manifest that already has an ID. It builds the close
        /// documents, prints them when a printer resolves, then re-uploads EDI and saves readable
        /// EDI files as the request flags ask, in that order. A blank ManifestID is not an error:
        /// it is logged and an empty reply comes back.
        /// </summary>
        public CloseReply ReClose(CloseRequest request)
        {
            WriteCloseLog("------------- Start Re-Close ----------------------------", TraceEventType.Information);

            CloseReply reply = new CloseReply();
            try
            {
                if (string.IsNullOrWhiteSpace(request.ManifestID))
                {
                    Log(Resources.NO_MANIFESTID_FOR_CLOSE_ERROR_MESSAGE, Priority.Medium, TraceEventType.Information);
                    return new CloseReply { EDIStatus = new List<DropProviderUploadStatus>(), ManifestID = "", ReportsStatus = new List<CloseReportsPrintStatus>() };
                }
                else
                {
                    WriteCloseLog("Closing existing manifest id: " + request.ManifestID, TraceEventType.Information);
                    var shipments = GetShipmentsByManifestID(request.ManifestID);
                    // GetShipmentsByManifestID stamps the requested ID on each shipment, so this
                    // equals request.ManifestID. If no shipment could be loaded the index throws
                    // and the catch below reports it.
                    reply.ManifestID = shipments[0].ManifestID;

                    // A request without a PDF417 format falls back to the configured one before
                    // the documents are built.
                    if (request.PDF417Type == PDF417FormatOptionType.None)
                        request.PDF417Type = GetPDF417FormatOptionType();
                    CreateCloseDocuments(shipments, request, ref reply);
                    Printer p = Container.Resolve<IPrinters>().GetPrinter();
                    if (p != null)
                    {
                        PrintManifests(request, p, ref reply);
                    }
                    if (request.UploadEDI)
                    {
                        ReUploadEDI(request, ref reply);
                    }
                    if (request.SaveEDIFile)
                    {
                        DecryptFile(request, ref reply);
                    }
                }
            }
            catch (Exception ex)
            {
                // The full exception goes to the general log, while the thrown exception carries
                // only the close error text followed by the original message. reply.ManifestID
                // fills the placeholder.
                Log(ex.ToString(), Priority.High, TraceEventType.Error);
                var err = Resources.CLOSE_PROCESSING_ERROR_MESSAGE;
                err = err.Replace("{PLACEHOLDER1}", reply.ManifestID);
                WriteCloseLog(err, TraceEventType.Error, Priority.High);
                throw new Exception(err + ex.Message);
            }

            WriteCloseLog("------------- End Re-Close ----------------------------", TraceEventType.Information);

            return reply;
        }

        /// <summary>
        /// Loads each consignment in the manifest group from the shipment database and sets its
        /// ManifestID. A consignment that fails to load is logged and skipped, so the list can be
        /// shorter than the group, or empty.
        /// </summary>
        private List<Shipment> GetShipmentsByManifestID(string manifestID)
        {
            var shipments = new List<Shipment>();
            var cons = ConsignmentNumbersInManifestGroup(manifestID);
            foreach (var item in cons)
            {
                try
                {
                    var writebackShipment = _ShipmentDatabase.GetAsync(item).GetAwaiter().GetResult();
                    var shipment = writebackShipment.Result.Shipment;
                    shipment.ManifestID = manifestID;
                    shipments.Add(shipment);

                }
                catch (Exception e)
                {
                    Debug.WriteLine("Cons = " + item + " " + e.Message);
                    Log("Cons = " + item + " " + e.Message, Priority.High, TraceEventType.Error);
                }
            }

            return shipments;
        }

        /// <summary>
        /// Writes readable EDI files for the manifest into request.SaveEDIFileFolder and opens that
        /// folder in the shell. Encrypted files for the manifest under the settings EDI folder are
        /// decrypted when present; otherwise EDI is regenerated from the stored shipments, one file
        /// per sender account. All results go into one status entry whose Status stays true, and
        /// failures appear only in its Message.
        /// </summary>
        private void DecryptFile(CloseRequest request, ref CloseReply c)
        {
            WriteCloseLog("Start Decrypt EDI File", TraceEventType.Information);
            // A trailing backslash is added so file names can be appended directly.
            string decryptedFileFolder = request.SaveEDIFileFolder.EndsWith("\\") ? request.SaveEDIFileFolder : request.SaveEDIFileFolder + "\\";
            string manifestID = request.ManifestID;
            var cons = ConsignmentNumbersInManifestGroup(request.ManifestID);
            // cons must hold at least one consignment number. The account type read here is
            // replaced inside the regeneration loop.
            var writebackShipment = _ShipmentDatabase.GetAsync(cons[0]).GetAwaiter().GetResult();
            PriraVik.BusinessObjects.Enums.PELVAVIOAccountType pelvavioAccountType = EnumHelpers.ConvertPELVAVIOAccountType(writebackShipment.Result.AccountType);
            string encFolder = Paths.SettingsPath + @"PELVAVIO\EDI\";
            // Encrypted files are found by name: the manifest ID, then any characters, ending in
            // ".enc".
            FileInfo[] encFiles = new DirectoryInfo(encFolder).GetFiles(request.ManifestID + "*.enc");
            string asndata = "";
            string ecn = "";
            var fileStatus = new DropProviderUploadStatus { ProviderType = "Decrypt File", Status = true, Message = "" };
            if (encFiles.Length == 0)
            {
                List<Shipment> shipments = new List<Shipment>();
                var ITNTEDIProvider = this.TryResolve<IEDIProvider>();
                foreach (var item in cons)
                {
                    try
                    {
                        var writebackShipment2 = _ShipmentDatabase.GetAsync(item).GetAwaiter().GetResult();
                        shipments.Add(writebackShipment2.Result.Shipment);
                    }
                    catch (Exception e)
                    {
                        Debug.WriteLine("Cons = " + item + " " + e.Message);
                        Log("Cons = " + item + " " + e.Message, Priority.High, TraceEventType.Error);
                    }
                }

                // Shipments are grouped by sender account number so each account gets its own EDI
                // file. The file is named by GetTNTEDIFileName from the country, account and
                // account type of the group's last shipment.
                var groupshipments = shipments.GroupBy(k => k.Sender.AccountNumber).ToList();
                foreach (var item in groupshipments)
                {
                    MemoryStream str = new MemoryStream();
                    string accnumber = "";
                    string countryCode = "";
                    pelvavioAccountType = PriraVik.BusinessObjects.Enums.PELVAVIOAccountType.Unknown;
                    List<string> consArr = new List<string>();
                    using (StreamWriter writer = new StreamWriter(str))
                    {
                        foreach (var shp in item)
                        {
                            shp.ManifestID = request.ManifestID;
                            c.ManifestID = shp.ManifestID;
                            accnumber = shp.Sender.AccountNumber;
                            pelvavioAccountType = EnumHelpers.ConvertPELVAVIOAccountType(shp.Sender.AccountType);
                            countryCode = shp.Sender.Country;
                            consArr.Add(shp.ConsignmentNumber);
                            // asndata keeps the provider's ASNText as read after the latest
                            // GenerateEDI call. The ASN file is written beside the EDI file only
                            // when that text is non-empty.
                            var edidata = ITNTEDIProvider.GenerateEDI(shp);
                            asndata = ITNTEDIProvider.ASNText;
                            writer.Write(edidata);
                        }
                        writer.Flush();
                        str.Seek(0, SeekOrigin.Begin);
                        string filename = decryptedFileFolder + GetTNTEDIFileName(countryCode, accnumber, pelvavioAccountType);

                        // FileMode.Create overwrites an existing file of the same name.
                        using (FileStream file = new FileStream(filename, FileMode.Create, FileAccess.Write))
                        {
                            str.CopyTo(file);
                        }
                        fileStatus.Message += "File copied to " + filename + Environment.NewLine;
                        string asndatastatus = "";
                        if (!string.IsNullOrEmpty(asndata))
                        {
                            string asnpath = Path.GetDirectoryName(filename) + "\\ASN" + Path.GetFileName(filename) + ".csv";
                            File.WriteAllText(asnpath, asndata);
                            asndatastatus = "ASN copied to " + asnpath + Environment.NewLine;
                        }
                        if (!string.IsNullOrEmpty(asndatastatus))
                            fileStatus.Message += asndatastatus;
                    }
                }
            }
            else
            {
                foreach (var item in encFiles)
                {
                    string encfilefullpath = item.FullName;
                    string encdata = File.ReadAllText(encfilefullpath);
                    string decrypteddata = "";
                    bool decryptionStatus = DecryptData(encdata, out decrypteddata);
                    if (decryptionStatus)
                    {
                        // The output name is the encrypted file's name without ".enc", cut after
                        // its last dash: "M42-EDI_A.txt.enc" becomes "EDI_A.txt". A dash at
                        // position 0 leaves the name whole.
                        string decryptedfilename = Path.GetFileNameWithoutExtension(encfilefullpath);
                        int lioDash = decryptedfilename.LastIndexOf("-");
                        if (lioDash > 0)
                            decryptedfilename = decryptedfilename.Substring(lioDash + 1);

                        decryptedfilename = decryptedFileFolder + decryptedfilename;

                        File.WriteAllText(decryptedfilename, decrypteddata);
                        fileStatus.Message += "File copied to " + decryptedfilename + Environment.NewLine;
                        // Only the first ASN file for the manifest in the encrypted folder is
                        // used, and it is copied next to every decrypted file.
                        string[] asnfiles = Directory.GetFiles(encFolder, "ASN" + manifestID + "*.csv");
                        if (asnfiles.Length > 0)
                        {
                            string asnpath = Path.GetDirectoryName(decryptedfilename) + "\\ASN" + Path.GetFileName(decryptedfilename) + ".csv";
                            // An existing target is overwritten, so saving twice to the same
                            // folder replaces the earlier ASN copy.
                            File.Copy(asnfiles[0], asnpath, true);
                            fileStatus.Message += "ASN copied to " + asnpath + Environment.NewLine;

                        }
                    }
                    else
                    {
                        fileStatus.Message += "Not able to decrypt " + encfilefullpath + Environment.NewLine;
                    }
                }
            }
            // Opens the output folder through the shell after either branch, even when nothing was
            // written.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo() { FileName = decryptedFileFolder, UseShellExecute = true, Verb = "open" });
            c.EDIStatus.Add(fileStatus);
        }

        /// <summary>
        /// Uploads the manifest's EDI again through the drop providers and sets shipment status
        /// from the outcome. Stored encrypted files are decrypted and uploaded under their own
        /// names. Without them, EDI is regenerated per sender account, uploaded, and an encrypted
        /// copy is saved. The folder here is under Paths.PELVAVIOPath, whereas DecryptFile looks
        /// under Paths.SettingsPath.
        /// </summary>
        private void ReUploadEDI(CloseRequest request, ref CloseReply c)
        {
            WriteCloseLog("Start reupload EDI", TraceEventType.Information);
            var exportDropProvider = this.TryResolve<IEDIUploadWithDropProvider>();
            string ediPath = Paths.PELVAVIOPath + @"EDI\";
            if (!Directory.Exists(ediPath))
                Directory.CreateDirectory(ediPath);

            // fileUploaded only ever changes from true to false, so once any upload fails, every
            // later group or file in this call is marked ERROR.
            bool fileUploaded = true;
            var cons = ConsignmentNumbersInManifestGroup(request.ManifestID);
            // This account type is used for every file in the encrypted-file branch, and cons must
            // contain at least one number.
            var writebackShipment = _ShipmentDatabase.GetAsync(cons[0]).GetAwaiter().GetResult();
            PriraVik.BusinessObjects.Enums.PELVAVIOAccountType pelvavioAccountType = EnumHelpers.ConvertPELVAVIOAccountType(writebackShipment.Result.AccountType);
            FileInfo[] encFiles = new DirectoryInfo(ediPath).GetFiles(request.ManifestID + "*.enc");
            if (encFiles.Length == 0)
            {
                List<Shipment> shipments = new List<Shipment>();
                var ITNTEDIProvider = this.TryResolve<IEDIProvider>();
                foreach (var item in cons)
                {
                    try
                    {
                        var writebackShipment2 = _ShipmentDatabase.GetAsync(item).GetAwaiter().GetResult();
                        shipments.Add(writebackShipment2.Result.Shipment);
                    }
                    catch (Exception e)
                    {
                        Debug.WriteLine("Cons = " + item + " " + e.Message);
                        Log("Cons = " + item + " " + e.Message, Priority.High, TraceEventType.Error);
                    }
                }

                var groupshipments = shipments.GroupBy(k => k.Sender.AccountNumber).ToList();
                foreach (var item in groupshipments)
                {
                    MemoryStream str = new MemoryStream();
                    string accnumber = "";
                    string countryCode = "";
                    pelvavioAccountType = PriraVik.BusinessObjects.Enums.PELVAVIOAccountType.Unknown;
                    System.Collections.Generic.List<string> consArr = new System.Collections.Generic.List<string>();
                    using (StreamWriter writer = new StreamWriter(str))
                    {
                        foreach (var shp in item)
                        {
                            shp.ManifestID = request.ManifestID;
                            c.ManifestID = shp.ManifestID;
                            accnumber = shp.Sender.AccountNumber;
                            pelvavioAccountType = EnumHelpers.ConvertPELVAVIOAccountType(shp.Sender.AccountType);
                            countryCode = shp.Sender.Country;
                            consArr.Add(shp.ConsignmentNumber);
                            var edidata = ITNTEDIProvider.GenerateEDI(shp);
                            writer.Write(edidata);
                        }
                        writer.Flush();
                        str.Seek(0, SeekOrigin.Begin);
                        //save the asn
                        var asntext = ITNTEDIProvider.ASNText;
                        // The ASN file for the manifest is written only once. If it already exists
                        // from an earlier group or run, it is left as it is.
                        if (!string.IsNullOrEmpty(asntext.Trim()))
                        {
                            asntext = FormatASNData(asntext);
                            var asnpath = Paths.PELVAVIOPath + string.Format(@"EDI\ASN{0}.csv", request.ManifestID);
                            if (!File.Exists(asnpath))
                            {
                                WriteCloseLog(string.Format("Writing {0} to disk for transmission later.", asnpath), TraceEventType.Information);
                                File.WriteAllText(asnpath, asntext);
                                FileIOSecurity.AdjustReadWriteFile(asnpath);
                            }
                        }
                        // Clearing both the local copy and the provider's ASNText keeps this
                        // group's ASN text from being read again for the next group.
                        asntext = "";
                        ITNTEDIProvider.ASNText = "";
                        string filename = GetTNTEDIFileName(countryCode, accnumber, pelvavioAccountType);
                        EDIUploadParameters p = new EDIUploadParameters
                        {
                            AccountNumber = accnumber,
                            CountryCode = countryCode,
                            EDIStream = str,
                            TradingPartnerID = TradingPartnerID,
                            UploadFileName = filename,
                            UploadFilePath = "",
                            UploadProviderSettingsID = "",
                            UploadType = EDIUploadFileType.Stream,
                            ManifestID = request.ManifestID,
                            PELVAVIOAccountType = pelvavioAccountType
                        };
                        // Every status returned by UploadAll is added to the reply.
                        var results = exportDropProvider.UploadAll(p);
                        foreach (var r in results)
                        {
                            c.EDIStatus.Add(r);
                        }
                        Exception encryptionEx = null;
                        // An encrypted copy of this EDI is saved whatever the upload outcome.
                        var encStatus = SaveEncryptedEDIFile(p, out encryptionEx);
                        // This scans every status in the reply, including entries from earlier
                        // groups and earlier steps, not only this group's results.
                        foreach (var r in c.EDIStatus)
                        {
                            if (!r.Status)
                                fileUploaded = false;
                        }

                        // In this branch, status is set for each consignment of the group rather
                        // than for the whole manifest.
                        if (!fileUploaded)
                            UpdateShipmentStatus(consArr, ShipmentStatus.ERROR);
                        else
                            UpdateShipmentStatus(consArr, ShipmentStatus.EDIXFer);
                        str.Dispose();
                    }
                }
            }
            else
            {
                var enclist = encFiles.ToList();
                foreach (var item in enclist)
                {
                    string encfilefullpath = item.FullName;
                    // Expects at least six underscore-separated parts, with account at index 1,
                    // country at index 2 and trading partner at index 5 before the extension. It
                    // splits only the file name, so the folder path does not move these indexes.
                    string[] filenamesplit = Path.GetFileName(encfilefullpath).Split('_');
                    string accnumber = filenamesplit[1];
                    string countryCode = filenamesplit[2];
                    string[] remfilenamesplit = filenamesplit[5].Split('.');
                    string tradingPartnerID = remfilenamesplit[0];

                    // The upload name drops ".enc" and the "<manifest ID>-" prefix. For manifest
                    // "M42", "M42-EDI_123_GB_x_y_TP.txt.enc" is uploaded as
                    // "EDI_123_GB_x_y_TP.txt", with account "123", country "GB" and trading
                    // partner "TP" taken from the split above.
                    string filename = Path.GetFileName(encfilefullpath.Replace(".enc", "").Replace(request.ManifestID + "-", ""));
                    string encdata = File.ReadAllText(encfilefullpath);
                    string decrypteddata = "";
                    // A failed decryption is recorded as a failed upload and nothing is sent.
                    bool decryptionStatus = DecryptData(encdata, out decrypteddata);
                    if (!decryptionStatus)
                    {
                        c.EDIStatus.Add(new DropProviderUploadStatus { ProviderType = "Decrypt File", Status = false, Message = "Not able to decrypt " + encfilefullpath });
                        fileUploaded = false;
                        UpdateShipmentStatus(request.ManifestID, ShipmentStatus.ERROR);
                        continue;
                    }
                    MemoryStream str = new MemoryStream();
                    // Disposing the writer also closes str, so its bytes are copied into a fresh
                    // stream before it reaches UploadAll.
                    using (StreamWriter writer = new StreamWriter(str))
                    {
                        writer.Write(decrypteddata);
                        writer.Flush();
                        str.Seek(0, SeekOrigin.Begin);
                    }
                    str = new MemoryStream(str.ToArray());
                    EDIUploadParameters p = new EDIUploadParameters
                    {
                        AccountNumber = accnumber,
                        CountryCode = countryCode,
                        EDIStream = str,
                        TradingPartnerID = tradingPartnerID,
                        UploadFileName = filename,
                        UploadFilePath = "",
                        UploadProviderSettingsID = "",
                        UploadType = EDIUploadFileType.Stream,
                        ManifestID = request.ManifestID,
                        PELVAVIOAccountType = pelvavioAccountType
                    };
                    var results = exportDropProvider.UploadAll(p);
                    foreach (var r in results)
                    {
                        c.EDIStatus.Add(r);
                    }
                    foreach (var r in c.EDIStatus)
                    {
                        if (!r.Status)
                            fileUploaded = false;
                    }

                    // In this branch, status is set by manifest ID for all of its shipments, once
                    // per file uploaded.
                    if (!fileUploaded)
                        UpdateShipmentStatus(request.ManifestID, ShipmentStatus.ERROR);
                    else
                        UpdateShipmentStatus(request.ManifestID, ShipmentStatus.EDIXFer);
                    str.Dispose();
                }
            }
        }

    }
}
