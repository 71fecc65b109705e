/*
 * Turns rendered labels into either one page or item of a multi-label job or one whole document,
 * by print item type and format (PDF, EPL or ZPL). SaveLabelMultiple handles a single item at
 * index i: buffered requests get the content back in memory, and other requests get it written to
 * a file in the request's documents directory, after which that file's path goes to
 * GetBase64Encode. SaveLabelSingle hands the whole document or the per-file command dictionaries
 * to _Utilities save helpers and returns their list. Both get the directory from
 * _Utilities.GetDocuments_Directory before branching.
 */
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using PELVAVIO.Print.Models.Belrono;
using PELVAVIO.Shipping.BusinessObjects.Print;

namespace PELVAVIO.Print.Utilities
{
    partial class LabelBuilder
    {

        #region SAVE LABEL MULTIPLE FILE LOCALLY
        /// <summary>
        /// Returns one item: a byte array for buffered PDF, the GetBase64Encode result otherwise,
        /// or a bare new object when the format matches none of the three checks. Each format is
        /// tested in its own if, but a request has one format, so at most one branch assigns the
        /// result.
        /// </summary>
        public object SaveLabelMultiple(PdfDocument document, PdfPage page,PrintItem myPrintRequest, Dictionary<string, string> colZPL, Dictionary<string, string> colEPL, labelResponse myObject, int i, int co, string d, string h)
        {
            object myList = new object();

            string base64_encoded = "";
            string directory_name = _Utilities.GetDocuments_Directory(myPrintRequest);
            // Index i is zero-based and padded to three digits after adding one, so reference
            // "ABC", i = 0 and type X give "ABC001-X"; distinct indexes keep files apart.
            string fileName = myPrintRequest.DocumentReference + (i + 1).ToString("000") + "-" + myPrintRequest.DocumentType.ToString();


            if (myPrintRequest.PrintItemType == PrintItemType.BufferMultiple)
            {
                #region INBOX
                if (myPrintRequest.DocumentFormatType == DocumentFormatType.PDF)
                {
                    #region PDF
                    // The source document is saved to memory and reopened in Import mode, since
                    // PdfSharp only lets pages from a document opened for import be added to
                    // another document.
                    PdfDocument outputDocument = new PdfDocument();
                    MemoryStream stream = new MemoryStream();
                    document.Save(stream, false);
                    PdfDocument inputDocument = PdfReader.Open(stream, PdfDocumentOpenMode.Import);
                    // Only page i is copied, so i must be below the source page count or the
                    // indexer throws.
                    outputDocument.AddPage(inputDocument.Pages[i]);
                    if (outputDocument.Pages.Count > 1) outputDocument.Pages.RemoveAt(1);
                    MemoryStream stream1 = new MemoryStream();
                    outputDocument.Save(stream1);
                    // The buffered PDF result is the raw bytes of the one-page document, not a
                    // Base64 string, unlike every other branch.
                    byte[] resultByte = stream1.ToArray();
                    myList = resultByte;
                    #endregion
                }
                if (myPrintRequest.DocumentFormatType == DocumentFormatType.EPL)
                {
                    #region EPL
                    // Every command string in the dictionary is joined with a line break after
                    // each one, so the whole EPL set goes out as one text block, whatever i is.
                    string textData = "";
                    foreach (var item in colEPL)
                    {
                        textData = textData + item.Value + Environment.NewLine;
                    }
                    // The text is turned into UTF-8 bytes and back before encoding, so
                    // GetBase64Encode gets the same characters.
                    byte[] bytes = Encoding.UTF8.GetBytes(textData);
                    var text = Encoding.UTF8.GetString(bytes, 0, bytes.Length);
                    base64_encoded = _Utilities.GetBase64Encode(text);
                    myList = base64_encoded;
                    #endregion
                }
                if (myPrintRequest.DocumentFormatType == DocumentFormatType.ZPL)
                {
                    #region ZPL
                    // Same joining as the EPL branch, but over the ZPL commands.
                    string textData = "";
                    foreach (var item in colZPL)
                    {
                        textData = textData + item.Value + Environment.NewLine;
                    }
                    byte[] bytes = Encoding.UTF8.GetBytes(textData);
                    var text = Encoding.UTF8.GetString(bytes, 0, bytes.Length);
                    base64_encoded = _Utilities.GetBase64Encode(text);
                    myList = base64_encoded;
                    #endregion
                }
                #endregion
            }
            else
            {
                #region OUTBOX
                if (myPrintRequest.DocumentFormatType == DocumentFormatType.PDF)
                {
                    #region PDF
                    PdfDocument outputDocument = new PdfDocument();
                    MemoryStream stream = new MemoryStream();
                    document.Save(stream, false);
                    PdfDocument inputDocument = PdfReader.Open(stream, PdfDocumentOpenMode.Import);
                    outputDocument.AddPage(inputDocument.Pages[i]);
                    if (outputDocument.Pages.Count > 1) outputDocument.Pages.RemoveAt(1);
                    // The single-page PDF is written to disk under the indexed name, and the same
                    // path is then passed to GetBase64Encode.
                    outputDocument.Save(Path.Combine(directory_name, fileName + ".pdf"));
                    base64_encoded = _Utilities.GetBase64Encode(Path.Combine(directory_name, fileName + ".pdf"));
                    myList = base64_encoded;
                    #endregion
                }
                if (myPrintRequest.DocumentFormatType == DocumentFormatType.EPL)
                {
                    #region EPL
                    // Passing false to StreamWriter overwrites any file of the same name rather
                    // than appending, so a repeat run for the same reference and index replaces
                    // the old label.
                    using (StreamWriter file = new StreamWriter(Path.Combine(directory_name, fileName + ".epl"), false))
                    {
                        foreach (var item in colEPL)
                        {
                            // WriteLine puts each command on its own line, matching the
                            // line-per-value layout of the buffered branch.
                            file.WriteLine(item.Value);
                        }
                    }
                    base64_encoded = _Utilities.GetBase64Encode(Path.Combine(directory_name, fileName + ".epl"));
                    myList = base64_encoded;
                    #endregion
                }
                if (myPrintRequest.DocumentFormatType == DocumentFormatType.ZPL)
                {
                    #region ZPL
                    using (StreamWriter file = new StreamWriter(Path.Combine(directory_name, fileName + ".zpl"), false))
                    {
                        foreach (var item in colZPL)
                        {
                            file.WriteLine(item.Value);
                        }
                    }
                    base64_encoded = _Utilities.GetBase64Encode(Path.Combine(directory_name, fileName + ".zpl"));
                    myList = base64_encoded;
                    #endregion
                }
                #endregion
            }
            return myList;
        }
        #endregion
        #region SAVE LABEL WHOLE FILE LOCALLY
        /// <summary>
        /// The result list comes straight from the _Utilities helper for the format, so a format
        /// matching none of the checks returns the empty list created here.
        /// </summary>
        public List<Object> SaveLabelSingle(PdfDocument document,  PrintItem myPrintRequest, Dictionary<string, string>[] fileZPL, Dictionary<string, string>[] fileEPL, labelResponse myObject, int co, string d, string h, int i)
        {
            List<Object> myList = new List<Object>();

            string directory_name = _Utilities.GetDocuments_Directory(myPrintRequest);
            // Without an index, every whole-document file for a reference and document type shares
            // this one name.
            string fileName = myPrintRequest.DocumentReference + "-" + myPrintRequest.DocumentType.ToString();
            if (myPrintRequest.PrintItemType == PrintItemType.BufferSingle)
            {
                #region POD
                if (myPrintRequest.DocumentFormatType == DocumentFormatType.PDF)
                {
                    #region PDF
                    myList = _Utilities.SavePdfDocumentSingleObject(document, directory_name, myPrintRequest, false);
                    #endregion
                }
                if (myPrintRequest.DocumentFormatType == DocumentFormatType.EPL)
                {
                    #region EPL
                    // For BufferSingle the EPL and ZPL helpers get only the directory, while the
                    // other branch below passes them a full file path built from fileName.
                    myList = _Utilities.SaveEPLSingle(fileEPL, directory_name, myPrintRequest);
                    #endregion
                }
                if (myPrintRequest.DocumentFormatType == DocumentFormatType.ZPL)
                {
                    #region ZPL
                    myList = _Utilities.SaveZPLSingle(fileZPL, directory_name, myPrintRequest);
                    #endregion
                }
                #endregion
            }
            else
            {
                #region RECEIPT-MANIFEST
                if (myPrintRequest.DocumentFormatType == DocumentFormatType.PDF)
                {
                    #region PDF
                    // PDF is handled the same way in both branches: the whole document and the
                    // directory go to SavePdfDocumentSingleObject with false.
                    myList = _Utilities.SavePdfDocumentSingleObject(document, directory_name, myPrintRequest, false);
                    #endregion
                }
                if (myPrintRequest.DocumentFormatType == DocumentFormatType.EPL)
                {
                    #region EPL
                    // Here the second argument is the full .epl path, not the directory as in the
                    // BufferSingle branch.
                    myList = _Utilities.SaveEPLSingle(fileEPL, Path.Combine(directory_name, fileName + ".epl"), myPrintRequest);
                    #endregion
                }
                if (myPrintRequest.DocumentFormatType == DocumentFormatType.ZPL)
                {
                    #region ZPL
                    // Likewise the ZPL helper gets the full .zpl path built from the reference and
                    // document type.
                    myList = _Utilities.SaveZPLSingle(fileZPL, Path.Combine(directory_name, fileName + ".zpl"), myPrintRequest);
                    #endregion
                }
                #endregion
            }
            return myList;
        }
        #endregion
    }
}
