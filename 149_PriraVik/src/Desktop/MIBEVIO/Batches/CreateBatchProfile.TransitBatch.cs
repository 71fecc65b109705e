/*
 * Builds and stores an import mapping for a batch transit-time profile, and has one-time helpers
 * that export field lists and existing import mappings to files under C:\MIBEVIO.
 * BuildTransitBatch reads a settings object, stops if a batch profile with the same name exists,
 * inserts a new parent integration, and then fills one child mapping with ImportMapping entries.
 * Each destination field is either a fixed default or a source column from the user's Excel or
 * delimited file. Each group of entries sits in its own try block, so a failure is logged and the
 * remaining fields are still added. The mapping is inserted last, together with its file-format
 * settings. The private helpers resolve column names and values from the source file and append
 * failures to the migration log. They come in overloads for the rate, track and transit settings
 * types.
 */
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure;
using PriraVik.DataHelper.ImportTemplate;
using PriraVik.DataHelper.Translation;
using LogicItem = PriraVik.DataHelper.Translation.LogicItem;
using PriraVik.Desktop.MIBEVIO.Models;
using Paths = PriraVik.Desktop.MIBEVIO.Models.Paths;
using PriraVik.MIBEVIO.BusinessObjects.Enums;
using PriraVik.MIBEVIO.BusinessObjects.Models;
using PriraVik.Integration.Business;
using PriraVik.Integration.Business.DataProviders;
using PriraVik.Rating.BusinessObjects.Models;
using Unity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using DataColumn = PriraVik.DataHelper.Translation.DataColumn;

namespace PriraVik.Desktop.MIBEVIO.Batches
{
    public partial class CreateBatchProfile
    {

        #region  One Time Items

        /// <summary>
        /// One-time helper that writes a tab-separated field list for each batch type, named by its
        /// full type name, under C:\MIBEVIO. That folder must already exist, or StreamWriter throws.
        /// </summary>
        public void OutputMappingList()
        {
            // The four batch type names are written one after another, so one file is produced per
            // type. An exception on any of them stops the ones after it.
            OutputMappingObject(_BatchRateTransitType);
            OutputMappingObject(_BatchTrackByReferenceType);
            OutputMappingObject(_BatchTrackRequestType);
            OutputMappingObject(_BatchTrackSPODType);
        }

        /// <summary>
        /// Resolves the named type, collects its fields through ObjectsToFields.GetFields, and
        /// writes one tab-separated line per field below a header row.
        /// </summary>
        public void OutputMappingObject(string s)
        {
            // Only path2, the ".txt" form of this name, is opened for writing.
            string path = @"C:\MIBEVIO\FieldList_" + s + @".XML";
            string path2 = path.Replace(".XML", ".txt");
            // GetTypes.ReturnType turns the type name string into a Type, which GetFields then
            // walks.
            Type t = GetTypes.ReturnType(s);
            List<Field> fields = new List<Field>();
            // The list is passed by ref and filled in place, so fields holds every collected field
            // once this call returns.
            PriraVik.DataHelper.ImportTemplate.ObjectsToFields.GetFields(t, "", ref fields, "", true);

            using (System.IO.StreamWriter file =
                    new System.IO.StreamWriter(path2))
            {
                // The header names four tab-separated columns: Description, FieldPath, Type and
                // Enumerated.
                file.WriteLine("Description" + "\t" + "FieldPath" + "\t" + "Type" + "\t" + "Enumerated");
                foreach (var f in fields)
                {
                    file.WriteLine(f.Description + "\t" + f.FieldPath + f.FieldType.ToString() + "\t" + f.EnumeratedValue.ToString());
                }
            }
        }

        /// <summary>
        /// Writes the field lists first, then serializes every Rate import mapping to XML in
        /// C:\MIBEVIO. Each file name is the DatabaseID followed directly by the MappingName.
        /// </summary>
        public void SerializeExistingItems()
        {
            // The field-list files are written before any mapping is read, so the same run leaves
            // both kinds of output in the folder.
            OutputMappingList();

            string path = @"C:\MIBEVIO\";
            // Both providers come from the Unity container held in _Container, so that container
            // must be set up before this runs.
            IIntegrationProvider IntegrationProvider = _Container.Resolve<IIntegrationProvider>();
            IIntegrationMappingProvider MappingProvider = _Container.Resolve<IIntegrationMappingProvider>();

            // The parameterless Get is used here, so integrations of every type are fetched and
            // then filtered inside the loop.
            List<PriraVik.Integration.Business.Integration> ints = IntegrationProvider.Get();

            foreach (PriraVik.Integration.Business.Integration i in ints)
            {
                // GetMappings lists the child mappings of one integration by its database id. Each
                // entry is then fetched again by id before it is used.
                var Maps = MappingProvider.GetMappings(i.DatabaseID.Value);
                foreach (IntegrationChildMapping mapping in Maps)
                {
                    // The mapping fetched by id is the one that gets tested and serialized, not
                    // the list entry.
                    IntegrationChildMapping im = MappingProvider.Get(mapping.DatabaseID.Value);
                    // Only mappings of type Import whose parent integration is a Batch integration
                    // are written. Other combinations are skipped without output.
                    if (im.MappingType == PriraVik.Integration.Business.ImportExport.Import && i.IntegrationType == PriraVik.Integration.Business.IntegrationTypes.Batch)
                    {
                        using (System.IO.StreamWriter file =
                            new System.IO.StreamWriter(path + im.DatabaseID.ToString() + im.MappingName + ".XML"))
                        {
                            // The serializer is built from the runtime type of the mapping, so a
                            // derived mapping type is serialized with all of its own members.
                            System.Xml.Serialization.XmlSerializer serialize = new System.Xml.Serialization.XmlSerializer(im.GetType());
                            serialize.Serialize(file, im);
                        }
                    }
                }
            }


        }
        #endregion

        #region Batch Creation TTIT
        /// <summary>
        /// Creates a new global batch integration named after ToolboxBatchProfileName, plus one
        /// import child mapping that routes the source file's columns into transit-time shipment
        /// fields. Nothing is created if a batch profile with that name already exists.
        /// </summary>
        internal void BuildTransitBatch(MIBEVIO_BatchTransitSettings itemTransit)
        {
            // The integration provider handles the parent profile, and the mapping provider
            // handles the child mapping that holds the field routes.
            IIntegrationProvider IntegrationProvider = _Container.Resolve<IIntegrationProvider>();
            IIntegrationMappingProvider MappingProvider = _Container.Resolve<IIntegrationMappingProvider>();
            int? x = null;
            int? key = null;
            string FilePath = itemTransit.FilePath;

            string profileName = itemTransit.ToolboxBatchProfileName;

            // The parent profile is owned by "Global" and has no group or user, so it is not tied
            // to one account.
            PriraVik.Integration.Business.Integration Profile = new PriraVik.Integration.Business.Integration();
            Profile.IntegrationType = PriraVik.Integration.Business.IntegrationTypes.Batch;
            Profile.Name = profileName;
            Profile.GroupID = null;
            Profile.UserID = null;
            Profile.Owner = "Global";

            // Fetches the existing Batch integrations so that the new name can be checked against
            // them before anything is inserted.
            List<PriraVik.Integration.Business.Integration> P = IntegrationProvider.Get(null, new List<int>(), true, PriraVik.Integration.Business.IntegrationTypes.Batch);
            foreach (PriraVik.Integration.Business.Integration p in P)
            {
                // The names must match exactly, with case respected. On a match the method returns
                // before any insert, so running it again for the same name adds nothing.
                if (p.Name == profileName)
                    return;
            }

            // The id returned for the new profile is stored in key and becomes the mapping's
            // IntegrationParentID, which ties the child mapping to this profile.
            key = IntegrationProvider.Insert(Profile);
            IntegrationChildMapping Mapping = new IntegrationChildMapping();
            Mapping.Description = "Cust. Tools Profile: " + profileName;
            Mapping.Description = profileName;
            // If the profile insert returns null, the mapping is still built with a null parent
            // id.
            Mapping.IntegrationParentID = key;
            // The mapping name is the transit batch type name, the same value OutputMappingList
            // uses for its transit field list.
            Mapping.MappingName = _BatchRateTransitType;
            Mapping.MappingType = PriraVik.Integration.Business.ImportExport.Import;
            Mapping.ModifyDate = DateTime.Now;
            Mapping.ParentDescription = Profile.Name;
            // Every transit mapping built here gets this same fixed type GUID. The per-mapping
            // uniqueness comes from MappingUniqueID instead.
            Mapping.MappingTypeGUID = "BatchTransitTimes_ID_20151104";
            // Gives a 20-character hex tail after the prefix, taken from a Guid with its dashes
            // removed, for example "MIBEVIOMerge_" followed by 20 hex digits.
            Mapping.MappingUniqueID = "MIBEVIOMerge_" + Guid.NewGuid().ToString().Replace("-", "").Substring(0, 20);
            // A new template and empty list are created here. Every entry below is added through
            // the ims alias, which refers to this same list.
            Mapping.Mapping = new IntegrationMappingTemplate();
            Mapping.Mapping.ImportMappings = new List<ImportMapping>();

            // ims is the same list object as Mapping.Mapping.ImportMappings, so each Add changes
            // the mapping that is inserted at the end.
            List<ImportMapping> ims = Mapping.Mapping.ImportMappings;

            // The header list is read again in each block that needs it, instead of being cached,
            // so each of those blocks opens the source file again.
            List<string> ColumnNamesList = new List<string>();
            // A single logger instance collects every failure message for this build. Each Logger
            // call adds to its list.
            CustomLogger customLog = new CustomLogger();

            // Sender ZIP comes from one of three sources: a fixed default, a header-named column,
            // or a numbered column.
            try
            {
                // When a default sender is enabled, the ZIP is a constant taken from the settings,
                // and the file's columns are not read.
                if (itemTransit.DefaultSenderEnabled)
                {

                    ims.Add(new ImportMapping
                    {
                        DestinationDescription = "Shipment ⇒ Sender ⇒ Zip",
                        DestinationPath = "->Shipment->Sender->Zip",
                        DestinationTypeString = "System.String",
                        Source = new TranslationMapping
                        {
                            DefaultValue = itemTransit.DefaultSenderZip
                        },
                        UniqueMappingID = Guid.NewGuid().ToString()
                    });
                }
                else
                {
                    {
                        if (itemTransit.ColumnHeaders)
                        {
                            // The column index setting is zero-based. For example, SenderZip "1"
                            // with headers [Zip, SZip, RZip] gives "SimpleSource⇒SZip". An index
                            // past the end gives null, so the name is just the prefix. A
                            // non-numeric setting makes Convert.ToInt32 throw, and the exception
                            // is logged below.
                            ColumnNamesList = DetermineColumnNames(itemTransit);
                            ims.Add(new ImportMapping
                            {
                                DestinationDescription = "Shipment ⇒ Sender ⇒ Zip",
                                DestinationPath = "->Shipment->Sender->Zip",
                                DestinationTypeString = "System.String",
                                Source = new TranslationMapping
                                {
                                    MappedColumn = new DataColumn
                                    {
                                        Manipulations = new ManipulateData(),
                                       
                                        SourceColumnName = "SimpleSource⇒"  + ColumnNamesList.ElementAtOrDefault(Convert.ToInt32(itemTransit.SenderZip)),
                                      
                                    }

                                },
                                UniqueMappingID = Guid.NewGuid().ToString()
                            });
                        }
                        else
                        {

                            // Without headers the columns are numbered from one. DetermineIndex
                            // adds 1 to the zero-based setting, so SenderZip "1" becomes
                            // "SimpleSource⇒Column2".
                            ims.Add(new ImportMapping
                            {
                                DestinationDescription = "Shipment ⇒ Sender ⇒ Zip",
                                DestinationPath = "->Shipment->Sender->Zip",
                                DestinationTypeString = "System.String",
                                Source = new TranslationMapping
                                {
                                    MappedColumn = new DataColumn
                                    {
                                        Manipulations = new ManipulateData(),
                                        SourceColumnName = "SimpleSource⇒Column" + DetermineIndex(itemTransit.SenderZip,1)
                                    }

                                },
                                UniqueMappingID = Guid.NewGuid().ToString()
                            });
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // The message goes to the migration log, and building continues with the next
                // field group.
                Logger(itemTransit, customLog, ex, " BuildTransit-SenderZip: ");
            }
            // Fixed values: the recipient country is always "US", and the ground, home delivery
            // and domestic express service types are always shown, whatever the settings say.
            try
            {
                //Shipment->Recipient->Country "US"
                ims.Add(new ImportMapping
                {
                    DestinationDescription = "Shipment ⇒ Recipient ⇒ Country",
                    DestinationPath = "->Shipment->Recipient->Country",
                    DestinationTypeString = "System.String",
                    Source = new TranslationMapping
                    {
                        DefaultValue = "US"

                    },
                    UniqueMappingID = Guid.NewGuid().ToString()
                });

                //BatchDisplayedServiceTypes->GroundVisible = true
                ims.Add(new ImportMapping
                {
                    DestinationDescription = "Display Service Types ⇒ Display Ground",
                    DestinationPath = "->BatchDisplayedServiceTypes->GroundVisible",
                    DestinationTypeString = "System.Boolean",
                    Source = new TranslationMapping
                    {
                        DefaultValue = "True"

                    },
                    UniqueMappingID = Guid.NewGuid().ToString()
                });
                //BatchDisplayedServiceTypes->HomeDeliveryVisible = true
                ims.Add(new ImportMapping
                {
                    DestinationDescription = "Display Service Types ⇒ Display Home Delivery",
                    DestinationPath = "->BatchDisplayedServiceTypes->HomeDeliveryVisible",
                    DestinationTypeString = "System.Boolean",
                    Source = new TranslationMapping
                    {
                        DefaultValue = "True"

                    },
                    UniqueMappingID = Guid.NewGuid().ToString()
                });
                //BatchDisplayedServiceTypes->DomesticExpressVisible = true
                ims.Add(new ImportMapping
                {
                    DestinationDescription = "Display Service Types ⇒ Display Domestic Express",
                    DestinationPath = "->BatchDisplayedServiceTypes->DomesticExpressVisible",
                    DestinationTypeString = "System.Boolean",
                    Source = new TranslationMapping
                    {
                        DefaultValue = "True"

                    },
                    UniqueMappingID = Guid.NewGuid().ToString()
                });

            }
            catch (System.Exception ex)
            {
                Logger(itemTransit, customLog, ex, " BuildTransit-RecipientCountry: ");



            }
            // Shipment->Recipient->Zip "excel zip"
            try
            {
                // A blank RecipientZip setting adds no recipient ZIP entry at all. When it is set,
                // the column name is built the same way as for sender ZIP.
                if (!String.IsNullOrWhiteSpace(itemTransit.RecipientZip))
                {

                    if (itemTransit.ColumnHeaders)
                    {
                        // The header list is read from the file again here, because this block
                        // does not use the list from the sender block.
                        ColumnNamesList = DetermineColumnNames(itemTransit);
                        ims.Add(new ImportMapping
                        {
                            DestinationDescription = "Shipment ⇒ Recipient ⇒ Zip ",
                            DestinationPath = "->Shipment->Recipient->Zip",
                            DestinationTypeString = "System.String",
                            Source = new TranslationMapping
                            {
                                MappedColumn = new DataColumn
                                {
                                    Manipulations = new ManipulateData(),
                                    SourceColumnName = "SimpleSource⇒" + ColumnNamesList.ElementAtOrDefault(Convert.ToInt32(itemTransit.RecipientZip))
                                }

                            },
                            UniqueMappingID = Guid.NewGuid().ToString()
                        });


                    }
                    else
                    {
                        {
                            // Example: RecipientZip "0" gives DetermineIndex("0",1) = 1, so the
                            // source is "SimpleSource⇒Column1".
                            ims.Add(new ImportMapping
                            {
                                DestinationDescription = "Shipment ⇒ Recipient ⇒ Zip ",
                                DestinationPath = "->Shipment->Recipient->Zip",
                                DestinationTypeString = "System.String",
                                Source = new TranslationMapping
                                {
                                    MappedColumn = new DataColumn
                                    {
                                        Manipulations = new ManipulateData(),
                                        SourceColumnName = "SimpleSource⇒Column" + DetermineIndex(itemTransit.RecipientZip,1)
                                    }

                                },
                                UniqueMappingID = Guid.NewGuid().ToString()
                            });
                        }
                    }
                }
            }

            catch (System.Exception ex)
            {
                Logger(itemTransit, customLog, ex, " BuildTranist-RecipientZip: ");


            }

            //Shipment->Recipient->Residential "true" || "false"
            try
            {
                // Residential is set in one of three ways: a fixed True for Residential, a fixed
                // False for Commerical, or logic that tests the values of a file column.
                if (itemTransit.DefaultResidentialStatus == ResidentialStatusType.Residential)
                {

                    ims.Add(new ImportMapping
                    {
                        DestinationDescription = "Shipment ⇒ Recipient ⇒ Residential Flag",
                        DestinationPath = "->Shipment->Recipient->IsResidential",
                        DestinationTypeString = "System.Boolean",
                        Source = new TranslationMapping
                        {
                            DefaultValue = "True"

                        },
                        UniqueMappingID = Guid.NewGuid().ToString()
                    });
                }
                else if (itemTransit.DefaultResidentialStatus == ResidentialStatusType.Commerical)
                {
                    // The Commerical branch writes "False" in the same shape that the Residential
                    // branch uses for "True".
                    ims.Add(new ImportMapping
                    {
                        DestinationDescription = "Shipment ⇒ Recipient ⇒ Residential Flag",
                        DestinationPath = "->Shipment->Recipient->IsResidential",
                        DestinationTypeString = "System.Boolean",
                        Source = new TranslationMapping
                        {
                            DefaultValue = "False"

                        },
                        UniqueMappingID = Guid.NewGuid().ToString()
                    });


                }
                else
                {
                    // When neither default applies and no residential column is set, no
                    // IsResidential entry is added.
                    if (!String.IsNullOrWhiteSpace(itemTransit.Residential))
                    {
                        // The converter reads the column's values and turns them into a
                        // dictionary. Only its keys are used below, as the values to match.
                        BatchConvert residentialConvert = new BatchConvert();
                        string residentialColumnName = string.Empty;
                        if (itemTransit.ColumnHeaders)
                        {
                            // The header list is read again first, and the column name is built
                            // from it. An index past the end gives null, and the name becomes just
                            // "SimpleSource⇒".
                            ColumnNamesList = DetermineColumnNames(itemTransit);
                            residentialColumnName = "SimpleSource⇒" + ColumnNamesList.ElementAtOrDefault(Convert.ToInt32(itemTransit.Residential));
                            residentialConvert.conversionColumnName = ColumnNamesList.ElementAtOrDefault(Convert.ToInt32(itemTransit.Residential));

                            // The column is read by header name for Excel and by position for
                            // delimited files. idx is the same zero-based setting used to pick the
                            // header.
                            residentialConvert.custValues = GetColumnValues(itemTransit, residentialConvert.conversionColumnName, Convert.ToInt32(itemTransit.Residential));
                            // The converted dictionary is stored on the converter. The loop below
                            // then reads it from there.
                            residentialConvert.dictValueConverted = residentialConvert.BatchConvertResidential(residentialConvert.custValues, itemTransit);
                        }
                        else
                            residentialColumnName = "SimpleSource⇒Column" + DetermineIndex(itemTransit.Residential, 1);

                        // All conditions go into one combined statement. It yields "true" when any
                        // of its items matches.
                        LogicCombinedStatement temp1 = new
                                                    LogicCombinedStatement();
                        List<LogicCombinedStatement> logic1 = new
                                                    List<LogicCombinedStatement>();

                        // One Contains test is added per dictionary key, joined by Or. For
                        // example, keys "Y" and "RES" make the field true when the cell contains
                        // either one.
                        foreach (KeyValuePair<string, string> kvp in residentialConvert.dictValueConverted)
                        {
                            temp1.Items.Add(new LogicItem
                            {
                                JoinCondition = JoinOperation.Or,
                                Column = new DataColumn()
                                {
                                    Manipulations = new ManipulateData(),
                                    SourceColumnName = residentialColumnName
                                },
                                ComparisonOperator = LogicComparisons.Contains,
                                ComparisonValue = kvp.Key,
                                UniqueID = new Guid().ToString()
                            });
                        }

                        // The true result is a bare ImportMapping holding only the default "true".
                        // It has no destination, because it only supplies the value.
                        temp1.TrueReturnDataColumn =
                               new ImportMapping
                               {
                                   Source = new TranslationMapping
                                   {
                                       DefaultValue = "true"
                                   }
                               };
                        logic1.Add(temp1);
                        // If no statement matches, FailureReturnDataColumn supplies "false", so
                        // IsResidential always gets a boolean value.
                        ims.Add(new ImportMapping
                        {
                            DestinationDescription = "Shipment ⇒ Recipient ⇒ Residential Flag",
                            DestinationPath = "->Shipment->Recipient->IsResidential",
                            DestinationTypeString = "System.Boolean",
                            Source = new TranslationMapping
                            {
                                LogicItem = new LogicStatements
                                {
                                    FailureReturnDataColumn = new ImportMapping
                                    {
                                        Source = new TranslationMapping
                                        {
                                            DefaultValue = "false"
                                        }
                                    },
                                    Statements = logic1
                                }

                            }
                        });


                    }
                }

            }


            catch (System.Exception ex)
            {
                Logger(itemTransit, customLog, ex, " BuildTransit-RecipientResidential: ");

            }
            // The package type is always the YourPackaging enum member, written as its name,
            // because default values are stored as strings.
            try
            {
                ims.Add(new ImportMapping
                {
                    DestinationDescription = "Shipment ⇒Package Type",
                    DestinationPath = "->Shipment->PackageType",
                    DestinationTypeString = "PriraVik.BusinessObjects.Shipping.PackageTypes",
                    Source = new TranslationMapping
                    {
                        DefaultValue = PackageTypes.YourPackaging.ToString()

                    },
                    UniqueMappingID = Guid.NewGuid().ToString()
                });


            }
            catch (System.Exception ex)
            {

                Logger(itemTransit, customLog, ex, " BuildTransit-PackageType: ");
            }
            try
            {
                // When ExpressFreight is off, neither the include flag nor the express freight
                // display entry is added.
                if (itemTransit.ExpressFreight)
                {
                    // Inside this branch ExpressFreight is true, so its ToString() always yields
                    // "True".
                    ims.Add(new ImportMapping
                    {
                        DestinationDescription = "Time in Transit ⇒ Include Express Freight Flag",
                        DestinationPath = "->TimeInTransit->IncludeExpressFreight",
                        DestinationTypeString = "System.Boolean",
                        Source = new TranslationMapping
                        {
                            DefaultValue = itemTransit.ExpressFreight.ToString()

                        },
                        UniqueMappingID = Guid.NewGuid().ToString()
                    });
                    // Turning on express freight also shows its service type, in the same way the
                    // three display flags above are always shown.
                    ims.Add(new ImportMapping
                    {
                        DestinationDescription = "Display Service Types ⇒ Display Domestic Express Freight",
                        DestinationPath = "->BatchDisplayedServiceTypes->DomesticExpressFreightVisible",
                        DestinationTypeString = "System.Boolean",
                        Source = new TranslationMapping
                        {
                            DefaultValue = "True"
                        },
                        UniqueMappingID = Guid.NewGuid().ToString()
                    });
                }

            }
            catch (System.Exception ex)
            {
                Logger(itemTransit, customLog, ex, " BuildTransit-Include Express Freight: ");

            }

            //finish simple import spec
            SimpleImportFile simple = new SimpleImportFile();
            // The file-format settings are built outside any try block, so an exception here is
            // not logged and leaves the method with the mapping not inserted.
            simple.ColumnHeaders = itemTransit.ColumnHeaders;
            simple.DefaultFileName = FilePath;
            // The delimiter, qualifier and worksheet name are copied unchanged for both file
            // types, and FileType tells the reader which of them to use.
            simple.Delimiter = itemTransit.Delimnter;
            simple.Enabled = true;
            simple.ExcelVersion = itemTransit.xlsVersion;
            // The file type follows the ExcelFile flag. Any non-Excel file is treated as
            // delimited.
            if (itemTransit.ExcelFile)
                simple.FileType = PriraVik.Integration.Business.ImportFileType.Excel;
            else
                simple.FileType = PriraVik.Integration.Business.ImportFileType.Delimited;
            // The qualifier is upper-cased before it is stored. A null qualifier would throw here.
            simple.Qualifier = itemTransit.Qualifier.ToUpper();
            simple.WorkSheetName = itemTransit.WorksheetName;
            // The format is attached last, just before the insert, so the stored mapping holds
            // both the field routes and the file format.
            Mapping.SimpleFileFormat = simple;
            try
            {
                // An insert failure is caught and written to the migration log. The parent
                // integration inserted earlier stays in place.
                x = MappingProvider.Insert(Mapping);
            }
            catch (System.Exception ex)
            {
                // The message is also included in the log entry written by Logger.
                string msg = ex.Message;
                Logger(itemTransit, customLog, ex, " BuildTransit-MappingInsert: ");
            }
        }//end buildTransitBatch

        #endregion
        /// <summary>
        /// Turns a zero-based column setting into a one-based column number by adding number. For
        /// example, "4" with number 1 returns 5. If parsing fails, Convert.ToInt32 is tried
        /// instead: it returns 0 for null and throws for any other non-numeric text.
        /// </summary>
        private int DetermineIndex(string strNumber, int number)
        {
            int result = 0;
            bool isNumeric = int.TryParse(strNumber, out result);
            if (isNumeric)
                return result+number;
            else
                return Convert.ToInt32(strNumber );
        }
        /// <summary>
        /// Builds three log lines for a rate-settings failure: a timestamp with the title and
        /// message, then the source file and the profile name. It then writes out the logger's
        /// whole message list.
        /// </summary>
        private void Logger(MIBEVIO_BatchRateSettings itemRate, CustomLogger customLog, Exception ex, string title)
        {
            // Each line starts with a new line, so entries stay separate when they are appended to
            // the same log file.
            customLog.LogMessages.Add(Environment.NewLine + DateTime.Now + title + ex.Message.ToString());
            customLog.LogMessages.Add(Environment.NewLine + "File-> " + itemRate.FilePath);
            customLog.LogMessages.Add(Environment.NewLine + "Profile-> " + itemRate.ToolboxBatchProfileName);
            // The list is never cleared. A second failure on the same logger therefore writes the
            // earlier lines to the file again, followed by the new ones.
            WriteToLog(customLog.LogMessages);
        }
        private void Logger(MIBEVIO_BatchTrackSettings itemTrack, CustomLogger customLog, Exception ex, string title)
        {
            customLog.LogMessages.Add(Environment.NewLine + DateTime.Now + title + ex.Message.ToString());
            customLog.LogMessages.Add(Environment.NewLine + "File-> " + itemTrack.FilePath);
            customLog.LogMessages.Add(Environment.NewLine + "Profile-> " + itemTrack.ToolboxBatchProfileName);
            WriteToLog(customLog.LogMessages);
        }
        /// <summary>
        /// This transit overload is the one BuildTransitBatch calls. It records the same three
        /// lines as the rate and track overloads.
        /// </summary>
        private void Logger(MIBEVIO_BatchTransitSettings itemTransit, CustomLogger customLog, Exception ex, string title)
        {
            customLog.LogMessages.Add(Environment.NewLine + DateTime.Now + title + ex.Message.ToString());
            customLog.LogMessages.Add(Environment.NewLine + "File-> " + itemTransit.FilePath);
            customLog.LogMessages.Add(Environment.NewLine + "Profile-> " + itemTransit.ToolboxBatchProfileName);
            WriteToLog(customLog.LogMessages);
        }
        /// <summary>
        /// Writes each message to the migration log path, one at a time, in list order.
        /// </summary>
        private void WriteToLog(List<string> logMessages)
        {
            foreach (string logMessage in logMessages)
            {
                // The file is created with the first message if it does not exist yet. After that,
                // every message is appended.
                if (!System.IO.File.Exists(Paths.MIBEVIOMigrationLogPath))
                {
                    System.IO.File.WriteAllText(Paths.MIBEVIOMigrationLogPath, logMessage);
                }
                else
                {
                    System.IO.File.AppendAllText(Paths.MIBEVIOMigrationLogPath, logMessage);
                }
            }
        }
        /// <summary>
        /// Returns the source file's header names, from the worksheet for Excel files or from the
        /// delimited text otherwise. The index settings elsewhere in the class are positions in
        /// this list.
        /// </summary>
        private List<string> DetermineColumnNames(MIBEVIO_BatchRateSettings itemRate)
        {
            List<string> ColumnNamesList = new List<string>();
            if (itemRate.ExcelFile)
            {
                // Excel files are parsed with the worksheet name and connection string, and the
                // header names come from the resulting DataSet.
                DataSet ds = Paths.Parse(itemRate.FilePath, itemRate.WorksheetName, itemRate.ConnectionString);
                ColumnNamesList = Paths.DetermineExcelColumnNames(ds);
            }
            else
            {
                ColumnNamesList = Paths.DetermineTextColumnNames(itemRate.FilePath, itemRate.Delimnter);
            }
            return ColumnNamesList;
        }
        private List<string> DetermineColumnNames(MIBEVIO_BatchTrackSettings itemTrack)
        {
            List<string> ColumnNamesList = new List<string>();
            if (itemTrack.ExcelFile)
            {
                DataSet ds = Paths.Parse(itemTrack.FilePath, itemTrack.WorksheetName, itemTrack.ConnectionString);
                ColumnNamesList = Paths.DetermineExcelColumnNames(ds);
            }
            else
            {
                ColumnNamesList = Paths.DetermineTextColumnNames(itemTrack.FilePath, itemTrack.Delimnter);
            }
            return ColumnNamesList;
        }
        /// <summary>
        /// Transit version of the header lookup. BuildTransitBatch calls it again in each block
        /// that needs column names.
        /// </summary>
        private List<string> DetermineColumnNames(MIBEVIO_BatchTransitSettings itemTransit)
        {
            List<string> ColumnNamesList = new List<string>();
            if (itemTransit.ExcelFile)
            {
                DataSet ds = Paths.Parse(itemTransit.FilePath, itemTransit.WorksheetName, itemTransit.ConnectionString);
                ColumnNamesList = Paths.DetermineExcelColumnNames(ds);
            }
            else
            {
                ColumnNamesList = Paths.DetermineTextColumnNames(itemTransit.FilePath, itemTransit.Delimnter);
            }
            return ColumnNamesList;
        }
        /// <summary>
        /// Returns the values of one source column. Excel files are read by column name, and
        /// delimited files with headers by the zero-based idx.
        /// </summary>
        private static List<string> GetColumnValues(MIBEVIO_BatchRateSettings itemRate, string colName, int idx = 0)
        {
            var rst = new List<string>();
            {
                // For Excel files idx is ignored, and the column is found by name in the parsed
                // DataSet.
                if (itemRate.ExcelFile)
                {
                    DataSet ds = Paths.Parse(itemRate.FilePath, itemRate.WorksheetName, itemRate.ConnectionString);
                    rst = Paths.DetermineColumnValues(ds, colName);
                }
                else
                {
                    // In this branch ExcelFile is already false, so only ColumnHeaders decides
                    // which of the two reads happens.
                    if (!itemRate.ExcelFile && itemRate.ColumnHeaders)
                    {
                        rst = Paths.DetermineTextColumnValues(itemRate.FilePath, itemRate.Delimnter, idx, itemRate.ColumnHeaders);
                    }
                    else
                    {
                        // A delimited file without headers returns the result of
                        // DetermineTextColumnNames instead of the values of one column.
                        rst = Paths.DetermineTextColumnNames(itemRate.FilePath, itemRate.Delimnter);
                    }
                }
            }
            return rst;
        }
        /// <summary>
        /// Transit version of the column-value read. BuildTransitBatch uses it to get the
        /// residential column's values for BatchConvertResidential.
        /// </summary>
        private List<string> GetColumnValues(MIBEVIO_BatchTransitSettings itemTransit, string colName, int idx = 0)
        {
            var rst = new List<string>();
            {
                if (itemTransit.ExcelFile)
                {
                    DataSet ds = Paths.Parse(itemTransit.FilePath, itemTransit.WorksheetName, itemTransit.ConnectionString);
                    rst = Paths.DetermineColumnValues(ds, colName);
                }
                else
                {
                    if (!itemTransit.ExcelFile && itemTransit.ColumnHeaders)
                    {
                        rst = Paths.DetermineTextColumnValues(itemTransit.FilePath, itemTransit.Delimnter, idx, itemTransit.ColumnHeaders);
                    }
                    else
                    {
                        rst = Paths.DetermineTextColumnNames(itemTransit.FilePath, itemTransit.Delimnter);
                    }
                }
            }
            return rst;
        }

    }

}
