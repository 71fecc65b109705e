/*
 * Builds and stores a batch-rating import profile from one MIBEVIO_BatchRateSettings object.
 * BuildRateBatch resolves the integration and mapping providers from _Container and returns early
 * when a batch integration with the same name already exists. Otherwise it inserts a new
 * Integration and uses the returned id as the parent of an IntegrationChildMapping. It then
 * appends one or more ImportMapping entries per shipment field to that mapping's template. Each
 * field is filled from a fixed default, from a header-named column found through
 * DetermineColumnNames, or from a positional column found through DetermineIndex, sometimes with
 * translation lists or true/false logic statements built by BatchConvert. Most field sections sit
 * in their own try/catch, so one bad setting drops only its own mappings; the file layout is
 * attached last and the finished mapping is inserted.
 */
using PriraVik.BusinessObjects.Shipping;
using PriraVik.DataHelper.ImportTemplate;
using PriraVik.DataHelper.Translation;
using LogicItem = PriraVik.DataHelper.Translation.LogicItem;
using PriraVik.Desktop.MIBEVIO.Models;
using PriraVik.MIBEVIO.BusinessObjects.Models;
using PriraVik.Integration.Business;
using PriraVik.Integration.Business.DataProviders;
using PriraVik.Rating.BusinessObjects.Enums;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace PriraVik.Desktop.MIBEVIO.Batches
{
    public partial class CreateBatchProfile
    {
        /// <summary>
        /// Turns one batch-rate settings object into a stored integration and its child mapping. It
        /// returns nothing and reports failures only through Logger. The string selections on
        /// itemRate (SenderZip, PackageType, CODAmount and so on) name a source column. With
        /// ColumnHeaders they are parsed by Convert.ToInt32 as a zero-based index into the names
        /// from DetermineColumnNames; otherwise they go to DetermineIndex and the result follows
        /// the literal Column. For example, names [Id, Zip, Country] with SenderCountry "2" give
        /// SimpleSource⇒Country.
        /// </summary>
        internal void BuildRateBatch(PriraVik.MIBEVIO.BusinessObjects.Models.MIBEVIO_BatchRateSettings itemRate)
        {
            // Both providers are resolved from the shared _Container on every call. iProvider is
            // used here for the duplicate lookup and for inserting the parent Integration.
            // mProvider is used only once, at the very end, to insert the child mapping built in
            // between.
            IIntegrationProvider iProvider = _Container.Resolve<IIntegrationProvider>();
            IIntegrationMappingProvider mProvider = _Container.Resolve<IIntegrationMappingProvider>();

            // These two names hold swapped contents. mappingId receives the id returned when the
            // Integration is inserted and becomes the mapping's parent id. integrationId receives
            // the result of inserting the mapping at the end. Both start as null and stay null
            // until their insert returns.
            int? integrationId = null;
            int? mappingId = null;

            // FilePath is kept as profileName and is used only as the import layout's
            // DefaultFileName near the end. ToolboxBatchProfileName becomes the Integration name,
            // the mapping description and the parent description, and it is the value compared in
            // the duplicate check.
            String profileName = itemRate.FilePath;
            String mappingName = itemRate.ToolboxBatchProfileName;

            // The parent record is built in memory before the duplicate check but inserted only
            // after it, so an early return leaves nothing stored. It is created as a batch-type
            // integration, which matches the type used when looking up existing profiles.
            PriraVik.Integration.Business.Integration i = new PriraVik.Integration.Business.Integration();
            i.IntegrationType = IntegrationTypes.Batch;

            i.Name = mappingName;
            // Group and user are both left null and the owner is the text Global, so the profile
            // is not tied to a group or user in the record itself.
            i.GroupID = null;
            i.UserID = null;
            i.Owner = "Global";

            // Fetches existing batch-type integrations, passing a null first argument, an empty id
            // list and true. The loop below then uses the result to refuse a second profile with
            // the same name.
            List<PriraVik.Integration.Business.Integration> profileList = iProvider.Get(null, new List<int>(), true, IntegrationTypes.Batch);
            foreach (PriraVik.Integration.Business.Integration integration in profileList)
            {
                // The match uses C# string equality, so it is exact and case-sensitive: an
                // existing profile named Rates blocks Rates but not rates. On a match the method
                // returns before any insert. Re-running with an existing name therefore changes
                // nothing and logs nothing.
                if (integration.Name == mappingName)
                    return;
            }

            // Insert returns the new integration's id, which has to exist before the child mapping
            // is built because it is stored as IntegrationParentID. Nothing later in this method
            // deletes this record, so it stays stored even if building or inserting the mapping
            // fails afterwards.
            mappingId = iProvider.Insert(i);

            // The child mapping is marked as an export-type mapping named by
            // _BatchRateTransitType. ParentDescription copies the integration's name, so parent
            // and child carry the same label.
            IntegrationChildMapping iMapping = new IntegrationChildMapping();
            iMapping.Description = mappingName;
            iMapping.IntegrationParentID = mappingId;
            iMapping.MappingName = _BatchRateTransitType;
            // The mapping direction is fixed to Export for every profile this method builds,
            // whatever the settings say.
            iMapping.MappingType = ImportExport.Export;
            // ModifyDate takes the local clock time at the moment the mapping object is built, not
            // the time of the final insert.
            iMapping.ModifyDate = DateTime.Now;
            iMapping.ParentDescription = i.Name;
            // Exactly one of the two type identifiers is set, because the second test is the
            // negation of the first. Which one depends only on RateAllServices. The same flag
            // later decides whether a service-type mapping is added at all.
            if (itemRate.RateAllServices)
                iMapping.MappingTypeGUID = "BatchRate_All_ID_20151104";
            else if (!itemRate.RateAllServices)
                iMapping.MappingTypeGUID = "BatchRate_Simple_ID_20151104";
            // A fresh Guid's default text is 36 characters including four dashes. Removing the
            // dashes leaves 32 hex digits, and the first 20 are kept. The id is the 13-character
            // prefix plus those 20 digits, 33 characters in all, and every call gets a different
            // one even when the settings repeat.
            iMapping.MappingUniqueID = "MIBEVIOMerge_" + Guid.NewGuid().ToString().Replace("-","").Substring(0,20);
            // The template starts with an empty mapping list, and importMappings is only another
            // reference to that same list. Every Add below therefore lands directly in
            // iMapping.Mapping.ImportMappings, in the order the sections run.
            iMapping.Mapping = new IntegrationMappingTemplate();
            iMapping.Mapping.ImportMappings = new List<ImportMapping>();
            List<ImportMapping> importMappings = iMapping.Mapping.ImportMappings;

            // One logger instance is created per call and shared by every catch that logs in this
            // method.
            CustomLogger _logger = new CustomLogger();
            // dataColumns starts empty. Each header branch reassigns it from DetermineColumnNames
            // before reading it, so no section depends on an earlier section having run or
            // succeeded.
            List<string> dataColumns = new List<string>();
            #region ---BEGIN Rate

            #region SenderCountry
            try
            {
                // This section shows the three ways a field can be filled: a fixed DefaultValue
                // when the default is enabled, a header-named column, or a positional column.
                // DefaultSenderCountry is dereferenced for its Code, so a null country with the
                // flag on throws a NullReferenceException. The catch then logs it and no
                // sender-country mapping is added.
                if (itemRate.DefaultSenderCountryEnabled)
                {
                    importMappings.Add(new ImportMapping
                    {
                        DestinationDescription = "Shipment ⇒ Sender ⇒ Country",
                        DestinationPath = "->Shipment->Sender->Country",
                        DestinationTypeString = "System.String",
                        Source = new TranslationMapping() { DefaultValue = itemRate.DefaultSenderCountry.Code },
                        UniqueMappingID = Guid.NewGuid().ToString()
                    });
                }
                else
                {
                    // Only this field's header branch also requires a non-blank SenderCountry. A
                    // blank selection with headers falls through to the positional branch, which
                    // tests for blank text again and then adds nothing. The net effect is that a
                    // blank sender-country selection adds no mapping in either layout.
                    if (itemRate.ColumnHeaders && !String.IsNullOrWhiteSpace(itemRate.SenderCountry))
                    {
                        // ElementAtOrDefault returns null for an index past the end or below zero,
                        // and concatenating null gives just SimpleSource⇒. An out-of-range choice
                        // such as "7" with three names therefore still yields a mapping whose
                        // column name is only the prefix, rather than an exception. A non-numeric
                        // selection makes Convert.ToInt32 throw a FormatException, which the catch
                        // below logs.
                        dataColumns = DetermineColumnNames(itemRate);
                        importMappings.Add(new ImportMapping
                        {
                            DestinationDescription = "Shipment ⇒ Sender ⇒ Country",
                            DestinationPath = "->Shipment->Sender->Country",
                            DestinationTypeString = "System.String",
                            Source = new TranslationMapping
                            {
                                MappedColumn =
                       new DataColumn { Manipulations = new ManipulateData(), SourceColumnName = "SimpleSource⇒" + dataColumns.ElementAtOrDefault(Convert.ToInt32(itemRate.SenderCountry)) }
                            },
                            UniqueMappingID = Guid.NewGuid().ToString()
                        });
                    }
                    else
                    {
                        // Without headers the selection goes to DetermineIndex with a second
                        // argument of 1. Its result is appended to the literal Column, so the
                        // source name is always SimpleSource⇒Column followed by that result.
                        if (!String.IsNullOrWhiteSpace(itemRate.SenderCountry))
                        {
                            importMappings.Add(new ImportMapping
                            {
                                DestinationDescription = "Shipment ⇒ Sender ⇒ Country",
                                DestinationPath = "->Shipment->Sender->Country",
                                DestinationTypeString = "System.String",
                                Source = new TranslationMapping
                                {
                                    MappedColumn =
                           new DataColumn { Manipulations = new ManipulateData(), SourceColumnName = "SimpleSource⇒Column" + DetermineIndex(itemRate.SenderCountry,1) }
                                },
                                UniqueMappingID = Guid.NewGuid().ToString()
                            });
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures in this section go to Logger with the section label, and execution
                // continues with the next field. A bad sender-country setting therefore never
                // stops the rest of the profile from being built and saved.
                Logger(itemRate, _logger, ex, " BuildRate-SenderCountry: ");
            }
            #endregion

            #region DefaultValues - Sender Zip
            try
            {
                // Sender zip follows the same three-way choice, but neither column branch tests
                // the selection for blank text first. With headers, a null SenderZip converts to 0
                // and picks the first column name. Empty or whitespace text makes Convert.ToInt32
                // throw, and the catch logs it.
                if (itemRate.DefaultSenderZipEnabled)
                {
                    importMappings.Add(new ImportMapping
                    {
                        DestinationDescription = "Shipment ⇒ Sender ⇒ Zip",
                        DestinationPath = "->Shipment->Sender->Zip",
                        DestinationTypeString = "System.String",
                        Source = new TranslationMapping() { DefaultValue = itemRate.DefaultSenderZip },
                        UniqueMappingID = Guid.NewGuid().ToString()
                    });
                }
                else
                {
                    // The header test here decides only between the name-based and position-based
                    // source; either branch adds exactly one zip mapping.
                    if (itemRate.ColumnHeaders)
                    {
                        dataColumns = DetermineColumnNames(itemRate);
                        importMappings.Add(new ImportMapping
                        {
                            DestinationDescription = "Shipment ⇒ Sender ⇒ Zip",
                            DestinationPath = "->Shipment->Sender->Zip",
                            DestinationTypeString = "System.String",
                            Source = new TranslationMapping
                            {
                                MappedColumn =
                               new DataColumn { Manipulations = new ManipulateData(), SourceColumnName = "SimpleSource⇒" + dataColumns.ElementAtOrDefault(Convert.ToInt32(itemRate.SenderZip)) }
                            },
                            UniqueMappingID = Guid.NewGuid().ToString()
                        });
                    }
                    else
                    {
                        importMappings.Add(new ImportMapping
                        {
                            DestinationDescription = "Shipment ⇒ Sender ⇒ Zip",
                            DestinationPath = "->Shipment->Sender->Zip",
                            DestinationTypeString = "System.String",
                            Source = new TranslationMapping
                            {
                                MappedColumn =
                            new DataColumn { Manipulations = new ManipulateData(), SourceColumnName = "SimpleSource⇒Column" + DetermineIndex(itemRate.SenderZip,1) }
                            },
                            UniqueMappingID = Guid.NewGuid().ToString()
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                // The same shared logger records this section's failure under its own label, and
                // building continues with recipient country.
                Logger(itemRate, _logger, ex, " BuildRate-SenderZip: ");
            }
            #endregion
            
            #region RecipientCountry
            try
            {
                // Recipient country mirrors sender country for the default and reads
                // DefaultRecipientCountry.Code, so a null country with the flag on is logged and
                // skipped. Like the zip fields, its column branches add a mapping without first
                // testing RecipientCountry for blank text.
                if (itemRate.DefaultRecipientCountryEnabled)
                {
                    importMappings.Add(new ImportMapping
                    {
                        DestinationDescription = "Shipment ⇒ Recipient ⇒ Country",
                        DestinationPath = "->Shipment->Recipient->Country",
                        DestinationTypeString = "System.String",
                        Source = new TranslationMapping() { DefaultValue = itemRate.DefaultRecipientCountry.Code },
                        UniqueMappingID = Guid.NewGuid().ToString()
                    });
                }
                else
                {
                    // With headers, a null RecipientCountry becomes index 0 and maps the first
                    // column, while blank text throws in Convert.ToInt32 and is logged below.
                    if (itemRate.ColumnHeaders)
                    {
                        dataColumns = DetermineColumnNames(itemRate);
                        importMappings.Add(new ImportMapping
                        {
                            DestinationDescription = "Shipment ⇒ Recipient ⇒ Country",
                            DestinationPath = "->Shipment->Recipient->Country",
                            DestinationTypeString = "System.String",
                            Source = new TranslationMapping
                            {
                                MappedColumn =
                            new DataColumn { Manipulations = new ManipulateData(), SourceColumnName = "SimpleSource⇒" + dataColumns.ElementAtOrDefault(Convert.ToInt32(itemRate.RecipientCountry)) }
                            },
                            UniqueMappingID = Guid.NewGuid().ToString()
                        });
                    }
                    else
                    {
                        importMappings.Add(new ImportMapping
                        {
                            DestinationDescription = "Shipment ⇒ Recipient ⇒ Country",
                            DestinationPath = "->Shipment->Recipient->Country",
                            DestinationTypeString = "System.String",
                            Source = new TranslationMapping
                            {
                                MappedColumn =
                           new DataColumn { Manipulations = new ManipulateData(), SourceColumnName = "SimpleSource⇒Column" + DetermineIndex(itemRate.RecipientCountry,1) }
                            },
                            UniqueMappingID = Guid.NewGuid().ToString()
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                Logger(itemRate, _logger, ex, " BuildRate-RecipientCountry: ");
            }
            #endregion

            #region RecipientZip
            try
            {
                // Recipient zip has the same shape as sender zip. It stores a fixed
                // DefaultRecipientZip when enabled, and otherwise a column mapping whose selection
                // is not checked for blank text, so null or empty selections behave as in the
                // sender zip section.
                if (itemRate.DefaultRecipientZipEnabled)
                {
                    importMappings.Add(new ImportMapping
                    {
                        DestinationDescription = "Shipment ⇒ Recipient ⇒ Zip ",
                        DestinationPath = "->Shipment->Recipient->Zip",
                        DestinationTypeString = "System.String",
                        Source = new TranslationMapping() { DefaultValue = itemRate.DefaultRecipientZip },
                        UniqueMappingID = Guid.NewGuid().ToString()
                    });
                }
                else
                {

                    if (itemRate.ColumnHeaders)
                    {
                        dataColumns = DetermineColumnNames(itemRate);
                        importMappings.Add(new ImportMapping
                        {
                            DestinationDescription = "Shipment ⇒ Recipient ⇒ Zip ",
                            DestinationPath = "->Shipment->Recipient->Zip",
                            DestinationTypeString = "System.String",
                            Source = new TranslationMapping
                            {
                                MappedColumn =
                           new DataColumn { Manipulations = new ManipulateData(), SourceColumnName = "SimpleSource⇒" + dataColumns.ElementAtOrDefault(Convert.ToInt32(itemRate.RecipientZip)) }
                            },
                            UniqueMappingID = Guid.NewGuid().ToString()
                        });
                    }
                    else
                    {
                        importMappings.Add(new ImportMapping
                        {
                            DestinationDescription = "Shipment ⇒ Recipient ⇒ Zip ",
                            DestinationPath = "->Shipment->Recipient->Zip",
                            DestinationTypeString = "System.String",
                            Source = new TranslationMapping
                            {
                                MappedColumn =
                          new DataColumn { Manipulations = new ManipulateData(), SourceColumnName = "SimpleSource⇒Column" + DetermineIndex(itemRate.RecipientZip,1) }
                            },
                            UniqueMappingID = Guid.NewGuid().ToString()
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                Logger(itemRate, _logger, ex, " BuildRate-RecipientZip: ");
            }
            #endregion

            #region RecipientCity
            try
            {
                // City has no default option. It is mapped only when City names a column, so a
                // blank selection leaves the recipient city unmapped instead of adding a mapping
                // with an empty source.
                if (!String.IsNullOrWhiteSpace(itemRate.City))
                {
                    if (itemRate.ColumnHeaders)
                    {
                        dataColumns = DetermineColumnNames(itemRate);
                        importMappings.Add(new ImportMapping
                        {
                            DestinationDescription = "Shipment ⇒ Recipient ⇒ City ",
                            DestinationPath = "->Shipment->Recipient->City",
                            DestinationTypeString = "System.String",
                            Source = new TranslationMapping
                            {
                                MappedColumn =
                           new DataColumn { Manipulations = new ManipulateData(), SourceColumnName = "SimpleSource⇒" + dataColumns.ElementAtOrDefault(Convert.ToInt32(itemRate.City)) }
                            },
                            UniqueMappingID = Guid.NewGuid().ToString()
                        });
                    }
                    else
                    {
                        importMappings.Add(new ImportMapping
                        {
                            DestinationDescription = "Shipment ⇒ Recipient ⇒ City ",
                            DestinationPath = "->Shipment->Recipient->City",
                            DestinationTypeString = "System.String",
                            Source = new TranslationMapping
                            {
                                MappedColumn =
                          new DataColumn { Manipulations = new ManipulateData(), SourceColumnName = "SimpleSource⇒Column" + DetermineIndex(itemRate.City,1) }
                            },
                            UniqueMappingID = Guid.NewGuid().ToString()
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                Logger(itemRate, _logger, ex, " BuildRate-RecipientCity: ");
            }
            #endregion

            #region RecipientResidential

            try
            {
                // Residential is the first field built as a logic statement instead of a plain
                // column read. An enabled default stores the text of
                // DefaultResidentialValue.ToString(); for a bool property that text is True or
                // False with a capital letter. The logic branch below returns the lower-case
                // literals true and false instead.
                if (itemRate.DefaultResidentialEnabled)
                {
                    importMappings.Add(new ImportMapping
                    {
                        DestinationDescription = "Shipment ⇒ Recipient ⇒ Residential Flag",
                        DestinationPath = "->Shipment->Recipient->IsResidential",
                        DestinationTypeString = "System.Boolean",
                        Source = new TranslationMapping() { DefaultValue = itemRate.DefaultResidentialValue.ToString() },
                        UniqueMappingID = Guid.NewGuid().ToString()
                    });
                }
                else
                {
                    if (!String.IsNullOrWhiteSpace(itemRate.RecipientResidential))
                    {
                        // batchValues carries the column name, its raw values and the converted
                        // dictionary between the calls below. A new instance per section keeps one
                        // field's values from mixing with another's.
                        BatchConvert batchValues = new BatchConvert();

                        string compareColumnName1 = String.Empty;

                        // Only the header branch fills the dictionary. The positional branch sets
                        // just the compare name, so the loop that follows reads dictValueConverted
                        // as the BatchConvert constructor left it.
                        if (itemRate.ColumnHeaders)
                        {
                            //Determine Column name
                            dataColumns = DetermineColumnNames(itemRate);
                            // compareColumnName1 keeps the SimpleSource⇒ prefix for the logic
                            // items. conversionColumnName on the next line holds the bare header
                            // name that GetColumnValues receives, so the same column is referred
                            // to in two forms.
                            compareColumnName1 = "SimpleSource⇒" + dataColumns.ElementAtOrDefault(Convert.ToInt32(itemRate.RecipientResidential));
                            batchValues.conversionColumnName = dataColumns.ElementAtOrDefault(Convert.ToInt32(itemRate.RecipientResidential));
                            //Get Column Values
                            batchValues.custValues = GetColumnValues(itemRate, batchValues.conversionColumnName, Convert.ToInt32(itemRate.RecipientResidential));
                            // custValues holds what GetColumnValues returns when given both the
                            // header name and the numeric index of the chosen column.
                            // BatchConvertResidential then turns those values, together with the
                            // settings in itemRate, into the dictionary whose keys the loop below
                            // compares against.
                            batchValues.dictValueConverted = batchValues.BatchConvertResidential(batchValues.custValues, itemRate);
                        }
                        else
                            compareColumnName1 = "SimpleSource⇒Column" + DetermineIndex(itemRate.RecipientResidential,1);

                        // A single combined statement collects every comparison and is wrapped in
                        // a one-element list, because LogicStatements.Statements takes a list of
                        // statements.
                        LogicCombinedStatement logItem = new LogicCombinedStatement();
                        List<LogicCombinedStatement> logicList = new List<LogicCombinedStatement>();

                        // Each dictionary key becomes an Or-joined Equal test on the same column.
                        // Only the keys are compared; the dictionary's values are not read here.
                        // Example: keys Y and Yes make the statement true for a cell holding Yes,
                        // and false, through the failure column, for a cell holding N.
                        foreach (KeyValuePair<string, string> k in batchValues.dictValueConverted)
                        {
                            logItem.Items.Add(new LogicItem()
                            {
                                JoinCondition = JoinOperation.Or,
                                Column = new DataColumn { Manipulations = new ManipulateData(), SourceColumnName = compareColumnName1 },
                                ComparisonOperator = LogicComparisons.Equal,
                                ComparisonValue = k.Key,
                                UniqueID = new Guid().ToString()
                            });
                        }
                        // When any item matches, the statement returns the literal true. The
                        // failure column defined in the mapping below supplies false for every
                        // other cell, so the field receives one of the two literal strings.
                        logItem.TrueReturnDataColumn = new ImportMapping { Source = new TranslationMapping { DefaultValue = "true" } };
                        logicList.Add(logItem);
                        // The mapping's Source carries the logic statements instead of a
                        // MappedColumn or DefaultValue, and its destination type is
                        // System.Boolean, matching the true and false texts the statement returns.
                        importMappings.Add(new ImportMapping
                        {
                            DestinationDescription = "Shipment ⇒ Recipient ⇒ Residential Flag",
                            DestinationPath = "->Shipment->Recipient->IsResidential",
                            DestinationTypeString = "System.Boolean",
                            Source = new TranslationMapping
                            {
                                LogicItem = new LogicStatements
                                {
                                    FailureReturnDataColumn = new ImportMapping { Source = new TranslationMapping { DefaultValue = "false" } },
                                    Statements = logicList
                                }
                            }
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                Logger(itemRate, _logger, ex, " BuildRate-RecipientResidential: ");
            }
            #endregion

            #region Default Package Type
            try
            {
                
                // Package type is the first field whose column values are translated. With
                // headers, the values read from the chosen column are converted by
                // BatchConvertPackageTypes, and the resulting list becomes the TranslationItems on
                // the column's Manipulations. An enabled default instead stores DefaultPackageType
                // as text.
                if (itemRate.DefaultPackageTypeEnabled)
                {
                    importMappings.Add(new ImportMapping
                    {
                        DestinationDescription = "Shipment ⇒Package Type",
                        DestinationPath = "->Shipment->PackageType",
                        DestinationTypeString = "PriraVik.BusinessObjects.Shipping.PackageTypes",
                        Source = new TranslationMapping { DefaultValue = itemRate.DefaultPackageType.ToString() },
                        UniqueMappingID = Guid.NewGuid().ToString()
                    });
                }
                else
                {
                    BatchConvert batchValues = new BatchConvert();

                    if (itemRate.ColumnHeaders)
                    {
                        dataColumns = DetermineColumnNames(itemRate);
                        // The same index parsing runs three times in this branch: for the bare
                        // name, for the value lookup and for the source name. All three see the
                        // same PackageType text, so they agree, and a non-numeric selection fails
                        // on the first parse before anything is added.
                        batchValues.conversionColumnName = dataColumns.ElementAtOrDefault(Convert.ToInt32(itemRate.PackageType));
                        batchValues.custValues = GetColumnValues(itemRate, batchValues.conversionColumnName, Convert.ToInt32(itemRate.PackageType));
                        // The conversion uses both the column values and the settings in itemRate,
                        // so the same file can produce different translations under different
                        // settings.
                        batchValues.dictValueConverted = batchValues.BatchConvertPackageTypes(batchValues.custValues, itemRate);

                        // CreateConversionList receives the whole BatchConvert so it can read the
                        // dictionary filled above. The list it returns is attached unchanged as
                        // the column's TranslationItems.
                        List<TranslationItem> iTransalationItems = batchValues.CreateConversionList(batchValues);

                        importMappings.Add(new ImportMapping
                        {
                            DestinationDescription = "Shipment ⇒Package Type",
                            DestinationPath = "->Shipment->PackageType",
                            DestinationTypeString = "PriraVik.BusinessObjects.Shipping.PackageTypes",
                            Source = new TranslationMapping
                            {
                                MappedColumn =
                       new DataColumn
                       {
                           Manipulations = new ManipulateData
                           {
                               TranslationItems = iTransalationItems
                           },
                           SourceColumnName = "SimpleSource⇒" + dataColumns.ElementAtOrDefault(Convert.ToInt32(itemRate.PackageType))
                       }
                            },
                            UniqueMappingID = Guid.NewGuid().ToString()
                        });
                    }
                    else
                    {
                        // Without headers no values are read and nothing is converted, so the
                        // positional column carries an empty ManipulateData with no translation
                        // list.
                        importMappings.Add(new ImportMapping
                        {
                            DestinationDescription = "Shipment ⇒Package Type",
                            DestinationPath = "->Shipment->PackageType",
                            DestinationTypeString = "PriraVik.BusinessObjects.Shipping.PackageTypes",
                            Source = new TranslationMapping
                            {
                                MappedColumn =
                                    new DataColumn { Manipulations = new ManipulateData(), SourceColumnName = "SimpleSource⇒Column" + DetermineIndex(itemRate.PackageType, 1) }
                            },
                            UniqueMappingID = Guid.NewGuid().ToString()
                        });
                    }
                }
            }
            catch (Exception)
            {
                // Unlike most sections, a failure here is not logged. Instead a fixed package
                // type, the PackageTypes value 1 converted to text, is stored so the profile still
                // has a package-type mapping. Each try branch adds only as its last step, so a
                // failure before that step leaves this as the only package-type mapping.
                importMappings.Add(new ImportMapping
                {
                    DestinationDescription = "Shipment ⇒Package Type",
                    DestinationPath = "->Shipment->PackageType",
                    DestinationTypeString = "PriraVik.BusinessObjects.Shipping.PackageTypes",
                    Source = new TranslationMapping { DefaultValue = ((PackageTypes)(1)).ToString()},
                    UniqueMappingID = Guid.NewGuid().ToString()
                });
            }
            #endregion

            #region Default Service Type
            try
            {
                // When RateAllServices is true this section adds nothing and the service type
                // stays unmapped. Otherwise it chooses between the fixed DefaultServiceType and a
                // column, translated by BatchConvertServiceTypes when the file has headers.
                if (!itemRate.RateAllServices)
                {
                    if (itemRate.DefaultServiceEnabled)
                    {
                        importMappings.Add(new ImportMapping
                        {
                            DestinationDescription = "Shipment ⇒ Service Type",
                            DestinationPath = "->Shipment->ServiceType",
                            DestinationTypeString = "PriraVik.BusinessObjects.Shipping.ServiceType",
                            Source = new TranslationMapping { DefaultValue = itemRate.DefaultServiceType.ToString() },
                            UniqueMappingID = Guid.NewGuid().ToString()
                        });
                    }
                    else
                    {
                        BatchConvert batchValues = new BatchConvert();

                        if (itemRate.ColumnHeaders)
                        {
                            //Determine Column name
                            dataColumns = DetermineColumnNames(itemRate);
                            // The parsed ServiceType index picks the bare header name, which is
                            // then handed with the same index to GetColumnValues.
                            batchValues.conversionColumnName = dataColumns.ElementAtOrDefault(Convert.ToInt32(itemRate.ServiceType));
                            //Get Column Values
                            batchValues.custValues = GetColumnValues(itemRate, batchValues.conversionColumnName, Convert.ToInt32(itemRate.ServiceType));
                            batchValues.dictValueConverted = batchValues.BatchConvertServiceTypes(batchValues.custValues, itemRate);

                            // The translation list built from the converted service types is
                            // attached to the column, so raw cell text can be turned into
                            // ServiceType values on import.
                            List<TranslationItem> iTransalationItems = batchValues.CreateConversionList(batchValues);
                            importMappings.Add(new ImportMapping
                            {
                                DestinationDescription = "Shipment ⇒ Service Type",
                                DestinationPath = "->Shipment->ServiceType",
                                DestinationTypeString = "PriraVik.BusinessObjects.Shipping.ServiceType",
                                Source = new TranslationMapping
                                {
                                    MappedColumn =
                                 new DataColumn
                                 {
                                     Manipulations = new ManipulateData
                                     {
                                         TranslationItems = iTransalationItems
                                     },
                                     SourceColumnName = "SimpleSource⇒" + dataColumns.ElementAtOrDefault(Convert.ToInt32(itemRate.ServiceType))
                                 }
                                },
                                UniqueMappingID = Guid.NewGuid().ToString()
                            });
                        }
                        else
                        {
                            importMappings.Add(new ImportMapping
                            {
                                DestinationDescription = "Shipment ⇒ Service Type",
                                DestinationPath = "->Shipment->ServiceType",
                                DestinationTypeString = "PriraVik.BusinessObjects.Shipping.ServiceType",
                                Source = new TranslationMapping
                                {
                                    MappedColumn =
                                        new DataColumn { Manipulations = new ManipulateData(), SourceColumnName = "SimpleSource⇒Column" + DetermineIndex(itemRate.ServiceType, 1) }
                                },
                                UniqueMappingID = Guid.NewGuid().ToString()
                            });
                        }
                    }
                }
            }
            catch (Exception)
            {
                // The fallback repeats the RateAllServices test, so a failure can never add a
                // service type to an all-services profile. For a single-service profile it stores
                // the ServiceType value 100 as text. As with package type, the failure itself is
                // not logged.
                if (!itemRate.RateAllServices)
                {
                    importMappings.Add(new ImportMapping
                    {
                        DestinationDescription = "Shipment ⇒ Service Type",
                        DestinationPath = "->Shipment->ServiceType",
                        DestinationTypeString = "PriraVik.BusinessObjects.Shipping.ServiceType",
                        Source = new TranslationMapping { DefaultValue = ((ServiceType)100).ToString() },
                        UniqueMappingID = Guid.NewGuid().ToString()
                    });
                }
            }
            #endregion
            
            #region Default Currency Type
            try
            {
                // Both currency fields receive the same fixed DefaultCurrency text on every run
                // that reaches this point; there is no flag and no column choice for currency.
                importMappings.Add(new ImportMapping
                {
                    DestinationDescription = "Shipment ⇒ Customs Value Currency",
                    DestinationPath = "->Shipment->CustomsValueCurrency",
                    DestinationTypeString = "PriraVik.BusinessObjects.Shipping.CurrencyOptions",
                    Source = new TranslationMapping { DefaultValue = itemRate.DefaultCurrency.ToString() },
                    UniqueMappingID = Guid.NewGuid().ToString()
                });

                importMappings.Add(new ImportMapping
                {
                    DestinationDescription = "Shipment ⇒ Declared Value Currency",
                    DestinationPath = "->Shipment->DeclaredValueCurrency",
                    DestinationTypeString = "PriraVik.BusinessObjects.Shipping.CurrencyOptions",
                    Source = new TranslationMapping { DefaultValue = itemRate.DefaultCurrency.ToString() },
                    UniqueMappingID = Guid.NewGuid().ToString()
                });
            }
            catch (Exception ex)
            {
                Logger(itemRate, _logger, ex, " BuildRate-Currency: ");
            }
            #endregion

            #region Package Weight
            try
            {
                // Weight uses the ordinary pattern: a fixed DefaultWeight when enabled, otherwise
                // a column read only when PackageWeight is not blank. No translation list is
                // attached, so the column text is passed on as read.
                if (itemRate.DefaultWeightEnabled)
                {
                    importMappings.Add(new ImportMapping
                    {
                        DestinationDescription = "Shipment ⇒ Packages ⇒ Weight",
                        DestinationPath = "->Shipment->Packages->Weight",
                        DestinationTypeString = "System.Double",
                        Source = new TranslationMapping { DefaultValue = itemRate.DefaultWeight.ToString() },
                        UniqueMappingID = Guid.NewGuid().ToString()
                    });
                }
                else
                {                    
                    if (!String.IsNullOrWhiteSpace(itemRate.PackageWeight))
                    {
                        if (itemRate.ColumnHeaders)
                        {
                            //Determine Column name
                            dataColumns = DetermineColumnNames(itemRate);

                            importMappings.Add(new ImportMapping
                            {
                                DestinationDescription = "Shipment ⇒ Packages ⇒ Weight",
                                DestinationPath = "->Shipment->Packages->Weight",
                                DestinationTypeString = "System.Double",
                                Source = new TranslationMapping
                                {
                                    MappedColumn =
                                new DataColumn { Manipulations = new ManipulateData(), SourceColumnName = "SimpleSource⇒" + dataColumns.ElementAtOrDefault(Convert.ToInt32(itemRate.PackageWeight)) }
                                },
                                UniqueMappingID = Guid.NewGuid().ToString()
                            });
                        }
                        else
                        {
                            importMappings.Add(new ImportMapping
                            {
                                DestinationDescription = "Shipment ⇒ Packages ⇒ Weight",
                                DestinationPath = "->Shipment->Packages->Weight",
                                DestinationTypeString = "System.Double",
                                Source = new TranslationMapping
                                {
                                    MappedColumn =
                                new DataColumn { Manipulations = new ManipulateData(), SourceColumnName = "SimpleSource⇒Column" + DetermineIndex(itemRate.PackageWeight, 1) }
                                },
                                UniqueMappingID = Guid.NewGuid().ToString()
                            });
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger(itemRate, _logger, ex, " BuildRate-TotalWeight: ");
            }
            #endregion

            #region Default Package Dimensions
            try
            {
                // All three dimensions are added together from DefaultLength, DefaultWidth and
                // DefaultHeight when the default is enabled, so a profile with default dimensions
                // carries length, width and height as fixed values.
                if (itemRate.DefaultDimensionsEnabled)
                {
                    importMappings.Add(new ImportMapping
                    {
                        DestinationDescription = "Shipment ⇒ Packages ⇒ Dimensions ⇒ Length",
                        DestinationPath = "->Shipment->Packages->Dimensions->Length",
                        DestinationTypeString = "System.Decimal",
                        Source = new TranslationMapping { DefaultValue = itemRate.DefaultLength.ToString() },
                        UniqueMappingID = Guid.NewGuid().ToString()
                    });

                    importMappings.Add(new ImportMapping
                    {
                        DestinationDescription = "Shipment ⇒ Packages ⇒ Dimensions ⇒ Width",
                        DestinationPath = "->Shipment->Packages->Dimensions->Width",
                        DestinationTypeString = "System.Decimal",
                        Source = new TranslationMapping { DefaultValue = itemRate.DefaultWidth.ToString() },
                        UniqueMappingID = Guid.NewGuid().ToString()
                    });

                    importMappings.Add(new ImportMapping
                    {
                        DestinationDescription = "Shipment ⇒ Packages ⇒ Dimensions ⇒ Height",
                        DestinationPath = "->Shipment->Packages->Dimensions->Height",
                        DestinationTypeString = "System.Decimal",
                        Source = new TranslationMapping { DefaultValue = itemRate.DefaultHeight.ToString() },
                        UniqueMappingID = Guid.NewGuid().ToString()
                    });
                }
                else
                {
                    // Only PackageLength gates the column branch; width and height are mapped in
                    // the same pass from PackageWidth and PackageHeight without their own blank
                    // test. The three Adds run in sequence inside one try. If PackageWidth is
                    // non-numeric with headers, length is already added, width and height are
                    // skipped, and the catch logs the failure.
                    if (!String.IsNullOrWhiteSpace(itemRate.PackageLength))
                    {
                        if (itemRate.ColumnHeaders)
                        {
                            //Determine Column name
                            dataColumns = DetermineColumnNames(itemRate);
                            importMappings.Add(new ImportMapping
                            {
                                DestinationDescription = "Shipment ⇒ Packages ⇒ Dimensions ⇒ Length",
                                DestinationPath = "->Shipment->Packages->Dimensions->Length",
                                DestinationTypeString = "System.Decimal",
                                Source = new TranslationMapping
                                {
                                    MappedColumn =
                                new DataColumn { Manipulations = new ManipulateData(), SourceColumnName = "SimpleSource⇒" + dataColumns.ElementAtOrDefault(Convert.ToInt32(itemRate.PackageLength)) }
                                },
                                UniqueMappingID = Guid.NewGuid().ToString()
                            });

                            //Determine Column name
                            dataColumns = DetermineColumnNames(itemRate);
                            // DetermineColumnNames is called again before width and again before
                            // height. Each call reassigns dataColumns, so each lookup reads the
                            // names from the most recent call.
                            importMappings.Add(new ImportMapping
                            {
                                DestinationDescription = "Shipment ⇒ Packages ⇒ Dimensions ⇒ Width",
                                DestinationPath = "->Shipment->Packages->Dimensions->Width",
                                DestinationTypeString = "System.Decimal",
                                Source = new TranslationMapping
                                {
                                    MappedColumn =
                                new DataColumn { Manipulations = new ManipulateData(), SourceColumnName = "SimpleSource⇒" + dataColumns.ElementAtOrDefault(Convert.ToInt32(itemRate.PackageWidth)) }
                                },
                                UniqueMappingID = Guid.NewGuid().ToString()
                            });

                            //Determine Column name
                            dataColumns = DetermineColumnNames(itemRate);
                            importMappings.Add(new ImportMapping
                            {
                                DestinationDescription = "Shipment ⇒ Packages ⇒ Dimensions ⇒ Height",
                                DestinationPath = "->Shipment->Packages->Dimensions->Height",
                                DestinationTypeString = "System.Decimal",
                                Source = new TranslationMapping
                                {
                                    MappedColumn =
                                new DataColumn { Manipulations = new ManipulateData(), SourceColumnName = "SimpleSource⇒" + dataColumns.ElementAtOrDefault(Convert.ToInt32(itemRate.PackageHeight)) }
                                },
                                UniqueMappingID = Guid.NewGuid().ToString()
                            });
                        }
                        else
                        {
                            // The positional branch builds the same three dimension mappings, each
                            // from its own selection through DetermineIndex, in the order length,
                            // width, height.
                            importMappings.Add(new ImportMapping
                            {
                                DestinationDescription = "Shipment ⇒ Packages ⇒ Dimensions ⇒ Length",
                                DestinationPath = "->Shipment->Packages->Dimensions->Length",
                                DestinationTypeString = "System.Decimal",
                                Source = new TranslationMapping
                                {
                                    MappedColumn =
                                new DataColumn { Manipulations = new ManipulateData(), SourceColumnName = "SimpleSource⇒Column" + DetermineIndex(itemRate.PackageLength, 1) }
                                },
                                UniqueMappingID = Guid.NewGuid().ToString()
                            });

                            importMappings.Add(new ImportMapping
                            {
                                DestinationDescription = "Shipment ⇒ Packages ⇒ Dimensions ⇒ Width",
                                DestinationPath = "->Shipment->Packages->Dimensions->Width",
                                DestinationTypeString = "System.Decimal",
                                Source = new TranslationMapping
                                {
                                    MappedColumn =
                                new DataColumn { Manipulations = new ManipulateData(), SourceColumnName = "SimpleSource⇒Column" + DetermineIndex(itemRate.PackageWidth, 1) }
                                },
                                UniqueMappingID = Guid.NewGuid().ToString()
                            });

                            importMappings.Add(new ImportMapping
                            {
                                DestinationDescription = "Shipment ⇒ Packages ⇒ Dimensions ⇒ Height",
                                DestinationPath = "->Shipment->Packages->Dimensions->Height",
                                DestinationTypeString = "System.Decimal",
                                Source = new TranslationMapping
                                {
                                    MappedColumn =
                                new DataColumn { Manipulations = new ManipulateData(), SourceColumnName = "SimpleSource⇒Column" + DetermineIndex(itemRate.PackageHeight, 1) }
                                },
                                UniqueMappingID = Guid.NewGuid().ToString()
                            });
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger(itemRate, _logger, ex, " BuildRate-Dims: ");
            }
            #endregion

            #region Default Package Count
            try
            {
                // Package count goes to an Int32 destination: a fixed DefaultPackageCount text
                // when enabled, otherwise a column read only when PackageCount is not blank.
                if (itemRate.DefaultPackageCountEnabled)
                {
                    importMappings.Add(new ImportMapping
                    {
                        DestinationDescription = "Shipment ⇒ Packages ⇒ Number of Packages",
                        DestinationPath = "->Shipment->Packages->NumberOfPackages",
                        DestinationTypeString = "System.Int32",
                        Source = new TranslationMapping { DefaultValue = itemRate.DefaultPackageCount.ToString() },
                        UniqueMappingID = Guid.NewGuid().ToString()
                    });
                }
                else
                {
                    if (!String.IsNullOrWhiteSpace(itemRate.PackageCount))
                    {
                        if (itemRate.ColumnHeaders)
                        {
                            //Determine Column name
                            dataColumns = DetermineColumnNames(itemRate);
                            importMappings.Add(new ImportMapping
                            {
                                DestinationDescription = "Shipment ⇒ Packages ⇒ Number of Packages",
                                DestinationPath = "->Shipment->Packages->NumberOfPackages",
                                DestinationTypeString = "System.Int32",
                                Source = new TranslationMapping
                                {
                                    MappedColumn =
                                new DataColumn { Manipulations = new ManipulateData(), SourceColumnName = "SimpleSource⇒" + dataColumns.ElementAtOrDefault(Convert.ToInt32(itemRate.PackageCount)) }
                                },
                                UniqueMappingID = Guid.NewGuid().ToString()
                            });
                        }
                        else
                        {
                            importMappings.Add(new ImportMapping
                            {
                                DestinationDescription = "Shipment ⇒ Packages ⇒ Number of Packages",
                                DestinationPath = "->Shipment->Packages->NumberOfPackages",
                                DestinationTypeString = "System.Int32",
                                Source = new TranslationMapping
                                {
                                    MappedColumn =
                                new DataColumn { Manipulations = new ManipulateData(), SourceColumnName = "SimpleSource⇒Column" + DetermineIndex(itemRate.PackageCount, 1) }
                                },
                                UniqueMappingID = Guid.NewGuid().ToString()
                            });
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger(itemRate, _logger, ex, " BuildRate-PackageCount: ");
            }
            #endregion
            
            #region Declared Value Amount
            try
            {

                // Declared value is written under the package special services. Its default and
                // column branches match weight and count: a blank DeclaredValue with the default
                // off adds nothing.
                if (itemRate.DefaultDeclaredValueEnabled)
                {
                    importMappings.Add(new ImportMapping
                    {
                        DestinationDescription = "Shipment ⇒ Packages ⇒ Special Services ⇒ Declared Value Amount",
                        DestinationPath = "->Shipment->Packages->SpecialServices->DeclaredValueAmount",
                        DestinationTypeString = "System.Decimal",
                        Source = new TranslationMapping { DefaultValue = itemRate.DefaultDeclaredValue.ToString() },
                        UniqueMappingID = Guid.NewGuid().ToString()
                    });
                }
                else
                {
                    BatchConvert batchValues = new BatchConvert();

                    if (!String.IsNullOrWhiteSpace(itemRate.DeclaredValue))
                    {
                        if (itemRate.ColumnHeaders)
                        {
                            //Determine Column name
                            dataColumns = DetermineColumnNames(itemRate);

                            importMappings.Add(new ImportMapping
                            {
                                DestinationDescription = "Shipment ⇒ Packages ⇒ Special Services ⇒ Declared Value Amount",
                                DestinationPath = "->Shipment->Packages->SpecialServices->DeclaredValueAmount",
                                DestinationTypeString = "System.Decimal",
                                Source = new TranslationMapping
                                {
                                    MappedColumn =
                                new DataColumn { Manipulations = new ManipulateData(), SourceColumnName = "SimpleSource⇒" + dataColumns.ElementAtOrDefault(Convert.ToInt32(itemRate.DeclaredValue)) }
                                },
                                UniqueMappingID = Guid.NewGuid().ToString()
                            });
                        }
                        else
                        {
                            importMappings.Add(new ImportMapping
                            {
                                DestinationDescription = "Shipment ⇒ Packages ⇒ Special Services ⇒ Declared Value Amount",
                                DestinationPath = "->Shipment->Packages->SpecialServices->DeclaredValueAmount",
                                DestinationTypeString = "System.Decimal",
                                Source = new TranslationMapping
                                {
                                    MappedColumn =
                                new DataColumn { Manipulations = new ManipulateData(), SourceColumnName = "SimpleSource⇒Column" + DetermineIndex(itemRate.DeclaredValue, 1) }
                                },
                                UniqueMappingID = Guid.NewGuid().ToString()
                            });
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger(itemRate, _logger, ex, " BuildRate-DeclaredValueAmount: ");
            }
            #endregion

            #region Additonal Charge Options

            #region Sender

            try
            {
                // Transit-time display is only ever switched on here. When ReturnTransitTimes is
                // false no mapping is added; when it is true the stored text is the bool's
                // ToString, the capitalised True.
                if (itemRate.ReturnTransitTimes)
                {
                    importMappings.Add(new ImportMapping
                    {
                        DestinationDescription = "Display Charges ⇒ Display Transit Times",
                        DestinationPath = "->BatchDisplayedCharges->TransitTimeVisible",
                        DestinationTypeString = "System.Boolean",
                        Source = new TranslationMapping() { DefaultValue = itemRate.ReturnTransitTimes.ToString() },
                        UniqueMappingID = Guid.NewGuid().ToString()
                    });

                }
            }
            catch (Exception ex)
            {
                Logger(itemRate, _logger, ex, " BuildRate-TransitTime: ");
            }
            #endregion   

            #endregion
            
            #region Smart Post Hub ID & Endorsement
            try
            {
                // The hub id is cut to its first four characters, so ABCD-extra keeps ABCD. A
                // non-blank id shorter than four characters makes Substring throw an
                // ArgumentOutOfRangeException; the catch logs it and no hub mapping is added.
                if (!String.IsNullOrWhiteSpace(itemRate.SmartPost_DefaultHubID))
                {
                    importMappings.Add(new ImportMapping
                    {
                        DestinationDescription = "Shipment ⇒ SmartPost ⇒ Hub ID",
                        DestinationPath = "->Shipment->SmartPost->HubID",
                        DestinationTypeString = "System.String",
                        Source = new TranslationMapping { DefaultValue = itemRate.SmartPost_DefaultHubID.Substring(0, 4) },
                        UniqueMappingID = Guid.NewGuid().ToString()
                    });
                }                
            }
            catch (Exception ex)
            {
                Logger(itemRate, _logger, ex, " BuildRate-SmartPost HubID: ");
            }

            try
            {
                // The test runs on the text from ToString, so the mapping is added whenever that
                // text has non-whitespace content. The same text then becomes the default value.
                if (!String.IsNullOrWhiteSpace(itemRate.SmartPost_DefaultEndoresement.ToString()))
                {
                    importMappings.Add(new ImportMapping
                    {
                        DestinationDescription = "Shipment ⇒ SmartPost ⇒ Endorsement Type",
                        DestinationPath = "->Shipment->SmartPost->EndorsementType",
                        DestinationTypeString = "PriraVik.BusinessObjects.Shipping.SmartPostEndorsementTypes",
                        Source = new TranslationMapping { DefaultValue = itemRate.SmartPost_DefaultEndoresement.ToString() },
                        UniqueMappingID = Guid.NewGuid().ToString()
                    });
                }
            }
            catch (Exception ex)
            {
                Logger(itemRate, _logger, ex, " BuildRate-SmartPost EndorsementType: ");
            }
            #endregion

            #region Apply Handling Charge - Bool
            try
            {
                // Like transit times, the handling-charge flag is written only when true, as the
                // text True. A false setting leaves the field unmapped instead of storing False.
                if (itemRate.ApplyHandlingChargesToBatch)
                {
                    importMappings.Add(new ImportMapping
                    {
                        DestinationDescription = "⇒ Calculate Handling Charge Flag",
                        DestinationPath = "->CalculateHandlingCharge",
                        DestinationTypeString = "System.Boolean",
                        Source = new TranslationMapping { DefaultValue = itemRate.ApplyHandlingChargesToBatch.ToString() },
                        UniqueMappingID = Guid.NewGuid().ToString()
                    });

                }
            }
            catch (Exception ex)
            {
                Logger(itemRate, _logger, ex, " BuildRate-ApplyHandlingChargesToBatch: ");
            }
            #endregion

            #region Ship Date
            try
            {
                // Ship date has no default. It is mapped from a column only when ShipDate is not
                // blank, and the cell text goes to the DateTime destination without a translation
                // list.
                if (!String.IsNullOrWhiteSpace(itemRate.ShipDate))
                {
                    if (itemRate.ColumnHeaders)
                    {
                        //Determine Column name
                        dataColumns = DetermineColumnNames(itemRate);
                        importMappings.Add(new ImportMapping
                        {
                            DestinationDescription = "Shipment ⇒ Ship Date",
                            DestinationPath = "->Shipment->ShipDate",
                            DestinationTypeString = "System.DateTime",
                            Source = new TranslationMapping
                            {
                                MappedColumn =
                            new DataColumn { Manipulations = new ManipulateData(), SourceColumnName = "SimpleSource⇒" + dataColumns.ElementAtOrDefault(Convert.ToInt32(itemRate.ShipDate)) }
                            },
                            UniqueMappingID = Guid.NewGuid().ToString()
                        });
                    }
                    else
                    {
                        importMappings.Add(new ImportMapping
                        {
                            DestinationDescription = "Shipment ⇒ Ship Date",
                            DestinationPath = "->Shipment->ShipDate",
                            DestinationTypeString = "System.DateTime",
                            Source = new TranslationMapping
                            {
                                MappedColumn =
                            new DataColumn { Manipulations = new ManipulateData(), SourceColumnName = "SimpleSource⇒Column" + DetermineIndex(itemRate.ShipDate, 1) }
                            },
                            UniqueMappingID = Guid.NewGuid().ToString()
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                Logger(itemRate, _logger, ex, " BuildRate-ShipDate: ");
            }
            #endregion
            
            #region Signature Options
            try
            {
                // Signature options follow the translated-column pattern. A fixed
                // DefaultSignatureType is used when enabled. Otherwise, when SignatureType is
                // chosen, header files get a translation list from BatchConvertSignature and
                // positional files get a plain column.
                if (itemRate.DefaultSignatureTypeEnabled)
                {
                    importMappings.Add(new ImportMapping
                    {
                        DestinationDescription = "Shipment ⇒Shipment Special Services ⇒ Signature Options",
                        DestinationPath = "->Shipment->ShipmentSpecialServices->SignatureOptions",
                        DestinationTypeString = "PriraVik.BusinessObjects.Shipping.SignatureTypes",
                        Source = new TranslationMapping { DefaultValue = itemRate.DefaultSignatureType.ToString() },
                        UniqueMappingID = Guid.NewGuid().ToString()
                    });
                }
                else
                {
                    if (!String.IsNullOrWhiteSpace(itemRate.SignatureType))
                    {
                        BatchConvert batchValues = new BatchConvert();

                        if (itemRate.ColumnHeaders)
                        {
                            //Determine Column name
                            dataColumns = DetermineColumnNames(itemRate);
                            // The bare header name chosen here is what GetColumnValues receives;
                            // the prefixed name is built separately inside the mapping.
                            batchValues.conversionColumnName = dataColumns.ElementAtOrDefault(Convert.ToInt32(itemRate.SignatureType));
                            //Get Column Values
                            batchValues.custValues = GetColumnValues(itemRate, batchValues.conversionColumnName, Convert.ToInt32(itemRate.SignatureType));
                            batchValues.dictValueConverted = batchValues.BatchConvertSignature(batchValues.custValues, itemRate);

                            List<TranslationItem> iTransalationItems = batchValues.CreateConversionList(batchValues);
                            importMappings.Add(new ImportMapping
                            {
                                DestinationDescription = "Shipment ⇒Shipment Special Services ⇒ Signature Options",
                                DestinationPath = "->Shipment->ShipmentSpecialServices->SignatureOptions",
                                DestinationTypeString = "PriraVik.BusinessObjects.Shipping.SignatureTypes",
                                Source = new TranslationMapping
                                {
                                    MappedColumn =
                                 new DataColumn
                                 {
                                     Manipulations = new ManipulateData
                                     {
                                         TranslationItems = iTransalationItems
                                     },
                                     SourceColumnName = "SimpleSource⇒" + dataColumns.ElementAtOrDefault(Convert.ToInt32(itemRate.SignatureType))
                                 }
                                },
                                UniqueMappingID = Guid.NewGuid().ToString()
                            });
                        }
                        else
                        {
                            importMappings.Add(new ImportMapping
                            {
                                DestinationDescription = "Shipment ⇒Shipment Special Services ⇒ Signature Options",
                                DestinationPath = "->Shipment->ShipmentSpecialServices->SignatureOptions",
                                DestinationTypeString = "PriraVik.BusinessObjects.Shipping.SignatureTypes",
                                Source = new TranslationMapping
                                {
                                    MappedColumn =
                                        new DataColumn { Manipulations = new ManipulateData(), SourceColumnName = "SimpleSource⇒Column" + DetermineIndex(itemRate.SignatureType, 1) }
                                },
                                UniqueMappingID = Guid.NewGuid().ToString()
                            });
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger(itemRate, _logger, ex, " BuildRate-SignatureType: ");
            }
            #endregion

            #region Dangerous Classification
            try
            {
                // Dangerous-goods type has no default value. It is mapped only when DGType names a
                // column, and with headers BatchConvertDGHazMat supplies the translations for the
                // DangerousGoodsType destination.
                if (!String.IsNullOrWhiteSpace(itemRate.DGType))
                {                    
                    BatchConvert batchValues = new BatchConvert();

                    if (itemRate.ColumnHeaders)
                    {
                        //Determine Column name
                        dataColumns = DetermineColumnNames(itemRate);
                        batchValues.conversionColumnName = dataColumns.ElementAtOrDefault(Convert.ToInt32(itemRate.DGType));
                        //Get Column Values
                        batchValues.custValues = GetColumnValues(itemRate, batchValues.conversionColumnName, Convert.ToInt32(itemRate.DGType));
                        batchValues.dictValueConverted = batchValues.BatchConvertDGHazMat(batchValues.custValues, itemRate);

                        List<TranslationItem> iTransalationItems = batchValues.CreateConversionList(batchValues);
                        importMappings.Add(new ImportMapping
                        {
                            DestinationDescription = "Shipment ⇒ Packages ⇒ Special Services ⇒ Dangerous Goods Type",
                            DestinationPath = "->Shipment->Packages->SpecialServices->DangerousGoodsType",
                            DestinationTypeString = "PriraVik.Rating.BusinessObjects.Enums.DangerousGoodsType",
                            Source = new TranslationMapping
                            {
                                MappedColumn =
                             new DataColumn
                             {
                                 Manipulations = new ManipulateData
                                 {
                                     TranslationItems = iTransalationItems
                                 },
                                 SourceColumnName = "SimpleSource⇒" + dataColumns.ElementAtOrDefault(Convert.ToInt32(itemRate.DGType))
                             }
                            },
                            UniqueMappingID = Guid.NewGuid().ToString()
                        });
                    }
                    else
                    {
                        importMappings.Add(new ImportMapping
                        {
                            DestinationDescription = "Shipment ⇒ Packages ⇒ Special Services ⇒ Dangerous Goods Type",
                            DestinationPath = "->Shipment->Packages->SpecialServices->DangerousGoodsType",
                            DestinationTypeString = "PriraVik.Rating.BusinessObjects.Enums.DangerousGoodsType",
                            Source = new TranslationMapping
                            {
                                MappedColumn =
                                        new DataColumn { Manipulations = new ManipulateData(), SourceColumnName = "SimpleSource⇒Column" + DetermineIndex(itemRate.DGType, 1) }
                            },
                            UniqueMappingID = Guid.NewGuid().ToString()
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                Logger(itemRate, _logger, ex, " BuildRate-DangerousGoodsHazmat: ");
            }
            #endregion
            
            #region COD

            #region COD Flag
            try
            {
                // The COD flag is derived from the same column as the COD amount below. Choosing
                // CODAmount therefore produces two mappings: a boolean flag here and the decimal
                // amount in the next section.
                if (!String.IsNullOrWhiteSpace(itemRate.CODAmount))
                {


                    string codCompareColName = String.Empty;

                    if (itemRate.ColumnHeaders)
                    {
                        dataColumns = DetermineColumnNames(itemRate);
                        // With headers the compare name is the prefixed header name; without
                        // headers it is the prefixed positional name. Both logic items below test
                        // that one column.
                        codCompareColName = "SimpleSource⇒" + dataColumns.ElementAtOrDefault(Convert.ToInt32(itemRate.CODAmount));
                    }
                    else
                        codCompareColName = "SimpleSource⇒Column" + DetermineIndex(itemRate.CODAmount, 1);


                    // The two items are And-joined NotEqual tests, so the flag is true only when
                    // the cell is neither empty nor the text 0. Example: 25.00 gives true, while 0
                    // and an empty cell both give false through the failure column.
                    LogicCombinedStatement logItem = new LogicCombinedStatement();
                    logItem.Items.Add(new LogicItem()
                    {
                        JoinCondition = JoinOperation.And,
                        Column = new DataColumn { Manipulations = new ManipulateData(), SourceColumnName = codCompareColName },
                        ComparisonOperator = LogicComparisons.NotEqual,
                        ComparisonValue = String.Empty,
                        UniqueID = new Guid().ToString()
                    });

                    logItem.Items.Add(new LogicItem()
                    {
                        JoinCondition = JoinOperation.And,
                        Column = new DataColumn { Manipulations = new ManipulateData(), SourceColumnName = codCompareColName },
                        ComparisonOperator = LogicComparisons.NotEqual,
                        ComparisonValue = "0",
                        UniqueID = new Guid().ToString()
                    });

                    logItem.TrueReturnDataColumn = new ImportMapping { Source = new TranslationMapping { DefaultValue = "true" } };
                    List<LogicCombinedStatement> logicList = new List<LogicCombinedStatement>();
                    logicList.Add(logItem);

                    importMappings.Add(new ImportMapping
                    {
                        DestinationDescription = "Shipment ⇒Shipment Special Services ⇒ COD Flag",
                        DestinationPath = "->Shipment->ShipmentSpecialServices->COD",
                        DestinationTypeString = "System.Boolean",
                        Source = new TranslationMapping
                        {
                            LogicItem = new LogicStatements
                            {
                                FailureReturnDataColumn = new ImportMapping { Source = new TranslationMapping { DefaultValue = "false" } },
                                Statements = logicList
                            }
                        }
                    }
                );
                }
            }
            catch (Exception ex)
            {
                Logger(itemRate, _logger, ex, " BuildRate-CODFlag: ");
            }
            #endregion

            #region COD Amount
            try
            {
                // The amount mapping repeats the flag section's column choice in its own try. A
                // failure here leaves the COD flag mapping in place, and a failure in the flag
                // section leaves this one.
                if (!String.IsNullOrWhiteSpace(itemRate.CODAmount))
                {
                    if (itemRate.ColumnHeaders)
                    {
                        //Determine Column name
                        dataColumns = DetermineColumnNames(itemRate);
                        importMappings.Add(new ImportMapping
                        {
                            DestinationDescription = "Shipment ⇒ Shipment Special Services ⇒ COD Amount",
                            DestinationPath = "->Shipment->ShipmentSpecialServices->CODAmount",
                            DestinationTypeString = "System.Decimal",
                            Source = new TranslationMapping
                            {
                                MappedColumn =
                            new DataColumn { Manipulations = new ManipulateData(), SourceColumnName = "SimpleSource⇒" + dataColumns.ElementAtOrDefault(Convert.ToInt32(itemRate.CODAmount)) }
                            },
                            UniqueMappingID = Guid.NewGuid().ToString()
                        });
                    }
                    else
                    {
                        importMappings.Add(new ImportMapping
                        {
                            DestinationDescription = "Shipment ⇒ Shipment Special Services ⇒ COD Amount",
                            DestinationPath = "->Shipment->ShipmentSpecialServices->CODAmount",
                            DestinationTypeString = "System.Decimal",
                            Source = new TranslationMapping
                            {
                                MappedColumn =
                             new DataColumn { Manipulations = new ManipulateData(), SourceColumnName = "SimpleSource⇒Column" + DetermineIndex(itemRate.CODAmount, 1) }
                            },
                            UniqueMappingID = Guid.NewGuid().ToString()
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                Logger(itemRate, _logger, ex, " BuildRate-CODAmount: ");
            }
            #endregion
            
            #endregion

            #region Home Delivery Options

            try
            {
                // Home delivery options are mapped only when a column is chosen. With headers,
                // BatchConvertHomeDeliveryType provides the translation list for the
                // HomeDeliveryType destination; without headers the positional column carries no
                // translations.
                if (!String.IsNullOrWhiteSpace(itemRate.HomeDeliveryOptions))
                {
                    //Determine Column name
                    BatchConvert batchValues = new BatchConvert();

                    if (itemRate.ColumnHeaders)
                    {
                        dataColumns = DetermineColumnNames(itemRate);
                        // The column name is resolved before the values are read, because
                        // GetColumnValues needs both the bare name and the index.
                        batchValues.conversionColumnName = dataColumns.ElementAtOrDefault(Convert.ToInt32(itemRate.HomeDeliveryOptions));
                        //Get Column Values
                        batchValues.custValues = GetColumnValues(itemRate, batchValues.conversionColumnName, Convert.ToInt32(itemRate.HomeDeliveryOptions));
                        batchValues.dictValueConverted = batchValues.BatchConvertHomeDeliveryType(batchValues.custValues, itemRate);

                        List<TranslationItem> iTransalationItems = batchValues.CreateConversionList(batchValues);
                        importMappings.Add(new ImportMapping
                        {
                            DestinationDescription = "Shipment ⇒ Shipment Special Services ⇒ Home Delivery Options",
                            DestinationPath = "->Shipment->ShipmentSpecialServices->HomeDeliveryOptions",
                            DestinationTypeString = "PriraVik.BusinessObjects.Shipping.HomeDeliveryType",
                            Source = new TranslationMapping
                            {
                                MappedColumn =
                             new DataColumn
                             {
                                 Manipulations = new ManipulateData
                                 {
                                     TranslationItems = iTransalationItems
                                 },
                                 SourceColumnName = "SimpleSource⇒" + dataColumns.ElementAtOrDefault(Convert.ToInt32(itemRate.HomeDeliveryOptions))
                             }
                            },
                            UniqueMappingID = Guid.NewGuid().ToString()
                        });

                    }
                    else
                    {

                        importMappings.Add(new ImportMapping
                        {
                            DestinationDescription = "Shipment ⇒ Shipment Special Services ⇒ Home Delivery Options",
                            DestinationPath = "->Shipment->ShipmentSpecialServices->HomeDeliveryOptions",
                            DestinationTypeString = "PriraVik.BusinessObjects.Shipping.HomeDeliveryType",
                            Source = new TranslationMapping
                            {
                                MappedColumn =
                                        new DataColumn { Manipulations = new ManipulateData(), SourceColumnName = "SimpleSource⇒Column" + DetermineIndex(itemRate.HomeDeliveryOptions, 1) }
                            },
                            UniqueMappingID = Guid.NewGuid().ToString()
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                Logger(itemRate, _logger, ex, " BuildRate-HomeDeliveryOptions: ");
            }
            #endregion

            #region Return Shipments

            try
            {
                // Return shipments follow the same translated-column pattern with
                // BatchConvertReturnShipmentType. There is no default option, so a blank
                // ReturnShipmentType leaves returns unmapped.
                if (!String.IsNullOrWhiteSpace(itemRate.ReturnShipmentType))
                {
                    BatchConvert batchValues = new BatchConvert();
                    if (itemRate.ColumnHeaders)
                    {
                        dataColumns = DetermineColumnNames(itemRate);
                        batchValues.conversionColumnName = dataColumns.ElementAtOrDefault(Convert.ToInt32(itemRate.ReturnShipmentType));
                        //Get Column Values
                        batchValues.custValues = GetColumnValues(itemRate, batchValues.conversionColumnName, Convert.ToInt32(itemRate.ReturnShipmentType));
                        batchValues.dictValueConverted = batchValues.BatchConvertReturnShipmentType(batchValues.custValues, itemRate);

                        List<TranslationItem> iTransalationItems = batchValues.CreateConversionList(batchValues);
                        importMappings.Add(new ImportMapping
                        {
                            DestinationDescription = "Shipment ⇒ Shipment Special Services ⇒ Returns",
                            DestinationPath = "->Shipment->ShipmentSpecialServices->Returns",
                            DestinationTypeString = "PriraVik.BusinessObjects.Shipping.ReturnType",
                            Source = new TranslationMapping
                            {
                                MappedColumn = new DataColumn
                                {
                                    Manipulations = new ManipulateData
                                    {
                                        TranslationItems = iTransalationItems
                                    },
                                    SourceColumnName = "SimpleSource⇒" + dataColumns.ElementAtOrDefault(Convert.ToInt32(itemRate.ReturnShipmentType))
                                }
                            },
                            UniqueMappingID = Guid.NewGuid().ToString()
                        });
                    }
                    else
                    {
                        importMappings.Add(new ImportMapping
                        {
                            DestinationDescription = "Shipment ⇒ Shipment Special Services ⇒ Returns",
                            DestinationPath = "->Shipment->ShipmentSpecialServices->Returns",
                            DestinationTypeString = "PriraVik.BusinessObjects.Shipping.ReturnType",

                            Source = new TranslationMapping
                            {
                                MappedColumn = new DataColumn { Manipulations = new ManipulateData(), SourceColumnName = "SimpleSource⇒Column" + DetermineIndex(itemRate.ReturnShipmentType, 1) }
                            },
                            UniqueMappingID = Guid.NewGuid().ToString()
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                Logger(itemRate, _logger, ex, " BuildRate-ReturnShipment: ");
            }
            #endregion

            #region Saturday Delivery

            try
            {
                // Saturday delivery is a true/false logic statement like the residential flag,
                // with keys from BatchConvertSaturdayDelivery. It has no default option, and the
                // whole section is skipped when SaturdayDelivery is blank.
                if (!String.IsNullOrWhiteSpace(itemRate.SaturdayDelivery))
                {
                    BatchConvert batchValues = new BatchConvert();

                    String valueCompare = String.Empty;

                    if (itemRate.ColumnHeaders)
                    {
                        //Determine Column name
                        dataColumns = DetermineColumnNames(itemRate);
                        // valueCompare holds the prefixed name for the logic items, while
                        // conversionColumnName on the next line holds the bare name for value
                        // lookup.
                        valueCompare = "SimpleSource⇒" + dataColumns.ElementAtOrDefault(Convert.ToInt32(itemRate.SaturdayDelivery));
                        batchValues.conversionColumnName = dataColumns.ElementAtOrDefault(Convert.ToInt32(itemRate.SaturdayDelivery));
                        //Get Column Values
                        batchValues.custValues = GetColumnValues(itemRate, batchValues.conversionColumnName, Convert.ToInt32(itemRate.SaturdayDelivery));
                        batchValues.dictValueConverted = batchValues.BatchConvertSaturdayDelivery(batchValues.custValues, itemRate);
                    }
                    else
                        valueCompare = "SimpleSource⇒Column" + DetermineIndex(itemRate.SaturdayDelivery, 1);


                    LogicCombinedStatement logItem = new LogicCombinedStatement();
                    List<LogicCombinedStatement> logicList = new List<LogicCombinedStatement>();

                    // One Or-joined Equal item is added per converted key. A cell matching any key
                    // yields true, and every other cell falls to the false failure column. In the
                    // positional branch the dictionary is not filled here, so the items come from
                    // whatever dictValueConverted holds after construction.
                    foreach (KeyValuePair<string, string> k in batchValues.dictValueConverted)
                    {
                        logItem.Items.Add(new LogicItem()
                        {
                            JoinCondition = JoinOperation.Or,
                            Column = new DataColumn { Manipulations = new ManipulateData(), SourceColumnName = valueCompare },
                            ComparisonOperator = LogicComparisons.Equal,
                            ComparisonValue = k.Key,
                            UniqueID = new Guid().ToString()
                        });
                    }
                    logItem.TrueReturnDataColumn = new ImportMapping { Source = new TranslationMapping { DefaultValue = "true" } };
                    logicList.Add(logItem);

                    importMappings.Add(new ImportMapping
                    {
                        DestinationDescription = "Shipment ⇒ Shipment Special Services ⇒ Saturday Delivery Flag",
                        DestinationPath = "->Shipment->ShipmentSpecialServices->SaturdayDelivery",
                        DestinationTypeString = "System.Boolean",
                        Source = new TranslationMapping
                        {
                            LogicItem = new LogicStatements
                            {
                                FailureReturnDataColumn = new ImportMapping { Source = new TranslationMapping { DefaultValue = "false" } },
                                Statements = logicList
                            }
                        }
                    });
                }
            }
            catch (Exception ex)
            {
                Logger(itemRate, _logger, ex, " BuildRate-SatDelFlag: ");
            }
            #endregion
                

            #region DryIce
            try
            {
                // Dry ice mirrors Saturday delivery: a logic statement whose keys come from
                // BatchConvertDryIce, written to the package-level IsDryIce flag.
                if (!String.IsNullOrWhiteSpace(itemRate.DryIce))
                {                    

                    BatchConvert batchValues = new BatchConvert();

                    String valueCompare = String.Empty;

                    if (itemRate.ColumnHeaders)
                    {
                        //Determine Column name
                        dataColumns = DetermineColumnNames(itemRate);
                        valueCompare = "SimpleSource⇒" + dataColumns.ElementAtOrDefault(Convert.ToInt32(itemRate.DryIce));
                        batchValues.conversionColumnName = dataColumns.ElementAtOrDefault(Convert.ToInt32(itemRate.DryIce));
                        //Get Column Values
                        batchValues.custValues = GetColumnValues(itemRate, batchValues.conversionColumnName, Convert.ToInt32(itemRate.DryIce));
                        batchValues.dictValueConverted = batchValues.BatchConvertDryIce(batchValues.custValues, itemRate);
                    }
                    else
                        valueCompare = "SimpleSource⇒Column" + DetermineIndex(itemRate.DryIce, 1);


                    LogicCombinedStatement logItem = new LogicCombinedStatement();
                    List<LogicCombinedStatement> logicList = new List<LogicCombinedStatement>();

                    // Each key adds one Or item against valueCompare; only the keys are used,
                    // exactly as in the Saturday delivery loop.
                    foreach (KeyValuePair<string, string> k in batchValues.dictValueConverted)
                    {
                        logItem.Items.Add(new LogicItem()
                        {
                            JoinCondition = JoinOperation.Or,
                            Column = new DataColumn { Manipulations = new ManipulateData(), SourceColumnName = valueCompare },
                            ComparisonOperator = LogicComparisons.Equal,
                            ComparisonValue = k.Key,
                            UniqueID = new Guid().ToString()
                        });
                    }
                    logItem.TrueReturnDataColumn = new ImportMapping { Source = new TranslationMapping { DefaultValue = "true" } };
                    logicList.Add(logItem);
                    importMappings.Add(new ImportMapping
                    {
                        DestinationDescription = "Shipment⇒ Packages ⇒ Special Services ⇒ Dry Ice Flag",
                        DestinationPath = "->Shipment->Packages->SpecialServices->IsDryIce",
                        DestinationTypeString = "System.Boolean",
                        Source = new TranslationMapping
                        {
                            LogicItem = new LogicStatements
                            {
                                FailureReturnDataColumn = new ImportMapping { Source = new TranslationMapping { DefaultValue = "false" } },
                                Statements = logicList
                            }
                        }
                    });                    
                }
            }
            catch (Exception ex)
            {
                Logger(itemRate, _logger, ex, " BuildRate-DryIceFlag: ");
            }
            #endregion
            
            #region BrokerSelect - SmartConvertBroker
            try
            {
                // Broker select yields two mappings from one column: this flag and, in the next
                // try, a translated broker type. The flag has a single NotEqual test against empty
                // text, so any non-empty cell sets it to true.
                if (!String.IsNullOrWhiteSpace(itemRate.BrokerSelect))
                {                    
                    string valueCompare = string.Empty;

                    if (itemRate.ColumnHeaders)
                    {
                        dataColumns = DetermineColumnNames(itemRate);
                        valueCompare = "SimpleSource⇒" + dataColumns.ElementAtOrDefault(Convert.ToInt32(itemRate.BrokerSelect));
                    }
                    else
                        valueCompare = "SimpleSource⇒Column" + DetermineIndex(itemRate.BrokerSelect, 1);

                    LogicCombinedStatement logItem = new LogicCombinedStatement();
                    logItem.Items.Add(new LogicItem()
                    {
                        JoinCondition = JoinOperation.And,
                        Column = new DataColumn { Manipulations = new ManipulateData(), SourceColumnName = valueCompare },
                        ComparisonOperator = LogicComparisons.NotEqual,
                        ComparisonValue = string.Empty,
                        UniqueID = new Guid().ToString()
                    });

                    logItem.TrueReturnDataColumn = new ImportMapping { Source = new TranslationMapping { DefaultValue = "true" } };
                    List<LogicCombinedStatement> logicList = new List<LogicCombinedStatement>();
                    logicList.Add(logItem);

                    importMappings.Add(new ImportMapping
                    {
                        DestinationDescription = "Shipment ⇒ Shipment Special Services ⇒ Broker Select Flag",
                        DestinationPath = "->Shipment->ShipmentSpecialServices->BrokerSelect",
                        DestinationTypeString = "System.Boolean",
                        Source = new TranslationMapping
                        {
                            LogicItem = new LogicStatements
                            {
                                FailureReturnDataColumn = new ImportMapping { Source = new TranslationMapping { DefaultValue = "false" } },
                                Statements = logicList
                            }
                        }
                    });
                }
            }
            catch (Exception ex)
            {
                Logger(itemRate, _logger, ex, " BuildRate-BrokerSelectFlag: ");
            }

            try
            {
                // The broker type mapping runs in a separate try, so a failure in either broker
                // mapping leaves the other in place. With headers its translations come from
                // BatchConvertBrokerSelect.
                if (!String.IsNullOrWhiteSpace(itemRate.BrokerSelect))
                {
                    BatchConvert batchValues = new BatchConvert();

                    if (itemRate.ColumnHeaders)
                    {
                        //Determine Column name
                        dataColumns = DetermineColumnNames(itemRate);
                        batchValues.conversionColumnName = dataColumns.ElementAtOrDefault(Convert.ToInt32(itemRate.BrokerSelect));
                        //Get Column Values
                        batchValues.custValues = GetColumnValues(itemRate, batchValues.conversionColumnName, Convert.ToInt32(itemRate.BrokerSelect));
                        // The broker values are converted with the settings in itemRate, and the
                        // list built from them is attached to the broker column.
                        batchValues.dictValueConverted = batchValues.BatchConvertBrokerSelect(batchValues.custValues, itemRate);

                        List<TranslationItem> iTransalationItems = batchValues.CreateConversionList(batchValues);
                        importMappings.Add(new ImportMapping
                        {
                            DestinationDescription = "Shipment ⇒ Shipment Special Services ⇒ Broker Clearance Brokerage",
                            DestinationPath = "->Shipment_ShipmentSpecialServices_BrokerClearanceBrokerageType",
                            DestinationTypeString = "PriraVik.Rating.BusinessObjects.Enums.BrokerType",
                            Source = new TranslationMapping
                            {
                                MappedColumn =
                             new DataColumn
                             {
                                 Manipulations = new ManipulateData
                                 {
                                     TranslationItems = iTransalationItems
                                 },
                                 SourceColumnName = "SimpleSource⇒" + dataColumns.ElementAtOrDefault(Convert.ToInt32(itemRate.BrokerSelect))
                             }
                            },
                            UniqueMappingID = Guid.NewGuid().ToString()
                        });
                    }
                    else
                    {
                        importMappings.Add(new ImportMapping
                        {
                            DestinationDescription = "Shipment ⇒ Shipment Special Services ⇒ Broker Clearance Brokerage",
                            DestinationPath = "->Shipment_ShipmentSpecialServices_BrokerClearanceBrokerageType",
                            DestinationTypeString = "PriraVik.Rating.BusinessObjects.Enums.BrokerType",
                            Source = new TranslationMapping
                            {
                                MappedColumn =
                                        new DataColumn { Manipulations = new ManipulateData(), SourceColumnName = "SimpleSource⇒Column" + DetermineIndex(itemRate.BrokerSelect, 1) }
                            },
                            UniqueMappingID = Guid.NewGuid().ToString()
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                Logger(itemRate, _logger, ex, " BuildRate-BrokerSelect: ");
            }
            #endregion

            #region LTL

            #region NMFC/Class
            try
            {
                // LTL packaging uses a fixed LTLDefaultPackageType when enabled. Otherwise
                // LTLSkidTypeValue selects the column, and with headers BatchConvertLTLPackageType
                // supplies the translations.
                if (itemRate.LTLEnableDefaultPackageType)
                {
                    importMappings.Add(new ImportMapping
                    {
                        DestinationDescription = "Shipment ⇒ LTL Freight ⇒ LTL Line Items ⇒ LTL Packaging",
                        DestinationPath = "->Shipment->LTLFreight->LTLLineItems->Packaging",
                        DestinationTypeString = "PriraVik.BusinessObjects.Shipping.LTLPackaging",
                        Source = new TranslationMapping { DefaultValue = itemRate.LTLDefaultPackageType.ToString() },
                        UniqueMappingID = Guid.NewGuid().ToString()
                    });
                }
                else
                {
                    if (!String.IsNullOrWhiteSpace(itemRate.LTLSkidTypeValue))
                    {
                        BatchConvert batchValues = new BatchConvert();

                        if (itemRate.ColumnHeaders)
                        {
                            //Determine Column name
                            dataColumns = DetermineColumnNames(itemRate);
                            batchValues.conversionColumnName = dataColumns.ElementAtOrDefault(Convert.ToInt32(itemRate.LTLSkidTypeValue));
                            //Get Column Values
                            batchValues.custValues = GetColumnValues(itemRate, batchValues.conversionColumnName, Convert.ToInt32(itemRate.LTLSkidTypeValue));
                            batchValues.dictValueConverted = batchValues.BatchConvertLTLPackageType(batchValues.custValues, itemRate);

                            List<TranslationItem> iTransalationItems = batchValues.CreateConversionList(batchValues);
                            importMappings.Add(new ImportMapping
                            {
                                DestinationDescription = "Shipment ⇒ LTL Freight ⇒ LTL Line Items ⇒ LTL Packaging",
                                DestinationPath = "->Shipment->LTLFreight->LTLLineItems->Packaging",
                                DestinationTypeString = "PriraVik.BusinessObjects.Shipping.LTLPackaging",
                                Source = new TranslationMapping
                                {
                                    MappedColumn =
                                 new DataColumn
                                 {
                                     Manipulations = new ManipulateData
                                     {
                                         TranslationItems = iTransalationItems
                                     },
                                     SourceColumnName = "SimpleSource⇒" + dataColumns.ElementAtOrDefault(Convert.ToInt32(itemRate.LTLSkidTypeValue))
                                 }
                                },
                                UniqueMappingID = Guid.NewGuid().ToString()
                            });
                        }
                        else
                        {
                            importMappings.Add(new ImportMapping
                            {
                                DestinationDescription = "Shipment ⇒ LTL Freight ⇒ LTL Line Items ⇒ LTL Packaging",
                                DestinationPath = "->Shipment->LTLFreight->LTLLineItems->Packaging",
                                DestinationTypeString = "PriraVik.BusinessObjects.Shipping.LTLPackaging",
                                Source = new TranslationMapping
                                {
                                    MappedColumn =
                                        new DataColumn { Manipulations = new ManipulateData(), SourceColumnName = "SimpleSource⇒Column" + DetermineIndex(itemRate.LTLSkidTypeValue, 1) }
                                },
                                UniqueMappingID = Guid.NewGuid().ToString()
                            });
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Logger(itemRate, _logger, ex, " BuildRate-LTLPackageType: ");
            }
            #endregion


            #region Payor Role
            try
            {
                // The payor role pairs the default LTLDefaultpaymenttype with the column selection
                // LTLPayMentTerms and the converter BatchConvertLTLRole. The next section pairs
                // LTLDefaultpayterms with LTLPayMentType.
                if (itemRate.LTLEnableDefaultRole)
                {
                    importMappings.Add(new ImportMapping
                    {
                        DestinationDescription = "Shipment ⇒ LTL Freight ⇒ LTL Freight Payor Role Type",
                        DestinationPath = "->Shipment->LTLFreight->LTLFreightPayorRoleType",
                        DestinationTypeString = "PriraVik.BusinessObjects.Shipping.FreightPayorRoleType",
                        Source = new TranslationMapping { DefaultValue = itemRate.LTLDefaultpaymenttype.ToString() },
                        UniqueMappingID = Guid.NewGuid().ToString()
                    });
                }
                else
                {
                    if (!String.IsNullOrWhiteSpace(itemRate.LTLPayMentTerms))
                    {
                        BatchConvert batchValues = new BatchConvert();

                        if (itemRate.ColumnHeaders)
                        {
                            //Determine Column name
                            dataColumns = DetermineColumnNames(itemRate);
                            batchValues.conversionColumnName = dataColumns.ElementAtOrDefault(Convert.ToInt32(itemRate.LTLPayMentTerms));
                            //Get Column Values
                            batchValues.custValues = GetColumnValues(itemRate, batchValues.conversionColumnName, Convert.ToInt32(itemRate.LTLPayMentTerms));
                            batchValues.dictValueConverted = batchValues.BatchConvertLTLRole(batchValues.custValues, itemRate);

                            List<TranslationItem> iTransalationItems = batchValues.CreateConversionList(batchValues);
                            importMappings.Add(new ImportMapping
                            {
                                DestinationDescription = "Shipment ⇒ LTL Freight ⇒ LTL Freight Payor Role Type",
                                DestinationPath = "->Shipment->LTLFreight->LTLFreightPayorRoleType",
                                DestinationTypeString = "PriraVik.BusinessObjects.Shipping.FreightPayorRoleType",
                                Source = new TranslationMapping
                                {
                                    MappedColumn =
                                 new DataColumn
                                 {
                                     Manipulations = new ManipulateData
                                     {
                                         TranslationItems = iTransalationItems
                                     },
                                     SourceColumnName = "SimpleSource⇒" + dataColumns.ElementAtOrDefault(Convert.ToInt32(itemRate.LTLPayMentTerms))
                                 }
                                },
                                UniqueMappingID = Guid.NewGuid().ToString()
                            });
                        }
                        else
                        {
                            importMappings.Add(new ImportMapping
                            {
                                DestinationDescription = "Shipment ⇒ LTL Freight ⇒ LTL Freight Payor Role Type",
                                DestinationPath = "->Shipment->LTLFreight->LTLFreightPayorRoleType",
                                DestinationTypeString = "PriraVik.BusinessObjects.Shipping.FreightPayorRoleType",
                                Source = new TranslationMapping
                                {
                                    MappedColumn =
                                        new DataColumn { Manipulations = new ManipulateData(), SourceColumnName = "SimpleSource⇒Column" + DetermineIndex(itemRate.LTLPayMentTerms, 1) }
                                },
                                UniqueMappingID = Guid.NewGuid().ToString()
                            });
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Logger(itemRate, _logger, ex, " BuildRate-LTLPayorRole: ");
            }
            #endregion

            #region Payment Type
            try
            {
                // The LTL payment type takes its default from LTLDefaultpayterms and its column
                // from LTLPayMentType, translated by BatchConvertLTLPaymentType for the
                // PaymentTypesLTL destination.
                if (itemRate.LTLEnableDefaultPaymentType)
                {
                    importMappings.Add(new ImportMapping
                    {
                        DestinationDescription = "Shipment ⇒ LTL Freight ⇒ LTL Payment Type",
                        DestinationPath = "->Shipment->LTLFreight->LTLPaymentType",
                        DestinationTypeString = "PriraVik.BusinessObjects.Shipping.PaymentTypesLTL",
                        Source = new TranslationMapping { DefaultValue = itemRate.LTLDefaultpayterms.ToString() },
                        UniqueMappingID = Guid.NewGuid().ToString()
                    });
                }
                else
                {
                    if (!String.IsNullOrWhiteSpace(itemRate.LTLPayMentType))
                    {
                        BatchConvert batchValues = new BatchConvert();

                        if (itemRate.ColumnHeaders)
                        {
                            //Determine Column name
                            dataColumns = DetermineColumnNames(itemRate);
                            batchValues.conversionColumnName = dataColumns.ElementAtOrDefault(Convert.ToInt32(itemRate.LTLPayMentType));
                            //Get Column Values
                            batchValues.custValues = GetColumnValues(itemRate, batchValues.conversionColumnName, Convert.ToInt32(itemRate.LTLPayMentType));
                            batchValues.dictValueConverted = batchValues.BatchConvertLTLPaymentType(batchValues.custValues, itemRate);

                            List<TranslationItem> iTransalationItems = batchValues.CreateConversionList(batchValues);
                            importMappings.Add(new ImportMapping
                            {
                                DestinationDescription = "Shipment ⇒ LTL Freight ⇒ LTL Payment Type",
                                DestinationPath = "->Shipment->LTLFreight->LTLPaymentType",
                                DestinationTypeString = "PriraVik.BusinessObjects.Shipping.PaymentTypesLTL",
                                Source = new TranslationMapping
                                {
                                    MappedColumn =
                                 new DataColumn
                                 {
                                     Manipulations = new ManipulateData
                                     {
                                         TranslationItems = iTransalationItems
                                     },
                                     SourceColumnName = "SimpleSource⇒" + dataColumns.ElementAtOrDefault(Convert.ToInt32(itemRate.LTLPayMentType))
                                 }
                                },
                                UniqueMappingID = Guid.NewGuid().ToString()
                            });
                        }
                        else
                        {
                            importMappings.Add(new ImportMapping
                            {
                                DestinationDescription = "Shipment ⇒ LTL Freight ⇒ LTL Payment Type",
                                DestinationPath = "->Shipment->LTLFreight->LTLPaymentType",
                                DestinationTypeString = "PriraVik.BusinessObjects.Shipping.PaymentTypesLTL",
                                Source = new TranslationMapping
                                {
                                    MappedColumn =
                                        new DataColumn { Manipulations = new ManipulateData(), SourceColumnName = "SimpleSource⇒Column" + DetermineIndex(itemRate.LTLPayMentType, 1) }
                                },
                                UniqueMappingID = Guid.NewGuid().ToString()
                            });
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Logger(itemRate, _logger, ex, " BuildRate-LTLShipmentTerms: ");
            }
            #endregion

            #region AccountNumber
            try
            {
                // The billing account number is a plain string field. It is a fixed
                // LTLDefaultAccountNumber text when enabled, otherwise the column chosen by
                // LTLAccount with no translation list.
                if (itemRate.LTLEnableDefaultAccountNumber)
                {
                    importMappings.Add(new ImportMapping
                    {
                        DestinationDescription = "Shipment ⇒ LTL Freight ⇒Billing Address ⇒Account Number",
                        DestinationPath = "->Shipment->LTLFreight->BillingAddress->AccountNumber",
                        DestinationTypeString = "System.String",
                        Source = new TranslationMapping { DefaultValue = itemRate.LTLDefaultAccountNumber.ToString() },
                        UniqueMappingID = Guid.NewGuid().ToString()
                    });
                }
                else
                {
                    if (!String.IsNullOrWhiteSpace(itemRate.LTLAccount))
                    {
                        if (itemRate.ColumnHeaders)
                        {
                            //Determine Column name
                            dataColumns = DetermineColumnNames(itemRate);

                            importMappings.Add(new ImportMapping
                            {
                                DestinationDescription = "Shipment ⇒ LTL Freight ⇒Billing Address ⇒Account Number",
                                DestinationPath = "->Shipment->LTLFreight->BillingAddress->AccountNumber",
                                DestinationTypeString = "System.String",
                                Source = new TranslationMapping
                                {
                                    MappedColumn =
                                new DataColumn { Manipulations = new ManipulateData(), SourceColumnName = "SimpleSource⇒" + dataColumns.ElementAtOrDefault(Convert.ToInt32(itemRate.LTLAccount)) }
                                },
                                UniqueMappingID = Guid.NewGuid().ToString()
                            });
                        }
                        else
                        {
                            importMappings.Add(new ImportMapping
                            {
                                DestinationDescription = "Shipment ⇒ LTL Freight ⇒Billing Address ⇒Account Number",
                                DestinationPath = "->Shipment->LTLFreight->BillingAddress->AccountNumber",
                                DestinationTypeString = "System.String",
                                Source = new TranslationMapping
                                {
                                    MappedColumn =
                                new DataColumn { Manipulations = new ManipulateData(), SourceColumnName = "SimpleSource⇒Column" + DetermineIndex(itemRate.LTLAccount, 1) }
                                },
                                UniqueMappingID = Guid.NewGuid().ToString()
                            });
                        }

                    }
                }

            }
            catch (Exception ex)
            {
                Logger(itemRate, _logger, ex, " BuildRate-LTLAccountNumber: ");
            }

            //GetNMFCValue
            try
            {                
                // This converter serves both branches: in the default branch it converts the
                // single default class, and in the header branch it converts the column values.
                BatchConvert batchValues = new BatchConvert();
                if (itemRate.LTLEnableDefaultClass)
                {
                    //Get Column Values
                    batchValues.custValues.Add(itemRate.LTLDefaultClass);
                    // With a default class, the same converter used for column values runs on a
                    // one-element list holding LTLDefaultClass. The stored default is therefore
                    // the converted value, not the raw setting.
                    batchValues.dictValueConverted = batchValues.BatchConvertLTLClass(batchValues.custValues, itemRate);
                    String nmfccVal = String.Empty;
                    // The loop keeps the value of the last pair it visits. If the dictionary holds
                    // one entry, that entry's value is used; if it is empty, nmfccVal stays the
                    // empty string and that is what gets stored.
                    foreach (KeyValuePair<string, string> k in batchValues.dictValueConverted)
                    {
                        nmfccVal = k.Value;
                    }
                    importMappings.Add(new ImportMapping
                    {
                        DestinationDescription = "Shipment ⇒LTL Freight ⇒LTL Line Items ⇒NMFC Item Number",
                        DestinationPath = "->Shipment->LTLFreight->LTLLineItems->NMFCClass",
                        DestinationTypeString = "PriraVik.BusinessObjects.Shipping.LTLNMFCClassType",
                        Source = new TranslationMapping { DefaultValue = nmfccVal.ToString() },
                        UniqueMappingID = Guid.NewGuid().ToString()
                    });
                }
                else
                {
                    // Without a default, a chosen LTLClass column is mapped. With headers its
                    // values go through the same BatchConvertLTLClass conversion, this time
                    // attached as a translation list instead of being folded into one fixed value.
                    if (!String.IsNullOrWhiteSpace(itemRate.LTLClass))
                    {
                        if (itemRate.ColumnHeaders)
                        {
                            //Determine Column name
                            dataColumns = DetermineColumnNames(itemRate);
                            batchValues.conversionColumnName = dataColumns.ElementAtOrDefault(Convert.ToInt32(itemRate.LTLClass));
                            //Get Column Values
                            batchValues.custValues = GetColumnValues(itemRate, batchValues.conversionColumnName, Convert.ToInt32(itemRate.LTLClass));
                            batchValues.dictValueConverted = batchValues.BatchConvertLTLClass(batchValues.custValues, itemRate);

                            List<TranslationItem> iTransalationItems = batchValues.CreateConversionList(batchValues);
                            importMappings.Add(new ImportMapping
                            {
                                DestinationDescription = "Shipment ⇒LTL Freight ⇒LTL Line Items ⇒NMFC Item Number",
                                DestinationPath = "->Shipment->LTLFreight->LTLLineItems->NMFCClass",
                                DestinationTypeString = "PriraVik.BusinessObjects.Shipping.LTLNMFCClassType",
                                Source = new TranslationMapping
                                {
                                    MappedColumn =
                                 new DataColumn
                                 {
                                     Manipulations = new ManipulateData
                                     {
                                         TranslationItems = iTransalationItems
                                     },
                                     SourceColumnName = "SimpleSource⇒" + dataColumns.ElementAtOrDefault(Convert.ToInt32(itemRate.LTLClass))
                                 }
                                },
                                UniqueMappingID = Guid.NewGuid().ToString()
                            });
                        }
                        else
                        {
                            importMappings.Add(new ImportMapping
                            {
                                DestinationDescription = "Shipment ⇒LTL Freight ⇒LTL Line Items ⇒NMFC Item Number",
                                DestinationPath = "->Shipment->LTLFreight->LTLLineItems->NMFCClass",
                                DestinationTypeString = "PriraVik.BusinessObjects.Shipping.LTLNMFCClassType",
                                Source = new TranslationMapping
                                {
                                    MappedColumn =
                                        new DataColumn { Manipulations = new ManipulateData(), SourceColumnName = "SimpleSource⇒Column" + DetermineIndex(itemRate.LTLClass, 1) }
                                },
                                UniqueMappingID = Guid.NewGuid().ToString()
                            });
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Logger(itemRate, _logger, ex, " BuildRate-LTLNMFCClass: ");
            }
            #endregion
            
            #region Services
            try
            {
                // The LTL special services from here on have no default. Each is mapped only when
                // its column is chosen, and with headers its values go through BatchConvertBool
                // with that service's own Convert_ setting from itemRate.
                if (!String.IsNullOrWhiteSpace(itemRate.LTLInsideDelivery))
                {
                    BatchConvert batchValues = new BatchConvert();

                    if (itemRate.ColumnHeaders)
                    {
                        //Determine Column name
                        dataColumns = DetermineColumnNames(itemRate);
                        batchValues.conversionColumnName = dataColumns.ElementAtOrDefault(Convert.ToInt32(itemRate.LTLInsideDelivery));
                        //Get Column Values
                        batchValues.custValues = GetColumnValues(itemRate, batchValues.conversionColumnName, Convert.ToInt32(itemRate.LTLInsideDelivery));
                        // Convert_LTLInsideDelivery is the setting handed to the bool converter
                        // for this column only; each following service passes its own setting
                        // instead of sharing one.
                        batchValues.dictValueConverted = batchValues.BatchConvertBool(batchValues.custValues, itemRate.Convert_LTLInsideDelivery);

                        List<TranslationItem> iTransalationItems = batchValues.CreateConversionList(batchValues);
                        importMappings.Add(new ImportMapping
                        {
                            DestinationDescription = "Shipment ⇒ LTL Freight ⇒ Special Services ⇒ Inside Delivery",
                            DestinationPath = "->Shipment->LTLFreight->SpecialServices->InsideDelivery",
                            DestinationTypeString = "System.Boolean",
                            Source = new TranslationMapping
                            {
                                MappedColumn =
                             new DataColumn
                             {
                                 Manipulations = new ManipulateData
                                 {
                                     TranslationItems = iTransalationItems
                                 },
                                 SourceColumnName = "SimpleSource⇒" + dataColumns.ElementAtOrDefault(Convert.ToInt32(itemRate.LTLInsideDelivery))
                             }
                            },
                            UniqueMappingID = Guid.NewGuid().ToString()
                        });
                    }
                    else
                    {
                        importMappings.Add(new ImportMapping
                        {
                            DestinationDescription = "Shipment ⇒ LTL Freight ⇒ Special Services ⇒ Inside Delivery",
                            DestinationPath = "->Shipment->LTLFreight->SpecialServices->InsideDelivery",
                            DestinationTypeString = "System.Boolean",
                            Source = new TranslationMapping
                            {
                                MappedColumn =
                                        new DataColumn { Manipulations = new ManipulateData(), SourceColumnName = "SimpleSource⇒Column" + DetermineIndex(itemRate.LTLInsideDelivery, 1) }
                            },
                            UniqueMappingID = Guid.NewGuid().ToString()
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                Logger(itemRate, _logger, ex, " BuildRate-LTLInsideDelivery: ");
            }

            try
            {
                // Inside pickup repeats the inside-delivery pattern with LTLInsidePickup and
                // Convert_LTLInsidePickup, writing to the InsidePickup flag.
                if (!String.IsNullOrWhiteSpace(itemRate.LTLInsidePickup))
                {
                    BatchConvert batchValues = new BatchConvert();

                    if (itemRate.ColumnHeaders)
                    {
                        //Determine Column name
                        dataColumns = DetermineColumnNames(itemRate);
                        batchValues.conversionColumnName = dataColumns.ElementAtOrDefault(Convert.ToInt32(itemRate.LTLInsidePickup));
                        //Get Column Values
                        batchValues.custValues = GetColumnValues(itemRate, batchValues.conversionColumnName, Convert.ToInt32(itemRate.LTLInsidePickup));
                        batchValues.dictValueConverted = batchValues.BatchConvertBool(batchValues.custValues, itemRate.Convert_LTLInsidePickup);

                        List<TranslationItem> iTransalationItems = batchValues.CreateConversionList(batchValues);
                        importMappings.Add(new ImportMapping
                        {
                            DestinationDescription = "Shipment ⇒ LTL Freight ⇒ Special Services ⇒ Inside Pickup",
                            DestinationPath = "->Shipment->LTLFreight->SpecialServices->InsidePickup",
                            DestinationTypeString = "System.Boolean",
                            Source = new TranslationMapping
                            {
                                MappedColumn =
                             new DataColumn
                             {
                                 Manipulations = new ManipulateData
                                 {
                                     TranslationItems = iTransalationItems
                                 },
                                 SourceColumnName = "SimpleSource⇒" + dataColumns.ElementAtOrDefault(Convert.ToInt32(itemRate.LTLInsidePickup))
                             }
                            },
                            UniqueMappingID = Guid.NewGuid().ToString()
                        });
                    }
                    else
                    {
                        importMappings.Add(new ImportMapping
                        {
                            DestinationDescription = "Shipment ⇒ LTL Freight ⇒ Special Services ⇒ Inside Pickup",
                            DestinationPath = "->Shipment->LTLFreight->SpecialServices->InsidePickup",
                            DestinationTypeString = "System.Boolean",
                            Source = new TranslationMapping
                            {
                                MappedColumn =
                                        new DataColumn { Manipulations = new ManipulateData(), SourceColumnName = "SimpleSource⇒Column" + DetermineIndex(itemRate.LTLInsidePickup, 1) }
                            },
                            UniqueMappingID = Guid.NewGuid().ToString()
                        });
                    }
                }

            }
            catch (Exception ex)
            {
                Logger(itemRate, _logger, ex, " BuildRate-LTLInsidePickup: ");
            }

            try
            {
                // The LTL hazmat flag is written on the line items instead of the special
                // services, using LTLHazmat and Convert_LTLHazmat.
                if (!String.IsNullOrWhiteSpace(itemRate.LTLHazmat))
                {
                    BatchConvert batchValues = new BatchConvert();

                    if (itemRate.ColumnHeaders)
                    {
                        //Determine Column name
                        dataColumns = DetermineColumnNames(itemRate);
                        batchValues.conversionColumnName = dataColumns.ElementAtOrDefault(Convert.ToInt32(itemRate.LTLHazmat));
                        //Get Column Values
                        batchValues.custValues = GetColumnValues(itemRate, batchValues.conversionColumnName, Convert.ToInt32(itemRate.LTLHazmat));
                        batchValues.dictValueConverted = batchValues.BatchConvertBool(batchValues.custValues, itemRate.Convert_LTLHazmat);

                        List<TranslationItem> iTransalationItems = batchValues.CreateConversionList(batchValues);
                        importMappings.Add(new ImportMapping
                        {
                            DestinationDescription = "Shipment ⇒ LTL Freight ⇒ LTL Line Items ⇒ HazMat Flag",
                            DestinationPath = "->Shipment->LTLFreight->LTLLineItems->HazMatFlag",
                            DestinationTypeString = "System.Boolean",
                            Source = new TranslationMapping
                            {
                                MappedColumn =
                             new DataColumn
                             {
                                 Manipulations = new ManipulateData
                                 {
                                     TranslationItems = iTransalationItems
                                 },
                                 SourceColumnName = "SimpleSource⇒" + dataColumns.ElementAtOrDefault(Convert.ToInt32(itemRate.LTLHazmat))
                             }
                            },
                            UniqueMappingID = Guid.NewGuid().ToString()
                        });
                    }
                    else
                    {
                        importMappings.Add(new ImportMapping
                        {
                            DestinationDescription = "Shipment ⇒ LTL Freight ⇒ LTL Line Items ⇒ HazMat Flag",
                            DestinationPath = "->Shipment->LTLFreight->LTLLineItems->HazMatFlag",
                            DestinationTypeString = "System.Boolean",
                            Source = new TranslationMapping
                            {
                                MappedColumn =
                                        new DataColumn { Manipulations = new ManipulateData(), SourceColumnName = "SimpleSource⇒Column" + DetermineIndex(itemRate.LTLHazmat, 1) }
                            },
                            UniqueMappingID = Guid.NewGuid().ToString()
                        });
                    }
                }


            }
            catch (Exception ex)
            {
                Logger(itemRate, _logger, ex, " BuildRate-LTLHazmat: ");
            }

            try
            {
                // Lift gate at delivery uses LTLLiftGateDelivery with Convert_LTLLiftGateDelivery;
                // its failures are logged under their own label.
                if (!String.IsNullOrWhiteSpace(itemRate.LTLLiftGateDelivery))
                {
                    BatchConvert batchValues = new BatchConvert();

                    if (itemRate.ColumnHeaders)
                    {
                        //Determine Column name
                        dataColumns = DetermineColumnNames(itemRate);
                        batchValues.conversionColumnName = dataColumns.ElementAtOrDefault(Convert.ToInt32(itemRate.LTLLiftGateDelivery));
                        //Get Column Values
                        batchValues.custValues = GetColumnValues(itemRate, batchValues.conversionColumnName, Convert.ToInt32(itemRate.LTLLiftGateDelivery));
                        batchValues.dictValueConverted = batchValues.BatchConvertBool(batchValues.custValues, itemRate.Convert_LTLLiftGateDelivery);

                        List<TranslationItem> iTransalationItems = batchValues.CreateConversionList(batchValues);
                        importMappings.Add(new ImportMapping
                        {
                            DestinationDescription = "Shipment ⇒ LTL Freight ⇒ Special Services ⇒ Lift Gate At Delivery",
                            DestinationPath = "->Shipment->LTLFreight->SpecialServices->LiftgateAtDelivery",
                            DestinationTypeString = "System.Boolean",
                            Source = new TranslationMapping
                            {
                                MappedColumn =
                             new DataColumn
                             {
                                 Manipulations = new ManipulateData
                                 {
                                     TranslationItems = iTransalationItems
                                 },
                                 SourceColumnName = "SimpleSource⇒" + dataColumns.ElementAtOrDefault(Convert.ToInt32(itemRate.LTLLiftGateDelivery))
                             }
                            },
                            UniqueMappingID = Guid.NewGuid().ToString()
                        });
                    }
                    else
                    {
                        importMappings.Add(new ImportMapping
                        {
                            DestinationDescription = "Shipment ⇒ LTL Freight ⇒ Special Services ⇒ Lift Gate At Delivery",
                            DestinationPath = "->Shipment->LTLFreight->SpecialServices->LiftgateAtDelivery",
                            DestinationTypeString = "System.Boolean",
                            Source = new TranslationMapping
                            {
                                MappedColumn =
                                        new DataColumn { Manipulations = new ManipulateData(), SourceColumnName = "SimpleSource⇒Column" + DetermineIndex(itemRate.LTLLiftGateDelivery, 1) }
                            },
                            UniqueMappingID = Guid.NewGuid().ToString()
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                Logger(itemRate, _logger, ex, " BuildRate-LTLLiftGateDelivery: ");
            }

            try
            {
                // Lift gate at pickup is the pickup counterpart, driven by LTLLiftGatePickup and
                // Convert_LTLLiftGatePickup.
                if (!String.IsNullOrWhiteSpace(itemRate.LTLLiftGatePickup))
                {
                    BatchConvert batchValues = new BatchConvert();

                    if (itemRate.ColumnHeaders)
                    {
                        //Determine Column name
                        dataColumns = DetermineColumnNames(itemRate);
                        batchValues.conversionColumnName = dataColumns.ElementAtOrDefault(Convert.ToInt32(itemRate.LTLLiftGatePickup));
                        //Get Column Values
                        batchValues.custValues = GetColumnValues(itemRate, batchValues.conversionColumnName, Convert.ToInt32(itemRate.LTLLiftGatePickup));
                        batchValues.dictValueConverted = batchValues.BatchConvertBool(batchValues.custValues, itemRate.Convert_LTLLiftGatePickup);

                        List<TranslationItem> iTransalationItems = batchValues.CreateConversionList(batchValues);
                        importMappings.Add(new ImportMapping
                        {
                            DestinationDescription = "Shipment ⇒ LTL Freight ⇒ Special Services ⇒ Lift Gate At Pickup",
                            DestinationPath = "->Shipment->LTLFreight->SpecialServices->LiftgateAtPickup",
                            DestinationTypeString = "System.Boolean",
                            Source = new TranslationMapping
                            {
                                MappedColumn =
                             new DataColumn
                             {
                                 Manipulations = new ManipulateData
                                 {
                                     TranslationItems = iTransalationItems
                                 },
                                 SourceColumnName = "SimpleSource⇒" + dataColumns.ElementAtOrDefault(Convert.ToInt32(itemRate.LTLLiftGatePickup))
                             }
                            },
                            UniqueMappingID = Guid.NewGuid().ToString()
                        });
                    }
                    else
                    {
                        importMappings.Add(new ImportMapping
                        {
                            DestinationDescription = "Shipment ⇒ LTL Freight ⇒ Special Services ⇒ Lift Gate At Pickup",
                            DestinationPath = "->Shipment->LTLFreight->SpecialServices->LiftgateAtPickup",
                            DestinationTypeString = "System.Boolean",
                            Source = new TranslationMapping
                            {
                                MappedColumn =
                                        new DataColumn { Manipulations = new ManipulateData(), SourceColumnName = "SimpleSource⇒Column" + DetermineIndex(itemRate.LTLLiftGatePickup, 1) }
                            },
                            UniqueMappingID = Guid.NewGuid().ToString()
                        });
                    }
                }


            }
            catch (Exception ex)
            {
                Logger(itemRate, _logger, ex, " BuildRate-LTLLiftGatePickup: ");
            }

            try
            {
                // Freezable protection follows the same bool-column pattern with LTLFreezable and
                // Convert_LTLFreezable.
                if (!String.IsNullOrWhiteSpace(itemRate.LTLFreezable))
                {
                    BatchConvert batchValues = new BatchConvert();

                    if (itemRate.ColumnHeaders)
                    {
                        //Determine Column name
                        dataColumns = DetermineColumnNames(itemRate);
                        batchValues.conversionColumnName = dataColumns.ElementAtOrDefault(Convert.ToInt32(itemRate.LTLFreezable));
                        //Get Column Values
                        batchValues.custValues = GetColumnValues(itemRate, batchValues.conversionColumnName, Convert.ToInt32(itemRate.LTLFreezable));
                        batchValues.dictValueConverted = batchValues.BatchConvertBool(batchValues.custValues, itemRate.Convert_LTLFreezable);

                        List<TranslationItem> iTransalationItems = batchValues.CreateConversionList(batchValues);
                        importMappings.Add(new ImportMapping
                        {
                            DestinationDescription = "Shipment ⇒ LTL Freight ⇒ Special Services ⇒ Freezable Protectio",
                            DestinationPath = "->Shipment->LTLFreight->SpecialServices->FreezableProtection",
                            DestinationTypeString = "System.Boolean",
                            Source = new TranslationMapping
                            {
                                MappedColumn =
                             new DataColumn
                             {
                                 Manipulations = new ManipulateData
                                 {
                                     TranslationItems = iTransalationItems
                                 },
                                 SourceColumnName = "SimpleSource⇒" + dataColumns.ElementAtOrDefault(Convert.ToInt32(itemRate.LTLFreezable))
                             }
                            },
                            UniqueMappingID = Guid.NewGuid().ToString()
                        });
                    }
                    else
                    {
                        importMappings.Add(new ImportMapping
                        {
                            DestinationDescription = "Shipment ⇒ LTL Freight ⇒ Special Services ⇒ Freezable Protectio",
                            DestinationPath = "->Shipment->LTLFreight->SpecialServices->FreezableProtection",
                            DestinationTypeString = "System.Boolean",
                            Source = new TranslationMapping
                            {
                                MappedColumn =
                                        new DataColumn { Manipulations = new ManipulateData(), SourceColumnName = "SimpleSource⇒Column" + DetermineIndex(itemRate.LTLFreezable, 1) }
                            },
                            UniqueMappingID = Guid.NewGuid().ToString()
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                Logger(itemRate, _logger, ex, " BuildRate-LTLFreezable: ");
            }

            try
            {
                // Call before delivery uses LTLCallBefore and Convert_LTLCallBefore; a blank
                // selection skips it entirely.
                if (!String.IsNullOrWhiteSpace(itemRate.LTLCallBefore))
                {
                    BatchConvert batchValues = new BatchConvert();

                    if (itemRate.ColumnHeaders)
                    {
                        //Determine Column name
                        dataColumns = DetermineColumnNames(itemRate);
                        batchValues.conversionColumnName = dataColumns.ElementAtOrDefault(Convert.ToInt32(itemRate.LTLCallBefore));
                        //Get Column Values
                        batchValues.custValues = GetColumnValues(itemRate, batchValues.conversionColumnName, Convert.ToInt32(itemRate.LTLCallBefore));
                        batchValues.dictValueConverted = batchValues.BatchConvertBool(batchValues.custValues, itemRate.Convert_LTLCallBefore);

                        List<TranslationItem> iTransalationItems = batchValues.CreateConversionList(batchValues);
                        importMappings.Add(new ImportMapping
                        {
                            DestinationDescription = "Shipment ⇒ LTL Freight ⇒ Special Services ⇒ Call Before Delivery",
                            DestinationPath = "->Shipment->LTLFreight->SpecialServices->CallBeforeDelivery",
                            DestinationTypeString = "System.Boolean",
                            Source = new TranslationMapping
                            {
                                MappedColumn =
                             new DataColumn
                             {
                                 Manipulations = new ManipulateData
                                 {
                                     TranslationItems = iTransalationItems
                                 },
                                 SourceColumnName = "SimpleSource⇒" + dataColumns.ElementAtOrDefault(Convert.ToInt32(itemRate.LTLCallBefore))
                             }
                            },
                            UniqueMappingID = Guid.NewGuid().ToString()
                        });
                    }
                    else
                    {
                        importMappings.Add(new ImportMapping
                        {
                            DestinationDescription = "Shipment ⇒ LTL Freight ⇒ Special Services ⇒ Call Before Delivery",
                            DestinationPath = "->Shipment->LTLFreight->SpecialServices->CallBeforeDelivery",
                            DestinationTypeString = "System.Boolean",
                            Source = new TranslationMapping
                            {
                                MappedColumn =
                                        new DataColumn { Manipulations = new ManipulateData(), SourceColumnName = "SimpleSource⇒Column" + DetermineIndex(itemRate.LTLCallBefore, 1) }
                            },
                            UniqueMappingID = Guid.NewGuid().ToString()
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                Logger(itemRate, _logger, ex, " BuildRate-LTLCallBefore: ");
            }

            try
            {
                // Limited access delivery uses LTLLimitedAccessDelivery with
                // Convert_LTLLimitedAccessDelivery.
                if (!String.IsNullOrWhiteSpace(itemRate.LTLLimitedAccessDelivery))
                {
                    BatchConvert batchValues = new BatchConvert();

                    if (itemRate.ColumnHeaders)
                    {
                        //Determine Column name
                        dataColumns = DetermineColumnNames(itemRate);
                        batchValues.conversionColumnName = dataColumns.ElementAtOrDefault(Convert.ToInt32(itemRate.LTLLimitedAccessDelivery));
                        //Get Column Values
                        batchValues.custValues = GetColumnValues(itemRate, batchValues.conversionColumnName, Convert.ToInt32(itemRate.LTLLimitedAccessDelivery));
                        batchValues.dictValueConverted = batchValues.BatchConvertBool(batchValues.custValues, itemRate.Convert_LTLLimitedAccessDelivery);

                        List<TranslationItem> iTransalationItems = batchValues.CreateConversionList(batchValues);
                        importMappings.Add(new ImportMapping
                        {
                            DestinationDescription = "Shipment ⇒ LTL Freight ⇒ Special Services ⇒ Limited Access Delivery",
                            DestinationPath = "->Shipment->LTLFreight->SpecialServices->LimitedAccessDelivery",
                            DestinationTypeString = "System.Boolean",
                            Source = new TranslationMapping
                            {
                                MappedColumn =
                             new DataColumn
                             {
                                 Manipulations = new ManipulateData
                                 {
                                     TranslationItems = iTransalationItems
                                 },
                                 SourceColumnName = "SimpleSource⇒" + dataColumns.ElementAtOrDefault(Convert.ToInt32(itemRate.LTLLimitedAccessDelivery))
                             }
                            },
                            UniqueMappingID = Guid.NewGuid().ToString()
                        });
                    }
                    else
                    {
                        importMappings.Add(new ImportMapping
                        {
                            DestinationDescription = "Shipment ⇒ LTL Freight ⇒ Special Services ⇒ Limited Access Delivery",
                            DestinationPath = "->Shipment->LTLFreight->SpecialServices->LimitedAccessDelivery",
                            DestinationTypeString = "System.Boolean",
                            Source = new TranslationMapping
                            {
                                MappedColumn =
                                        new DataColumn { Manipulations = new ManipulateData(), SourceColumnName = "SimpleSource⇒Column" + DetermineIndex(itemRate.LTLLimitedAccessDelivery, 1) }
                            },
                            UniqueMappingID = Guid.NewGuid().ToString()
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                Logger(itemRate, _logger, ex, " BuildRate-LTLLimitedAccessDelivery: ");
            }

            try
            {
                // Limited access pickup uses LTLLimitedAccessPickup with
                // Convert_LTLLimitedAccessPickup.
                if (!String.IsNullOrWhiteSpace(itemRate.LTLLimitedAccessPickup))
                {
                    BatchConvert batchValues = new BatchConvert();

                    if (itemRate.ColumnHeaders)
                    {
                        //Determine Column name
                        dataColumns = DetermineColumnNames(itemRate);
                        batchValues.conversionColumnName = dataColumns.ElementAtOrDefault(Convert.ToInt32(itemRate.LTLLimitedAccessPickup));
                        //Get Column Values
                        batchValues.custValues = GetColumnValues(itemRate, batchValues.conversionColumnName, Convert.ToInt32(itemRate.LTLLimitedAccessPickup));
                        batchValues.dictValueConverted = batchValues.BatchConvertBool(batchValues.custValues, itemRate.Convert_LTLLimitedAccessPickup);

                        List<TranslationItem> iTransalationItems = batchValues.CreateConversionList(batchValues);
                        importMappings.Add(new ImportMapping
                        {
                            DestinationDescription = "Shipment ⇒ LTL Freight ⇒ Special Services ⇒ Limited Access Pickup",
                            DestinationPath = "->Shipment->LTLFreight->SpecialServices->LimitedAccessPickup",
                            DestinationTypeString = "System.Boolean",
                            Source = new TranslationMapping
                            {
                                MappedColumn =
                             new DataColumn
                             {
                                 Manipulations = new ManipulateData
                                 {
                                     TranslationItems = iTransalationItems
                                 },
                                 SourceColumnName = "SimpleSource⇒" + dataColumns.ElementAtOrDefault(Convert.ToInt32(itemRate.LTLLimitedAccessPickup))
                             }
                            },
                            UniqueMappingID = Guid.NewGuid().ToString()
                        });
                    }
                    else
                    {
                        importMappings.Add(new ImportMapping
                        {
                            DestinationDescription = "Shipment ⇒ LTL Freight ⇒ Special Services ⇒ Limited Access Pickup",
                            DestinationPath = "->Shipment->LTLFreight->SpecialServices->LimitedAccessPickup",
                            DestinationTypeString = "System.Boolean",
                            Source = new TranslationMapping
                            {
                                MappedColumn =
                                        new DataColumn { Manipulations = new ManipulateData(), SourceColumnName = "SimpleSource⇒Column" + DetermineIndex(itemRate.LTLLimitedAccessPickup, 1) }
                            },
                            UniqueMappingID = Guid.NewGuid().ToString()
                        });
                    }
                }


            }
            catch (Exception ex)
            {
                Logger(itemRate, _logger, ex, " BuildRate-LTLLimitedAccessPickup: ");
            }

            try
            {
                // Oversize extreme length is the last LTL service, driven by LTLExtremeLength and
                // Convert_LTLExtremeLength.
                if (!String.IsNullOrWhiteSpace(itemRate.LTLExtremeLength))
                {
                    BatchConvert batchValues = new BatchConvert();

                    if (itemRate.ColumnHeaders)
                    {
                        //Determine Column name
                        dataColumns = DetermineColumnNames(itemRate);
                        batchValues.conversionColumnName = dataColumns.ElementAtOrDefault(Convert.ToInt32(itemRate.LTLExtremeLength));
                        //Get Column Values
                        batchValues.custValues = GetColumnValues(itemRate, batchValues.conversionColumnName, Convert.ToInt32(itemRate.LTLExtremeLength));
                        batchValues.dictValueConverted = batchValues.BatchConvertBool(batchValues.custValues, itemRate.Convert_LTLExtremeLength);

                        List<TranslationItem> iTransalationItems = batchValues.CreateConversionList(batchValues);
                        importMappings.Add(new ImportMapping
                        {
                            DestinationDescription = "Shipment ⇒ LTL Freight ⇒ Special Services ⇒ Oversize Extreme Length",
                            DestinationPath = "->Shipment->LTLFreight->SpecialServices->OversizeExtremeLength",
                            DestinationTypeString = "System.Boolean",
                            Source = new TranslationMapping
                            {
                                MappedColumn =
                             new DataColumn
                             {
                                 Manipulations = new ManipulateData
                                 {
                                     TranslationItems = iTransalationItems
                                 },
                                 SourceColumnName = "SimpleSource⇒" + dataColumns.ElementAtOrDefault(Convert.ToInt32(itemRate.LTLExtremeLength))
                             }
                            },
                            UniqueMappingID = Guid.NewGuid().ToString()
                        });
                    }
                    else
                    {
                        importMappings.Add(new ImportMapping
                        {
                            DestinationDescription = "Shipment ⇒ LTL Freight ⇒ Special Services ⇒ Oversize Extreme Length",
                            DestinationPath = "->Shipment->LTLFreight->SpecialServices->OversizeExtremeLength",
                            DestinationTypeString = "System.Boolean",
                            Source = new TranslationMapping
                            {
                                MappedColumn =
                                        new DataColumn { Manipulations = new ManipulateData(), SourceColumnName = "SimpleSource⇒Column" + DetermineIndex(itemRate.LTLExtremeLength, 1) }
                            },
                            UniqueMappingID = Guid.NewGuid().ToString()
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                Logger(itemRate, _logger, ex, " BuildRate-LTLExtremeLength: ");
            }
            #endregion

            #endregion

            #endregion

            #region Rate Visibility - Net Line Items on Rate Grid
            // These two display flags are added outside any try on every run that gets this far,
            // with the literal true. Unlike transit times, no setting turns them off.
            importMappings.Add(new ImportMapping
            {
                DestinationDescription = "Display Charges ⇒ Display Net Charges",
                DestinationPath = "->BatchDisplayedCharges->NetChargeVisible",
                DestinationTypeString = "System.Boolean",
                Source = new TranslationMapping() { DefaultValue = "true" },
                UniqueMappingID = Guid.NewGuid().ToString()

            });

            importMappings.Add(new ImportMapping
            {
                DestinationDescription = "Display Charges ⇒ Display List Charges",
                DestinationPath = "->BatchDisplayedCharges->ListChargeVisible",
                DestinationTypeString = "System.Boolean",
                Source = new TranslationMapping() { DefaultValue = "true" },
                UniqueMappingID = Guid.NewGuid().ToString()
            });

            #endregion

            #region DataColumn Info
            // The file-format description is stored with the mapping. It records whether the file
            // has headers, the default file name taken from FilePath, the delimiter, the
            // qualifier, the Excel version and the worksheet. This block has no try, so an
            // exception here leaves the method before the mapping insert, while the integration
            // inserted earlier stays.
            SimpleImportFile sif = new SimpleImportFile();
            sif.ColumnHeaders = itemRate.ColumnHeaders;
            sif.DefaultFileName = profileName;
            sif.Delimiter = itemRate.Delimnter;
            sif.Enabled = true;
            sif.ExcelVersion = itemRate.xlsVersion;
            // ExcelFile picks the file type. When it is false the file is treated as delimited,
            // and the Excel version and worksheet name are still copied as set.
            if (itemRate.ExcelFile)
                sif.FileType = ImportFileType.Excel;
            else
                sif.FileType = ImportFileType.Delimited;
            // ToUpper is called directly on Qualifier, so a null qualifier throws a
            // NullReferenceException out of the method, because this line is outside any try.
            sif.Qualifier = itemRate.Qualifier.ToUpper();
            sif.WorkSheetName = itemRate.WorksheetName;
            iMapping.SimpleFileFormat = sif;
            #endregion

            // Inserting the mapping is the last step and the only one that stores the built
            // template. A failure is logged under the InsertMapping label and the method ends
            // normally, so callers cannot tell from the return that the mapping was not stored.
            try
            {
                integrationId = mProvider.Insert(iMapping);

            }
            catch (Exception ex)
            {
                String Return = ex.Message;
                Logger(itemRate, _logger, ex, " BuildRate-InsertMapping: ");
            }
        }
    }

}
