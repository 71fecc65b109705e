/*
 * Turns a batch of print requests into a list of print responses. For each request it picks a
 * label builder, an older per-document builder or the template-driven DocumentBuilder, based on
 * the document type and the "Use New Template" configuration value, which is read once per batch.
 * Failures are turned into error responses instead of exceptions, so callers get a response list
 * even when requests fail. Logo file name, info toolbox and consolidation values come from
 * SetCustomOptions and are kept in fields. They must be set before GetPrintDocuments, and they
 * persist for all later batches. Dependencies resolved in the constructor may be null, and the
 * logging paths check for that before use.
 */
namespace PELVAVIO.Print
{
    using PriraVik.Client.Infrastructure;
    using PriraVik.Client.Infrastructure.Adapters.Logging;
    using Unity;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Xml;
    using System.Xml.Serialization;
    using PELVAVIO.Shipping.BusinessObjects.Print;
    using PELVAVIO.Shipping.BusinessObjects.Print.Template;
    using PELVAVIO.Shipping.BusinessObjects.Services;

    public class PELVAVIOPrintManager : ITNTPrintManager
    {
        /// <summary>
        /// Helper that the Base64 methods delegate to.
        /// </summary>
        private Utilities.ClassUtils _Utilities;
        /// <summary>
        /// File logger; its Log call returns a path that error responses report as StackFile.
        /// </summary>
        private Utilities.Logger _PELVAVIOLogger;
        private IUnityContainer _Container;
        private ILogger _Logger;
        /// <summary>
        /// Source of configuration values, looked up by key in GetConfigurationItemValue; null when
        /// not registered.
        /// </summary>
        private ITNTConfigurationItems _Configuration;
        private Utilities.DocumentBuilder _DocumentBuilder;

        /// <summary>
        /// Resolved from the container; when it is missing, LogPerformance does nothing.
        /// </summary>
        private ITNTShipmentProcessLogging _PELVAVIOServiceLogger;

        /// <summary>
        /// Holds the request currently being processed so that the catch blocks can report which
        /// item failed. It starts as an empty PrintItem, so an error raised before any item is
        /// taken still has a request to copy fields from.
        /// </summary>
        private PrintItem _TempPrintRequest = new PrintItem();
        /// <summary>
        /// The three option values stay empty until SetCustomOptions assigns them, and they keep
        /// their values across batches.
        /// </summary>
        private string _PELVAVIO_Logo_File_Name = "";
        private string _InfoToolbox = "";
        private string _Consolidation = "";

        /// <summary>
        /// Assembly information to use in logger
        /// </summary>
        private string _assemblyInformation = string.Empty;

        /// <summary>
        /// Dependencies are fetched through TryResolve. Any service that fails to resolve leaves
        /// its field null instead of failing construction.
        /// </summary>
        public PELVAVIOPrintManager(IUnityContainer container)
        {
            _Container = container;
            _Logger = TryResolve<ILogger>();
            _Configuration = TryResolve<ITNTConfigurationItems>();
            _Utilities = new Utilities.ClassUtils();
            _PELVAVIOLogger = new Utilities.Logger();
            // Gives the prefix "PELVAVIO.Print.PELVAVIOPrintManager.", to which method names are
            // appended. For example, GetPrintDocuments yields
            // "PELVAVIO.Print.PELVAVIOPrintManager.GetPrintDocuments".
            _assemblyInformation = MethodBase.GetCurrentMethod().DeclaringType.FullName + ".";
            // The shared DocumentBuilder is created once per manager. The other builders are
            // created fresh in each GetPrintDocuments call.
            _DocumentBuilder = new Utilities.DocumentBuilder(_Container);

            _PELVAVIOServiceLogger = TryResolve<ITNTShipmentProcessLogging>();
        }


        /// <summary>
        /// Returns default(T), which is null for interfaces, whenever the container throws while
        /// resolving, for any reason.
        /// </summary>
        private T TryResolve<T>()
        {
            try
            {
                return _Container.Resolve<T>();
            }
            catch (Exception)
            {
                return default(T);
            }
        }

        /// <summary>
        /// Writes timing markers to the shipment process logger. Nothing happens when that logger
        /// was not resolved or the message is null or empty.
        /// </summary>
        public void LogPerformance(string msg)
        {
            if (_PELVAVIOServiceLogger != null && !string.IsNullOrEmpty(msg))
            {
                _PELVAVIOServiceLogger.LogMessage("PrintDLL.PELVAVIOPrintManager", msg);
            }
        }

        /// <summary>
        /// Get the PELVAVIO DLL version
        /// </summary>
        /// <returns></returns>
        public string GetPelvavioDllVersion()
        {
            // Version of the assembly containing this class, in four-part form such as 1.0.0.0.
            return typeof(PELVAVIOPrintManager).Assembly.GetName().Version.ToString();
        }

        /// <summary>
        /// Accept a collection of custom options to be leveraged during the print process.
        /// </summary>
        /// <param name="options">Collection of custom options.</param>
        public void SetCustomOptions(List<CustomOption> options)
        {
            // Options are applied in list order, so a later option of the same type overwrites an
            // earlier one. Types not listed are ignored. Fields for types absent from the list
            // keep their previous values. A null list makes the foreach throw, and that exception
            // is logged and rethrown.
            try
            {
                foreach (PELVAVIO.Shipping.BusinessObjects.Print.CustomOption tempOption in options)
                {
                    switch (tempOption.OptionType)
                    {
                        case CustomOptionType.PELVAVIO_Logo_File_Name:
                            _PELVAVIO_Logo_File_Name = tempOption.Value;
                            break;
                        case CustomOptionType.InfoToolbox:
                            _InfoToolbox = tempOption.Value;
                            break;
                        case CustomOptionType.Consolidation:
                            _Consolidation = tempOption.Value;
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                Log(e.ToString(), Priority.High, TraceEventType.Information);
                // _TempPrintRequest here is whatever request the last batch processed, or the
                // initial empty item.
                _PELVAVIOLogger.Log(_assemblyInformation + MethodBase.GetCurrentMethod().Name, this, _TempPrintRequest, e, "");
                throw;
            }
        }

        /// <summary>
        /// Looks up a configuration value by the display name of a registered configuration item.
        /// It resolves every ITNTConfigurationItem from the container, takes the first whose Name
        /// equals v, and reads the value stored under that item's Key. The result is an empty
        /// string when no items are registered, none matches, or the configuration service is
        /// missing.
        /// </summary>
        private string GetConfigurationItemValue(string v)
        {
            string value = string.Empty;

            IEnumerable<Shipping.BusinessObjects.Services.ITNTConfigurationItem> configItems = _Container.ResolveAll<Shipping.BusinessObjects.Services.ITNTConfigurationItem>();
             
            if (configItems != null &&  configItems.Count() > 0)
            {
                // FirstOrDefault yields null when no item has this name, and the value then stays
                // empty.
                var configItem = configItems.FirstOrDefault(c => c.Name == v);
                if (configItem != null && _Configuration != null)
                    value = _Configuration.GetValue(configItem.Key).ToString();
            }
            
            return value;
        }

        /// <summary>
        ///  Accept a collection of print requests and return a collection of print responses.
        /// </summary> 
        public List<PELVAVIO.Shipping.BusinessObjects.Print.PrintResponse> GetPrintDocuments(List<PELVAVIO.Shipping.BusinessObjects.Print.PrintItem> requests)
        {
            LogPerformance("Start GetPrintDocuments");

            var responses = new List<PELVAVIO.Shipping.BusinessObjects.Print.PrintResponse>();
            string assemblyInformation = _assemblyInformation + MethodBase.GetCurrentMethod().Name;

            try
            {
                // The builders are created once per batch and reused for every request in it.
                Utilities.LabelBuilder labelBuilder = new Utilities.LabelBuilder(_Container);
                Utilities.ConsignmentNoteBuilder consignmentNoteBuilder = new Utilities.ConsignmentNoteBuilder();
                Utilities.DetailedManifestBuilder detailedManifestBuilder = new Utilities.DetailedManifestBuilder();
                Utilities.InvoiceBuilder invoiceBuilder = new Utilities.InvoiceBuilder();
                Utilities.SummaryManifestBuilder summaryManifestBuilder = new Utilities.SummaryManifestBuilder();

                string useNewTemplateValue = GetConfigurationItemValue("Use New Template");
                // An empty value means false. "true" or "True" gives true. A value that is not a
                // boolean string makes Convert.ToBoolean throw a FormatException, which the outer
                // catch turns into a single error response before any request is processed.
                bool useNewTemplate = !string.IsNullOrEmpty(useNewTemplateValue) && Convert.ToBoolean(useNewTemplateValue);
           
                foreach (PELVAVIO.Shipping.BusinessObjects.Print.PrintItem tempPrintRequest in requests)
                {
                    // The per-request try lets one bad request add an error response in its place
                    // while the loop continues. Each request then normally contributes exactly one
                    // entry, in request order.
                    try
                    {
                        // Set before any validation so that errors thrown for this request are
                        // reported against it.
                        _TempPrintRequest = tempPrintRequest;

                        // Requests whose format type is None are rejected for every document type.
                        if (tempPrintRequest.DocumentFormatType == DocumentFormatType.None)
                        {
                            throw new ArgumentException("Invalid document format type requested: (" + tempPrintRequest.DocumentType.ToString() + ")", MethodBase.GetCurrentMethod().Name);
                        }

                        // RETURNCONNOTE, MEDPAKCONNOTE, ACSDRYICE and CCI always go to the shared
                        // DocumentBuilder without a format check. ADDRESSLABEL and RETURNLABEL
                        // switch between the customized and template label paths. LABELS and
                        // LAROSELABEL always use BuildLabel. The two error types use
                        // BuildErrorLabel. The remaining types require PDF or XPS.
                        switch (tempPrintRequest.DocumentType)
                        {
                            case DocumentType.RETURNCONNOTE:

                                PELVAVIO.Shipping.BusinessObjects.Print.PrintResponse upsPartialBackSummary = new PELVAVIO.Shipping.BusinessObjects.Print.PrintResponse();
                                upsPartialBackSummary = _DocumentBuilder.BuildDocument(tempPrintRequest, _PELVAVIO_Logo_File_Name);

                                responses.Add(upsPartialBackSummary);
                                break;

                            case DocumentType.MEDPAKCONNOTE:

                                PELVAVIO.Shipping.BusinessObjects.Print.PrintResponse upsLetterSummary = new PELVAVIO.Shipping.BusinessObjects.Print.PrintResponse();
                                upsLetterSummary = _DocumentBuilder.BuildDocument(tempPrintRequest, _PELVAVIO_Logo_File_Name);

                                responses.Add(upsLetterSummary);
                                break;

                            case DocumentType.ADDRESSLABEL:

                                PELVAVIO.Shipping.BusinessObjects.Print.PrintResponse tempResponseConLabelCompact = new PELVAVIO.Shipping.BusinessObjects.Print.PrintResponse();

                                // With the option off, the older customized label path is used.
                                // With it on, the template-based BuildLabel is used. RETURNLABEL
                                // below follows the same rule.
                                if (!useNewTemplate)
                                {
                                    tempResponseConLabelCompact = labelBuilder.GetLabelCustomized(tempPrintRequest, _PELVAVIO_Logo_File_Name, _InfoToolbox, _Consolidation);
                                }
                                else
                                {
                                    tempResponseConLabelCompact = labelBuilder.BuildLabel(tempPrintRequest, _PELVAVIO_Logo_File_Name, _InfoToolbox, _Consolidation);
                                }
                                responses.Add(tempResponseConLabelCompact);
                                break;

                            case DocumentType.RETURNLABEL:

                                PELVAVIO.Shipping.BusinessObjects.Print.PrintResponse tempResponseConLabelFrame = new PELVAVIO.Shipping.BusinessObjects.Print.PrintResponse();

                                if (!useNewTemplate)
                                {
                                    tempResponseConLabelFrame = labelBuilder.GetLabelCustomized(tempPrintRequest, _PELVAVIO_Logo_File_Name, _InfoToolbox, _Consolidation);
                                }
                                else
                                {
                                    tempResponseConLabelFrame = labelBuilder.BuildLabel(tempPrintRequest, _PELVAVIO_Logo_File_Name, _InfoToolbox, _Consolidation);
                                }

                                responses.Add(tempResponseConLabelFrame);
                                break;

                            case DocumentType.ACSDRYICE:

                                PELVAVIO.Shipping.BusinessObjects.Print.PrintResponse upsThermalSummary = new PELVAVIO.Shipping.BusinessObjects.Print.PrintResponse();
                                upsThermalSummary = _DocumentBuilder.BuildDocument(tempPrintRequest, _PELVAVIO_Logo_File_Name);

                                responses.Add(upsThermalSummary);
                                break;

                            case DocumentType.CCI:

                                PELVAVIO.Shipping.BusinessObjects.Print.PrintResponse upsLetterDetailed = new PELVAVIO.Shipping.BusinessObjects.Print.PrintResponse();
                                upsLetterDetailed = _DocumentBuilder.BuildDocument(tempPrintRequest, _PELVAVIO_Logo_File_Name);

                                responses.Add(upsLetterDetailed);
                                break;

                            case DocumentType.LABELS:

                                PELVAVIO.Shipping.BusinessObjects.Print.PrintResponse tempResponseDXL = new PELVAVIO.Shipping.BusinessObjects.Print.PrintResponse();
                                tempResponseDXL = labelBuilder.BuildLabel(tempPrintRequest, _PELVAVIO_Logo_File_Name, _InfoToolbox, _Consolidation);
                                responses.Add(tempResponseDXL);
                                break;

                            case DocumentType.LAROSELABEL:

                                PELVAVIO.Shipping.BusinessObjects.Print.PrintResponse tempResponseTL = new PELVAVIO.Shipping.BusinessObjects.Print.PrintResponse();
                                tempResponseTL = labelBuilder.BuildLabel(tempPrintRequest, _PELVAVIO_Logo_File_Name, _InfoToolbox, _Consolidation);
                                responses.Add(tempResponseTL);
                                break;

                            case DocumentType.ERRORLABEL:

                                // ERRORLABEL and ERRORDOCUMENT produce their response through the
                                // same builder call.
                                PELVAVIO.Shipping.BusinessObjects.Print.PrintResponse tempResponseOD = labelBuilder.BuildErrorLabel(tempPrintRequest, _PELVAVIO_Logo_File_Name, _InfoToolbox, _Consolidation);

                                responses.Add(tempResponseOD);
                                break;

                            case DocumentType.ERRORDOCUMENT:

                                PELVAVIO.Shipping.BusinessObjects.Print.PrintResponse tempResponseODNewStyle = labelBuilder.BuildErrorLabel(tempPrintRequest, _PELVAVIO_Logo_File_Name, _InfoToolbox, _Consolidation);

                                responses.Add(tempResponseODNewStyle);
                                break;

                            //DocumentType.Invoice
                            case DocumentType.CONNOTE:

                                // This check throws an ArgumentException for any format other than
                                // PDF or XPS. The inner catch turns that into an error response
                                // for this request.
                                ValidateDocumentFormatTypePDForXPS(tempPrintRequest.DocumentFormatType, tempPrintRequest.DocumentType);

                                PELVAVIO.Shipping.BusinessObjects.Print.PrintResponse tempResponseInvoice = new PELVAVIO.Shipping.BusinessObjects.Print.PrintResponse();

                                if (!useNewTemplate)
                                {
                                    // The consignment note path receives the info toolbox value
                                    // but not the consolidation value.
                                    tempResponseInvoice = consignmentNoteBuilder.GetConsignmentNote(tempPrintRequest, _PELVAVIO_Logo_File_Name, _InfoToolbox);
                                }
                                else
                                {
                                    tempResponseInvoice = _DocumentBuilder.BuildDocument(tempPrintRequest, _PELVAVIO_Logo_File_Name);
                                }

                                responses.Add(tempResponseInvoice);
                                break;

                            //DocumentType.SummaryManifest
                            case DocumentType.SUMMARYMANIFEST:

                                ValidateDocumentFormatTypePDForXPS(tempPrintRequest.DocumentFormatType, tempPrintRequest.DocumentType);

                                PELVAVIO.Shipping.BusinessObjects.Print.PrintResponse tempResponseSummary = new PELVAVIO.Shipping.BusinessObjects.Print.PrintResponse();

                                if (!useNewTemplate)
                                {
                                    tempResponseSummary = summaryManifestBuilder.GetSummaryManifest(tempPrintRequest, _PELVAVIO_Logo_File_Name, _InfoToolbox);
                                }
                                else
                                {
                                    tempResponseSummary = _DocumentBuilder.BuildDocument(tempPrintRequest, _PELVAVIO_Logo_File_Name);
                                }

                                responses.Add(tempResponseSummary);
                                break;

                            //DocumentType.ManifestPickingList
                            case DocumentType.PDFMANIFEST:

                                ValidateDocumentFormatTypePDForXPS(tempPrintRequest.DocumentFormatType, tempPrintRequest.DocumentType);

                                PELVAVIO.Shipping.BusinessObjects.Print.PrintResponse tempManifestPickingList = new PELVAVIO.Shipping.BusinessObjects.Print.PrintResponse();

                                if (useNewTemplate)
                                {
                                    tempManifestPickingList = _DocumentBuilder.BuildDocument(tempPrintRequest, _PELVAVIO_Logo_File_Name);
                                }

                                responses.Add(tempManifestPickingList);
                                break;

                            //DocumentType.DetailedManifest
                            case DocumentType.DETAILEDMANIFEST:

                                ValidateDocumentFormatTypePDForXPS(tempPrintRequest.DocumentFormatType, tempPrintRequest.DocumentType);

                                PELVAVIO.Shipping.BusinessObjects.Print.PrintResponse tempResponseDeailed = new PELVAVIO.Shipping.BusinessObjects.Print.PrintResponse();

                                if (!useNewTemplate)
                                {
                                    tempResponseDeailed = detailedManifestBuilder.GetDetailedManifest(tempPrintRequest, _PELVAVIO_Logo_File_Name, _InfoToolbox);
                                }
                                else
                                {
                                    tempResponseDeailed = _DocumentBuilder.BuildDocument(tempPrintRequest, _PELVAVIO_Logo_File_Name);
                                }

                                responses.Add(tempResponseDeailed);
                                break;

                            //DocumentType.ExplodedInvoice
                            case DocumentType.INVOICE:

                                ValidateDocumentFormatTypePDForXPS(tempPrintRequest.DocumentFormatType, tempPrintRequest.DocumentType);

                                PELVAVIO.Shipping.BusinessObjects.Print.PrintResponse tempResponseDeailedInvoice = new PELVAVIO.Shipping.BusinessObjects.Print.PrintResponse();

                                if (!useNewTemplate)
                                {
                                    // The invoice path receives only the info toolbox value, not
                                    // the logo file name.
                                    tempResponseDeailedInvoice = invoiceBuilder.GetInvoice(tempPrintRequest, _InfoToolbox);
                                }
                                else
                                {
                                    tempResponseDeailedInvoice = _DocumentBuilder.BuildDocument(tempPrintRequest, _PELVAVIO_Logo_File_Name);
                                }

                                responses.Add(tempResponseDeailedInvoice);
                                break;

                            default:
                                // Unknown document types fail here. The inner catch turns the
                                // failure into an error response, so the batch goes on.
                                throw new ArgumentException("Invalid document type requested: (" + tempPrintRequest.DocumentType.ToString() + ")", MethodBase.GetCurrentMethod().Name);
                        }

                    }
                    catch (Exception e)
                    {
                        // The error is written to the framework logger, if present, and to the
                        // file logger. The file logger's returned path is carried into the error
                        // response.
                        Log(e.ToString(), Priority.High, TraceEventType.Information);
                        string pathLog = _PELVAVIOLogger.Log(assemblyInformation, this, _TempPrintRequest, e, "");

                        // Add response document to contain the Error
                        PELVAVIO.Shipping.BusinessObjects.Print.PrintResponse printResponseError = BuildPrintResponseError(assemblyInformation, _TempPrintRequest, e, pathLog);
                        responses.Add(printResponseError);
                    }
                }
            }
            catch (Exception e)
            {
                // Reached only for failures outside the per-request try, such as converting the
                // template setting. The single error response is appended after any responses
                // already produced. It is built from _TempPrintRequest, which may still hold a
                // request from an earlier batch.
                Log(e.ToString(), Priority.High, TraceEventType.Information);
                string pathLog = _PELVAVIOLogger.Log(assemblyInformation, this, _TempPrintRequest, e, "");

                // Add response document to contain the Error
                PELVAVIO.Shipping.BusinessObjects.Print.PrintResponse printResponseError = BuildPrintResponseError(assemblyInformation, _TempPrintRequest, e, pathLog);
                responses.Add(printResponseError);
            }

            LogPerformance("End GetPrintDocuments");
            return responses;
        }

        /// <summary>
        /// Validate if the DocumentFormatType is PDF or XPS
        /// </summary>
        /// <param name="formatType"></param>
        /// <param name="docType"></param>
        private void ValidateDocumentFormatTypePDForXPS(DocumentFormatType formatType, DocumentType docType)
        {
            // Only PDF and XPS pass; None and every other format throw with the document type in
            // the message.
            if (formatType != DocumentFormatType.PDF && formatType != DocumentFormatType.XPS)
            {
                throw new ArgumentException("Format of the document requested isn't PDF or XPS: (" + docType.ToString() + ")", MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Create a PrintResponse populated with error descriptions.
        /// </summary>
        /// <param name="source">StackTrace.</param>
        /// <param name="request">Printrequest.</param>
        /// <param name="err">Exception.</param>
        /// <param name="pathLog">Log path to log.</param>
        /// <returns>PrintResponse with an Erro.</returns>
        private PrintResponse BuildPrintResponseError(string source, PrintItem request, Exception err, string pathLog)
        {
            // The returned response mirrors the request's identifying fields, so callers can match
            // the error to the request that caused it. Other holds, in order, the source method
            // name, the inner exception text when there is one, and the stack trace.
            PrintResponse response = new PrintResponse();
            List<string> otherErrorInformation = new List<string>();
            List<object> tempData = new List<object>();

            otherErrorInformation.Add(source);
            if (err.InnerException != null)
                otherErrorInformation.Add(err.InnerException.ToString());
            otherErrorInformation.Add(err.StackTrace);

            tempData.Add("");
            // Data is set to a one-element list holding an empty string.
            response.Data = tempData;

            response.Error = new Shipping.BusinessObjects.Print.Error()
            {
                Description = err.Message.ToString(),
                StackFile = pathLog,
                Other = otherErrorInformation
            };

            // The request is read directly here, so a null request would throw inside the catch
            // block that called this method.
            response.DocumentReference = request.DocumentReference;
            response.PrintItemType = request.PrintItemType;
            response.FilePath = request.FilePath;
            response.FileBaseName = request.FileBaseName;
            response.PrintItemDateTime = request.PrintItemDateTime;
            response.From = request.From;
            response.DocumentType = request.DocumentType;
            response.Printer = request.Printer;
            response.DocumentFormatType = request.DocumentFormatType;
            response.ManifestNumber = request.ManifestNumber;
            response.PrintedAccountType = request.PrintedAccountType;
            response.PELVAVIOAccountType = request.PELVAVIOAccountType;

            return response;
        }

        /// <summary>
        /// Log messages.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="priority"></param>
        /// <param name="trace"></param>
        /// <param name="logNumber"></param>
        public void Log(string message, Priority priority = Priority.Normal, TraceEventType trace = TraceEventType.Information, int logNumber = 0)
        {
            // Does nothing when no ILogger was resolved. Every entry is tagged with the fixed
            // source name "PELVAVIO Print DLL".
            if (_Logger != null)
            {
                _Logger.Log(message, "PELVAVIO Print DLL", priority, logNumber, trace);
            }
        }

        /// <summary>
        /// Given a plain text, return a string with a base64 encode.
        /// </summary>
        /// <param name="plainText">Plain text.</param>
        /// <returns>Base64 encode.</returns>
        public string GetBase64Encode(string plainText)
        {
            // Delegates to ClassUtils; the encoding rules are those of that helper.
            return _Utilities.GetBase64Encode(plainText);
        }

        /// <summary>
        /// Given a strinng with a base64Encoded, return a string in plain text.
        /// </summary>
        /// <param name="base64EncodedData">Base64 Encoded.</param>
        /// <returns>Plain text.</returns>
        public string GetBase64Decode(string base64EncodedData)
        {
            return _Utilities.GetBase64Decode(base64EncodedData);
        }


        /// <summary>
        /// Asks PrintTemplateManager for the extended sample template and serializes it to indented
        /// XML. The result is written to SampleExtended_LABELS.xml under the labels path. Nothing
        /// is written when the template is null or its body is null or empty.
        /// </summary>
        public void BuildSampleExtendedTemplate()
        {
            
            PELVAVIO.Print.Templates.PrintTemplateManager templateManager = new PELVAVIO.Print.Templates.PrintTemplateManager(_Container);

            PrintTemplate template = templateManager.GetExtendedTemplateSample();

            

            if(template != null && template.Body!=null && template.Body.Count>0)
            {
                string serializedTemplate = string.Empty;
                XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                // Registering an empty prefix with an empty namespace keeps XmlSerializer from
                // adding the default xsi and xsd namespace declarations to the root element.
                ns.Add("", "");

                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;
                settings.OmitXmlDeclaration = false;
                settings.Encoding = System.Text.Encoding.UTF8;

                // The serializer is built for the PrintTemplate type, so the sample's runtime type
                // must be one that XmlSerializer can handle as PrintTemplate.
                XmlSerializer serializer = new XmlSerializer(typeof(PELVAVIO.Shipping.BusinessObjects.Print.Template.PrintTemplate));
                using (StringWriter textWriter = new StringWriter())
                {
                    using (XmlWriter xmlWriter = XmlWriter.Create(textWriter, settings))
                    {
                        serializer.Serialize(xmlWriter, template, ns);
                        serializedTemplate = textWriter.ToString();
                    }
                }

                //Save to sample file:

                string TemplatesPath = System.IO.Path.Combine(Paths.LabelsPath, "PELVAVIOTemplates");
                 

                // The PELVAVIOTemplates folder is not created here; if it does not exist the
                // StreamWriter throws. An existing sample file is overwritten.
                using (StreamWriter sw = new StreamWriter(System.IO.Path.Combine(TemplatesPath, "SampleExtended_LABELS.xml")))
                {
                    sw.Write(serializedTemplate); 
                }

            }
        }
    }
}
