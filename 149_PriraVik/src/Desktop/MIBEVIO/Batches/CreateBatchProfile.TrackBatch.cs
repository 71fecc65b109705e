/*
 * Turns one batch-tracking settings item into a saved batch integration plus one import mapping
 * that tells the importer which file to read and which source columns or fixed values feed each
 * tracking field. It first looks for an existing batch integration with the same name and stops if
 * one is found; otherwise it inserts the integration and uses the returned ID as the mapping's
 * parent. The mapping entries are then added in separate try blocks, so a failure in one group is
 * logged and the later groups still run. Finally the file format is attached and the mapping is
 * inserted.
 */
using PriraVik.DataHelper.ImportTemplate;
using PriraVik.DataHelper.Translation;
using PriraVik.MIBEVIO.BusinessObjects.Enums;
using PriraVik.MIBEVIO.BusinessObjects.Models;
using PriraVik.Integration.Business;
using PriraVik.Integration.Business.DataProviders;
using PriraVik.Desktop.MIBEVIO.Models;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PriraVik.Desktop.MIBEVIO.Batches
{
    public partial class CreateBatchProfile
    {
        /// <summary>
        /// Builds and saves the profile for itemTrack. It returns nothing, so a caller cannot tell
        /// whether a profile was created, skipped as a duplicate, or saved without its mapping.
        /// Both providers are resolved from _Container, which must already have registrations for
        /// them.
        /// </summary>
        internal void BuildTrackBatch(MIBEVIO_BatchTrackSettings itemTrack)
        {
            IIntegrationProvider integrationProvider = _Container.Resolve<IIntegrationProvider>();
            IIntegrationMappingProvider mappingProvider = _Container.Resolve<IIntegrationMappingProvider>();

            // Set only by the integration insert below, then used as the mapping's parent ID.
            int? integrationID = null;

            // Still null when passed to the lookup below; it is set only by the final mapping
            // insert, and that value is not returned to the caller.
            int? mappingID = null;

            string simpleSourcePath = itemTrack.FilePath;
            string batchProfileName = itemTrack.ToolboxBatchProfileName;
            // Built before the duplicate check, so it is dropped unused when the name already
            // exists. It has no group or user and its owner is "Global".
            PriraVik.Integration.Business.Integration integration = new PriraVik.Integration.Business.Integration
            {
                IntegrationType = IntegrationTypes.Batch,
                Name = batchProfileName,
                GroupID = null,
                UserID = null,
                Owner = "Global"
            };

            List<PriraVik.Integration.Business.Integration> integrations = integrationProvider.Get(mappingID, new List<int>(), true, IntegrationTypes.Batch);
            // Names are compared with ==, an exact and case-sensitive match, so "Daily" and
            // "daily" count as two different profiles.
            foreach (var itemInt in integrations)
            {
                if (itemInt.Name == batchProfileName)
                {
                    // Leaving here means nothing is inserted, neither integration nor mapping, and
                    // nothing is logged.
                    return;
                }
            }
            //this is where the batch/profile is saved
            integrationID = integrationProvider.Insert(integration);

            // The mapping is tied to the integration through the ID returned by the insert above.
            IntegrationChildMapping mapping = new IntegrationChildMapping();
            mapping.Description = "Cust. Tools Profile: " + batchProfileName;
            mapping.Description = batchProfileName;
            mapping.IntegrationParentID = integrationID;
            // The mapping type is chosen in priority order: a SPOD download with a nonempty path,
            // then a tracking-number search, then every other search type as by-reference. For
            // example, DownloadSPOD true with an empty SPODPath skips the first branch and falls
            // through to the search-type test.
            if (itemTrack.DownloadSPOD && itemTrack.SPODPath != string.Empty)
            {
                mapping.MappingName = _BatchTrackSPODType;
                mapping.MappingTypeGUID = "TrackSPOD-A1EF57AE3892";
            }
            else if (itemTrack.SearchType == TrackingType.TRACKING_NUMBER_OR_DOORTAG)
            {
                mapping.MappingName = _BatchTrackRequestType;
                mapping.MappingTypeGUID = "Tracking43A3ECC8-088A-4425-9FE4-360163C3B46D";
            }
            else
            {
                mapping.MappingName = _BatchTrackByReferenceType;
                mapping.MappingTypeGUID = "TrackReference-BA139CDD9E39";
            }
            mapping.MappingType = ImportExport.Import;
            // ModifyDate is local time, not UTC.
            mapping.ModifyDate = DateTime.Now;
            // The unique ID set below is "MIBEVIOMerge_" followed by the first 20 of the 32 hex
            // digits of a new GUID with its hyphens removed, 33 characters in all, so it differs
            // on every call.
            mapping.ParentDescription = integration.Name;
            //create a GUID for the Mapping UniqueID.
            mapping.MappingUniqueID = "MIBEVIOMerge_" + Guid.NewGuid().ToString().Replace("-", "").Substring(0, 20);

            mapping.Mapping = new IntegrationMappingTemplate();
            mapping.Mapping.ImportMappings = new List<ImportMapping>();
            // mappingCollection is the same list instance that mapping.Mapping holds, so each Add
            // below goes straight into the mapping that is saved at the end.
            List<ImportMapping> mappingCollection = mapping.Mapping.ImportMappings;

            // Log is shared by every catch block below. columnNames is reloaded right before each
            // use rather than kept between blocks.
            CustomLogger Log = new CustomLogger();
            List<string> columnNames = new List<string>();

            try
            {
                // A fixed default date takes precedence. Without one, a ship-date column is mapped
                // only when SearchDate is nonblank and the search is not by tracking number, so a
                // tracking-number profile gets a ship date only from the default.
                if (itemTrack.DefaultDateEnabled)
                {
                    // The default date is stored as text in DefaultValue instead of being read
                    // from a file column.
                    mappingCollection.Add(new ImportMapping()
                    {
                        DestinationDescription = "⇒ Estimated Ship Date",
                        DestinationPath = "->ShipDate",
                        DestinationTypeString = "System.DateTime",
                        Source = new TranslationMapping() { DefaultValue = itemTrack.DefaultDate.ToString() },
                        UniqueMappingID = Guid.NewGuid().ToString()
                    });
                }
                else
                {
                    if (!string.IsNullOrWhiteSpace(itemTrack.SearchDate))
                    {
                        if (itemTrack.SearchType != TrackingType.TRACKING_NUMBER_OR_DOORTAG)
                        {
                            if (itemTrack.ColumnHeaders)
                            {
                                // SearchDate holds a zero-based position in columnNames. With
                                // names ["TrackNo", "ShipDate"] and SearchDate "1", the source is
                                // "SimpleSource⇒ShipDate". A position past the end makes
                                // ElementAtOrDefault return null, which leaves just
                                // "SimpleSource⇒". Non-numeric text makes Convert.ToInt32 throw;
                                // the catch below logs it and no ship-date entry is added.
                                columnNames = DetermineColumnNames(itemTrack);
                                mappingCollection.Add(new ImportMapping()
                                {
                                    DestinationDescription = "⇒ Estimated Ship Date",
                                    DestinationPath = "->ShipDate",
                                    DestinationTypeString = "System.DateTime",
                                    Source = new TranslationMapping()
                                    {
                                        MappedColumn = new DataColumn()
                                        {
                                            Manipulations = new ManipulateData(),
                                            SourceColumnName = "SimpleSource⇒" + columnNames.ElementAtOrDefault(Convert.ToInt32(itemTrack.SearchDate))
                                        }
                                    },
                                    UniqueMappingID = Guid.NewGuid().ToString()
                                });
                            }
                            else
                            {
                                // Without headers the source column is named "SimpleSource⇒Column"
                                // plus whatever DetermineIndex returns for SearchDate with 1 as
                                // its second argument.
                                mappingCollection.Add(new ImportMapping()
                                {
                                    DestinationDescription = "⇒ Estimated Ship Date",
                                    DestinationPath = "->ShipDate",
                                    DestinationTypeString = "System.DateTime",
                                    Source = new TranslationMapping()
                                    {
                                        MappedColumn = new DataColumn()
                                        {
                                            Manipulations = new ManipulateData(),
                                            SourceColumnName = "SimpleSource⇒Column" + DetermineIndex(itemTrack.SearchDate, 1)
                                        }
                                    },
                                    UniqueMappingID = Guid.NewGuid().ToString()
                                });
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // The error is logged under this label and execution continues with the next
                // group, so the mapping is saved without a ship-date entry.
                Logger(itemTrack, Log, ex, " BuildTrack-ShipDate: ");
            }

            try
            {
                // This block and the SPOD block below both need DefaultThirdPartyAccount with a
                // nonempty account. One requires DownloadSPOD false and the other requires it
                // true, so at most one account-number entry is added.
                if (itemTrack.DefaultThirdPartyAccount && itemTrack.ThirdPartyAccount != string.Empty)
                {
                    if (!itemTrack.DownloadSPOD)
                    {
                        // The account number itself is placed in SourceColumnName, not a header
                        // name or a column index.
                        mappingCollection.Add(new ImportMapping()
                        {
                            DestinationDescription = "⇒ Account Number",
                            DestinationPath = "->AccountNumber",
                            DestinationTypeString = "System.String",
                            Source = new TranslationMapping()
                            {
                                MappedColumn = new DataColumn()
                                {
                                    Manipulations = new ManipulateData(),
                                    SourceColumnName = itemTrack.ThirdPartyAccount
                                }
                            },
                            UniqueMappingID = Guid.NewGuid().ToString()
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                Logger(itemTrack, Log, ex, " BuildTrack-AccountNumber by Ref: ");
            }
            try
            {
                // This is the same test that chose the SPOD mapping type above, so every SPOD-type
                // mapping gets a download-folder entry and no other type does.
                if (itemTrack.DownloadSPOD && itemTrack.SPODPath != string.Empty)
                {
                    mappingCollection.Add(new ImportMapping()
                    {
                        DestinationDescription = "⇒ Download Folder",
                        DestinationPath = "->Path",
                        DestinationTypeString = "System.String",
                        Source = new TranslationMapping()
                        {
                            MappedColumn = new DataColumn()
                            {
                                Manipulations = new ManipulateData(),
                                SourceColumnName = itemTrack.SPODPath
                            }
                        },
                        UniqueMappingID = Guid.NewGuid().ToString()
                    });
                    // With SPOD the account entry uses a different description but the same
                    // "->AccountNumber" destination as the non-SPOD block above.
                    if (itemTrack.DefaultThirdPartyAccount && itemTrack.ThirdPartyAccount != string.Empty)
                    {
                        mappingCollection.Add(new ImportMapping()
                        {
                            DestinationDescription = "⇒ Account Number / SPOD Group Number",
                            DestinationPath = "->AccountNumber",
                            DestinationTypeString = "System.String",
                            Source = new TranslationMapping()
                            {
                                MappedColumn = new DataColumn()
                                {
                                    Manipulations = new ManipulateData(),
                                    SourceColumnName = itemTrack.ThirdPartyAccount
                                }
                            },
                            UniqueMappingID = Guid.NewGuid().ToString()
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                Logger(itemTrack, Log, ex, " BuildTrack-SPOD Download Path & Acct#: ");
            }

            try
            {
                // Scan details are set to "True" whenever scans are requested. "False" is written
                // only for non-SPOD profiles, so a SPOD profile without scans gets no scan-details
                // entry at all.
                if (itemTrack.TrackingScans)
                {
                    mappingCollection.Add(new ImportMapping()
                    {
                        DestinationDescription = "⇒ Scan Details",
                        DestinationPath = "->DetailScans",
                        DestinationTypeString = "System.Boolean",
                        Source = new TranslationMapping()
                        {
                            DefaultValue = "True"
                        },
                        UniqueMappingID = Guid.NewGuid().ToString()
                    });
                }
                else
                {
                    if (!itemTrack.DownloadSPOD)
                    {
                        mappingCollection.Add(new ImportMapping()
                        {
                            DestinationDescription = "⇒ Scan Details",
                            DestinationPath = "->DetailScans",
                            DestinationTypeString = "System.Boolean",
                            Source = new TranslationMapping()
                            {
                                DefaultValue = "False"
                            },
                            UniqueMappingID = Guid.NewGuid().ToString()
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                Logger(itemTrack, Log, ex, " BuildTrack-ScanDetails: ");
            }

            try
            {
                // The search-key entry is added for every profile, SPOD ones included. Free-form
                // reference and RMA searches map a Reference column plus a fixed day range. All
                // other types map a Tracking Number column.
                if (itemTrack.ColumnHeaders)
                {
                    if (itemTrack.SearchType == TrackingType.FREE_FORM_REFERENCE ||
                        itemTrack.SearchType == TrackingType.RETURN_MATERIALS_AUTHORIZATION
                        )
                    {
                        // SearchValue uses the same zero-based lookup as SearchDate above. An
                        // out-of-range position gives "SimpleSource⇒", and non-numeric text throws
                        // into the catch below.
                        columnNames = DetermineColumnNames(itemTrack);
                        mappingCollection.Add(new ImportMapping()
                        {
                            DestinationDescription = "⇒ Reference",
                            DestinationPath = "->Reference",
                            DestinationTypeString = "System.String",
                            Source = new TranslationMapping()
                            {
                                MappedColumn = new DataColumn()
                                {
                                    Manipulations = new ManipulateData(),
                                    SourceColumnName = "SimpleSource⇒" + columnNames.ElementAtOrDefault(Convert.ToInt32(itemTrack.SearchValue))
                                }
                            },
                            UniqueMappingID = Guid.NewGuid().ToString()
                        });
                        // The day range is always the fixed text "FIFTEEN". Its destination type
                        // is given only as a type-name string.
                        mappingCollection.Add(new ImportMapping()
                        {
                            DestinationDescription = "⇒Search Day Range",
                            DestinationPath = "->TrackingRange",
                            DestinationTypeString = "PriraVik.Desktop.Tracking.Models.Days",
                            Source = new TranslationMapping()
                            {
                                DefaultValue = "FIFTEEN"
                            },
                            UniqueMappingID = Guid.NewGuid().ToString()
                        });
                    }
                    else
                    {
                        // Same header lookup as the reference branch, but the entry goes to the
                        // tracking-number destination.
                        columnNames = DetermineColumnNames(itemTrack);
                        mappingCollection.Add(new ImportMapping()
                        {
                            DestinationDescription = "⇒ Tracking Number",
                            DestinationPath = "->TrackingNumber",
                            DestinationTypeString = "System.String",
                            Source = new TranslationMapping()
                            {
                                MappedColumn = new DataColumn()
                                {
                                    Manipulations = new ManipulateData(),
                                    SourceColumnName = "SimpleSource⇒" + columnNames.ElementAtOrDefault(Convert.ToInt32(itemTrack.SearchValue))
                                }
                            },
                            UniqueMappingID = Guid.NewGuid().ToString()
                        });
                    }
                }
                else
                {
                    // The no-header branches build the column name from DetermineIndex on
                    // SearchValue, mirroring the ship-date case.
                    if (itemTrack.SearchType == TrackingType.FREE_FORM_REFERENCE ||
                        itemTrack.SearchType == TrackingType.RETURN_MATERIALS_AUTHORIZATION
                        )
                    {
                        mappingCollection.Add(new ImportMapping()
                        {
                            DestinationDescription = "⇒ Reference",
                            DestinationPath = "->Reference",
                            DestinationTypeString = "System.String",
                            Source = new TranslationMapping()
                            {
                                MappedColumn = new DataColumn()
                                {
                                    Manipulations = new ManipulateData(),
                                    SourceColumnName = "SimpleSource⇒Column" + DetermineIndex(itemTrack.SearchValue, 1)
                                }
                            },
                            UniqueMappingID = Guid.NewGuid().ToString()
                        });
                        mappingCollection.Add(new ImportMapping()
                        {
                            DestinationDescription = "⇒Search Day Range",
                            DestinationPath = "->TrackingRange",
                            DestinationTypeString = "PriraVik.Desktop.Tracking.Models.Days",
                            Source = new TranslationMapping()
                            {
                                DefaultValue = "FIFTEEN"
                            },
                            UniqueMappingID = Guid.NewGuid().ToString()
                        });
                    }
                    else
                    {
                        mappingCollection.Add(new ImportMapping()
                        {
                            DestinationDescription = "⇒ Tracking Number",
                            DestinationPath = "->TrackingNumber",
                            DestinationTypeString = "System.String",
                            Source = new TranslationMapping()
                            {
                                MappedColumn = new DataColumn()
                                {
                                    Manipulations = new ManipulateData(),
                                    SourceColumnName = "SimpleSource⇒Column" + DetermineIndex(itemTrack.SearchValue, 1)
                                }
                            },
                            UniqueMappingID = Guid.NewGuid().ToString()
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                // If this block fails, the saved mapping has no search-key entry at all.
                Logger(itemTrack, Log, ex, " BuildTrack-Reference/Trk#: ");
            }

            //Overview / Import Format
            SimpleImportFile importFile = new SimpleImportFile();
            // The file format is copied field by field from the settings and is always marked
            // enabled. The file name is the FilePath read at the start.
            importFile.ColumnHeaders = itemTrack.ColumnHeaders;
            importFile.DefaultFileName = simpleSourcePath;
            importFile.Delimiter = itemTrack.Delimnter;
            importFile.Enabled = true;
            importFile.ExcelVersion = itemTrack.xlsVersion;
            // ExcelFile decides the type; any profile that is not Excel is saved as delimited.
            if (itemTrack.ExcelFile)
                importFile.FileType = ImportFileType.Excel;
            else
                importFile.FileType = ImportFileType.Delimited;
            // This line sits outside every try block. An exception raised here reaches the caller
            // after the integration has already been inserted, and no mapping is saved.
            importFile.Qualifier = itemTrack.Qualifier.ToUpper();
            importFile.WorkSheetName = itemTrack.WorksheetName;
            mapping.SimpleFileFormat = importFile;

            try
            {
                // If this insert fails, the integration record saved above has no mapping. The
                // next call with the same name then finds that integration and returns before
                // adding one. The exception is written to the migration log, not rethrown.
                mappingID = mappingProvider.Insert(mapping);
            }
            catch (Exception ex)
            {
                string sex = ex.Message;
                // The method then returns normally, so the caller sees no failure and mappingID
                // stays null.
                Logger(itemTrack, Log, ex, " BuildTrack-MappingInsert: ");
            }
        }
    }

}
