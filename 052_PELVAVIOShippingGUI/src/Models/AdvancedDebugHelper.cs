/*
 * Builds a debug bundle for one shipment. OutputShipmentLog writes the shipment XML, a desktop
 * screenshot and numbered input and output messages into a folder under the settings path, then
 * zips them, deletes the loose files and returns the zip path. HandleSendRecieve appends
 * line-broken send and receive messages to two caller-owned lists, matching OutputShipmentLog's
 * debugInput and debugOutput parameters. OpenFolderForFile can then show a produced file in
 * Explorer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Text;
using System.Xml;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;

namespace PELVAVIO.Shipping.GUI.Models
{
    public static class AdvancedDebugHelper
    {
        /// <summary>
        /// Any argument may be null: a null shipment skips its XML file, null lists skip their
        /// messages, and null list entries are skipped without using a sequence number.
        /// </summary>
        public static string OutputShipmentLog(PELVAVIO.Shipping.BusinessObjects.Shipment shipment, List<string> debugInput, List<string> debugOutput)
        {
            List<string> listOfFilesToDelete = new List<string>();
            var path = OutputPath;
            // The consignment number names the files when present; otherwise a new GUID does, so
            // the identifier is never empty.
            var identifier = System.Guid.NewGuid().ToString();
            if (shipment != null && !string.IsNullOrEmpty(shipment.ConsignmentNumber))
                identifier = shipment.ConsignmentNumber;
            // Names use local time to the second, as in <identifier>_yyyyMMdd_HHmmss. Two calls
            // for one identifier within the same second produce the same zip name, and
            // ZipFile.Open in Create mode then fails because the file already exists.
            var name = identifier + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss");
            if (shipment != null)
            {
                var xml = shipment.XML;
                var filePath = System.IO.Path.Combine(path, @"ShipmentObject_" + name + ".XML");
                System.IO.File.WriteAllText(filePath, xml);
                listOfFilesToDelete.Add(filePath);
            }
            //capture screen
            try
            {
                // A failed screenshot is swallowed, so the bundle is still written, just without
                // the image.
                Image screenShot = CaptureScreenShot.CaptureDesktop();
                string filePath = System.IO.Path.Combine(path, @"ToolboxScreen_" + name + ".jpg");
                screenShot.Save(filePath, ImageFormat.Jpeg);
                listOfFilesToDelete.Add(filePath);
            }
            catch (Exception e)
            { //do nothing if screenshot fails
            }
            if (debugInput != null)
            {
                var i = 1;//The sequence of the files
                foreach (var inputXML in debugInput)
                {
                    if (inputXML != null)
                    {
                        // i advances only for non-null entries, so a list of a, null, b gives
                        // Input_1 and Input_2 with no gap.
                        var filename = "Input_" + (i++) + "_" + name + ".XML";
                        var filePath = System.IO.Path.Combine(path, filename);
                        System.IO.File.WriteAllText(filePath, inputXML);
                        listOfFilesToDelete.Add(filePath);
                    }
                }
            }
            if (debugOutput != null)
            {
                var i = 1;//The sequence of the files
                foreach (var outputXML in debugOutput)
                {
                    if (outputXML != null)
                    {
                        var filename = "Output_" + (i++) + "_" + name + ".XML";
                        var filePath = System.IO.Path.Combine(path, filename);
                        System.IO.File.WriteAllText(filePath, outputXML);
                        listOfFilesToDelete.Add(filePath);
                    }
                }
            }
            //ZIP DebugOutput
            var zipName = "DebugOutput_" + name + ".ZIP";
            var zipPath = System.IO.Path.Combine(path, zipName);
            using (ZipArchive archive = ZipFile.Open(zipPath, ZipArchiveMode.Create))
            {
                foreach (var f in listOfFilesToDelete)
                {
                    archive.CreateEntryFromFile(f, System.IO.Path.GetFileName(f));
                }
            }
            // Loose files are deleted only after the zip is closed. If zipping throws, they remain
            // on disk.
            foreach (var file in listOfFilesToDelete)
            {
                Delete(file);
            }
            return zipPath;
        }
        /// <summary>
        /// Does nothing for a missing file. Otherwise Explorer opens with the file selected, with
        /// the path quoted so spaces survive.
        /// </summary>
        public static void OpenFolderForFile(string filePath)
        {
            if (!System.IO.File.Exists(filePath))
            {
                return;
            }
            string argument = "/select, \"" + filePath + "\"";
            System.Diagnostics.Process.Start("explorer.exe", argument);
        }
        /// <summary>
        /// A missing file is skipped and any error is swallowed, so the remaining files in the loop
        /// are still processed.
        /// </summary>
        private static void Delete(string file)
        {
            try
            {
                if (System.IO.File.Exists(file))
                    System.IO.File.Delete(file);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Recomputed on every read. CreateDirectory does nothing when the folder exists, and a
        /// failure surfaces as an exception whose message starts with the getter's name,
        /// get_OutputPath.
        /// </summary>
        private static string OutputPath
        {
            get
            {
                string appFolder = System.IO.Path.Combine(Paths.SettingsPath, "TNTEDILogging");
                try
                {
                    System.IO.Directory.CreateDirectory(appFolder);
                }
                catch (Exception)
                {
                    throw new Exception(MethodBase.GetCurrentMethod().Name + " Unable to create TNTEDILogging directory");
                }
                return appFolder;
            }
        }

        /// <summary>
        /// Both lists must be non-null because entries are added to them directly. Transaction
        /// types other than Send and Receive add nothing, and JSON sources are ignored in both
        /// cases.
        /// </summary>
        internal static void HandleSendRecieve(TransactionEventArgs e, ref List<string> debugInput, ref List<string> debugOutput)
        {
            switch (e.TransacationType)
            {
                case TransacationType.Send:
                    if (e.TransacationSource.ToUpper() == "JSON")
                    {
                    }
                    else if (!e.Transacation.StartsWith("<?xml") && !e.Transacation.ToUpper().StartsWith("<soap".ToUpper()))
                    {
                        var fsmsFormat = FormatFSMS(e.Transacation);
                        debugInput.Add(fsmsFormat);
                    }
                    else if (!e.Transacation.Contains("FSMSTransaction"))
                    {
                        var fsmsFormat = FormatFSMS(e.Transacation);
                        debugInput.Add(fsmsFormat);
                    }
                    break;

                // The same three tests apply here, but results go to debugOutput.
                case TransacationType.Receive:
                    if (e.TransacationSource.ToUpper() == "JSON")
                    {
                    }
                    else if (!e.Transacation.StartsWith("<?xml") && !e.Transacation.ToUpper().StartsWith("<soap".ToUpper()))
                    {
                        var fsmsFormat = FormatFSMS(e.Transacation);
                        debugOutput.Add(fsmsFormat);
                    }
                    else if (!e.Transacation.Contains("FSMSTransaction"))
                    {
                        var fsmsFormat = FormatFSMS(e.Transacation);
                        debugOutput.Add(fsmsFormat);
                    }
                    break;
            }
        }

        private static string FormatXml(string xmlString)
        {
            var doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(xmlString);

            var stringBuilder = new StringBuilder();
            var stringWriter = new StringWriter(stringBuilder);
            var xmlTextWriter = new XmlTextWriter(stringWriter) { Formatting = Formatting.Indented };

            doc.Save(xmlTextWriter);
            xmlTextWriter.Close();

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Inserts a CRLF after every second double quote, so each quoted value ends its line. For
        /// example, a="1" b="2" becomes a="1", a line break, then b="2" and a line break. An
        /// unpaired last quote gets no break.
        /// </summary>
        private static string FormatFSMS(string trans)
        {
            var buffer = "";
            var quoteCount = 0;
            foreach (var c in trans)
            {
                buffer += c;
                if (c == '"') quoteCount++;
                if (quoteCount == 2)
                {
                    buffer += "\r\n";
                    quoteCount = 0;
                }
            }
            return buffer;
        }
    }
}
