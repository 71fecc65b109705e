/*
 * Reads batch profile XML files from a folder and sorts them into rating, tracking and transit
 * profile lists, tallying accepted and skipped files in TotalInsertInfo. LoadBatchSettings empties
 * the three lists, then for each file whose name contains "profile.xml" it parses the text with
 * DynamicXMLParser, checks the SQL DSN and the referenced file path, and passes the parsed object
 * to the Get...Settings helper chosen by the profile name's prefix. Per-file messages and a
 * closing summary of the counters go into one CustomLogger, which is written out through
 * WriteToLog.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using PriraVik.Client.Infrastructure;
using PriraVik.Desktop.MIBEVIO.Batches;
using PriraVik.Desktop.MIBEVIO.Models;
using Paths = PriraVik.Desktop.MIBEVIO.Models.Paths;
using PriraVik.Desktop.MIBEVIO.Utilities;
using PriraVik.MIBEVIO.BusinessObjects.Models;
using Microsoft.Practices.Prism.Commands;

namespace PriraVik.Desktop.MIBEVIO.ViewModels
{
    public partial class MigrationUIViewModel : PopupViewModelBase, IMigrationUIViewModel
    {
        public List<MIBEVIO_BatchRateSettings> BatchRatingProfiles { get; set; }

        public List<MIBEVIO_BatchTransitSettings> BatchTransitProfiles { get; set; }

        public List<MIBEVIO_BatchTrackSettings> BatchTrackingProfiles { get; set; }

        /// <summary>
        /// These counters are only incremented here, never reset, so a second call adds onto the
        /// totals of the first.
        /// </summary>
        public ToolboxInserts TotalInsertInfo { get; set; }

        private void LoadBatchSettings(string fXCTdbPath)
        {
            CustomLogger customLogger = new CustomLogger();
            string xml = string.Empty;
            try
            {
                // Clearing first makes a reload replace the earlier profiles. If any list is null,
                // the outer catch handles the exception and nothing is loaded.
                BatchRatingProfiles.Clear();
                BatchTrackingProfiles.Clear();
                BatchTransitProfiles.Clear();
                DirectoryInfo directoryInfo = new DirectoryInfo(fXCTdbPath);
                FileInfo[] files = directoryInfo.GetFiles();
                foreach (FileInfo file in files)
                {
                    // This is a substring test, so names such as "Rating Xprofile.xml" or
                    // "profile.xml.bak" both match.
                    if (file.Name.Contains("profile.xml"))
                    {
                        // The path is joined by plain concatenation, so fXCTdbPath must end with a
                        // separator. For example, "C:\db" plus "a profile.xml" gives "C:\dba
                        // profile.xml".
                        using (StreamReader streamReader = new StreamReader(fXCTdbPath + file.Name))
                        {
                            xml = streamReader.ReadToEnd();
                        }
                        dynamic deObj = new DynamicXMLParser(xml);
                        MIBEVIO_BatchSettings mibeVio_BatchSettings = new MIBEVIO_BatchSettings();
                        // Only the first FilePath and SQLDSN values are read. A failure here is
                        // outside the inner try, so the outer catch ends the loop and skips every
                        // remaining file.
                        mibeVio_BatchSettings.FilePath = (string)deObj.FilePath[0].Value;
                        mibeVio_BatchSettings.SQLDSN = (string)deObj.SQLDSN[0].Value;
                        bool flag = Paths.IsFilePathValid(mibeVio_BatchSettings.FilePath);
                        try
                        {
                            // The DSN check comes first, so a profile that has a DSN counts as not
                            // migrated even when its file path is also invalid.
                            if (!string.IsNullOrWhiteSpace(mibeVio_BatchSettings.SQLDSN))
                            {
                                customLogger.LogMessages.Add(Environment.NewLine +
                                                             $"{DateTime.Now} - Batch DSN not migrated: {mibeVio_BatchSettings.SQLDSN}");
                                TotalInsertInfo.BatchDSNNotMigrated++;
                            }
                            else if (!flag)
                            {
                                customLogger.LogMessages.Add(Environment.NewLine +
                                                             "Batch File not found: " + mibeVio_BatchSettings.FilePath);
                                TotalInsertInfo.BatchFileNotFoundCount++;
                            }
                            else
                            {
                                // Names that start with none of the three prefixes fall through
                                // every branch and are neither added nor counted.
                                string text = DetermineProfileName(file);
                                // The trailing space is part of each prefix, so a name that is
                                // exactly "Rating" does not match.
                                if (text.StartsWith("Rating "))
                                {
                                    GetBatchRateSettings(deObj, mibeVio_BatchSettings.batchRate, text);
                                    BatchRatingProfiles.Add(mibeVio_BatchSettings.batchRate);
                                    TotalInsertInfo.BatchRateFileCount++;
                                }
                                else if (text.StartsWith("Tracking "))
                                {
                                    GetBatchTrackSettings(deObj, mibeVio_BatchSettings.batchTrack, text);
                                    BatchTrackingProfiles.Add(mibeVio_BatchSettings.batchTrack);
                                    TotalInsertInfo.BatchTrackFileCount++;
                                }
                                else if (text.StartsWith("Transit Times "))
                                {
                                    GetBatchTransitSettings(deObj, mibeVio_BatchSettings.batchTransit, text);
                                    BatchTransitProfiles.Add(mibeVio_BatchSettings.batchTransit);
                                    TotalInsertInfo.BatchTransitFileCount++;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // This catch logs the error and moves on to the next file. Counters
                            // already incremented for this file stay incremented.
                            customLogger.LogMessages.Add(Environment.NewLine + "Load Batch Settings error: " +
                                                         mibeVio_BatchSettings.FilePath + " ==> " + ex.Message.ToString());
                        }
                    }
                }
                // The summary reports the cumulative TotalInsertInfo values, not just the files
                // from this call.
                string item = $"{Environment.NewLine}{DateTime.Now}{Environment.NewLine}" +
                              $" Batch File paths not found = {this.TotalInsertInfo.BatchFileNotFoundCount}{Environment.NewLine}" +
                              $" Batch Rate files found = {this.TotalInsertInfo.BatchRateFileCount}{Environment.NewLine}" +
                              $" Batch Track files found = {this.TotalInsertInfo.BatchTrackFileCount}{Environment.NewLine}" +
                              $" Batch Transit files found = {this.TotalInsertInfo.BatchTransitFileCount}{Environment.NewLine}" +
                              $" Batch DSNs not migrated = {this.TotalInsertInfo.BatchDSNNotMigrated}{Environment.NewLine}";
                customLogger.LogMessages.Add(item);
                WriteToLog(customLogger.LogMessages);
            }
            catch (Exception ex)
            {
                // Only the stack trace is logged here, not the exception message. Messages already
                // collected for earlier files are written with it because they share the same
                // logger.
                customLogger
                    .LogMessages
                    .Add(Environment.NewLine + "LoadBatchSettings: " + ex.StackTrace.ToString());
                WriteToLog(customLogger.LogMessages);
            }
        }
    }
}
