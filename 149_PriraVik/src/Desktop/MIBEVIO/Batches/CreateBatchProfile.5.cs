/*
 * Builds and stores three import profiles, one per public method: a rate profile, a
 * track-by-reference profile and a track-by-number profile. Each method resolves an integration
 * provider and a mapping provider from the Unity container, inserts a parent Integration record
 * first, and passes the ID that insert returns to a new IntegrationChildMapping. The child holds a
 * list of ImportMapping rows plus a file format. Each row points a destination path either at a
 * named source-file column, which may carry translation items, or at a fixed default value. The
 * child is inserted last, inside a try block. The only shared state is the container field, and
 * the class constants choose which request type name each profile is tied to.
 */
using PriraVik.BusinessObjects.Shipping;
using PriraVik.DataHelper.Translation;
using PriraVik.Integration.Business;
using PriraVik.Integration.Business.DataProviders;
using Unity;
using System;
using System.Collections.Generic;

namespace PriraVik.Desktop.MIBEVIO.Batches
{
    /// <summary>
    /// Holds no per-profile state, so the three methods can be called in any order and any number
    /// of times, and each call stores a new parent and child.
    /// </summary>
    public class CreateBatchProfile
    {
                 /// <summary>
                 /// The only instance field: each method calls Resolve on it at its start, so it
                 /// must hold a container before any method runs.
                 /// </summary>
                 IUnityContainer _Container;

        /// <summary>
        /// A fully qualified type name kept as a plain string and written into MappingName by
        /// TestBuildTrack; the trailing comment is the short name. Being text, it is not checked by
        /// the compiler if that type is renamed.
        /// </summary>
        private const string _BatchTrackRequestType =  "PriraVik.Desktop.Tracking.Models.BatchTrackRequest";    // "BatchTrackRequest";
        /// <summary>
        /// Written into MappingName by TestBuildRateSingle; like the other two constants, it is a
        /// full type name held as text.
        /// </summary>
        private const string _BatchRateTransitType = "PriraVik.Rating.BusinessObjects.Models.BatchInputLite";   // "BatchInputLite";
        /// <summary>
        /// Written into MappingName by TestBuildRefTrack; the spelling must match the type name as
        /// it stands, since it is compared as text, not as a type.
        /// </summary>
        private const string _BatchTrackByReferenceType = "PriraVik.Desktop.Tracking.Models.BatchTrackByReferneceRequest";   // "BatchTrackByReferneceRequest";
       
        /// <summary>
        /// Create a LANNEVEL with Rate Simple - 
        /// </summary>
        public void TestBuildRateSingle()
        {

            // Both providers are resolved fresh on each call; Unity's Resolve throws if nothing
            // can be built for the requested interface.
            var intProvider = _Container.Resolve<IIntegrationProvider>();
            var intMapProvider = this._Container.Resolve<IIntegrationMappingProvider>();

            // intParent receives the parent insert's return value and intResult the mapping
            // insert's; both stay null until those calls return.
            int? intResult = null;
            int? intParent = null;

            // Becomes DefaultFileName of the file format below; the file is only named in the
            // profile, not read by this method.
            var fileLocation = "C:\\MibevioTraining\\customer files\\small file lannevel.txt";

            // The "fffff" format gives the first five digits of the current second's fraction, so
            // a time whose fraction is 0.0421783 s gives the name "RateSingle_04217".
            string intName = "RateSingle_" + DateTime.Now.ToString("fffff");

                // The parent has to be saved before the child, because the child refers to it by
                // the ID this insert returns; it is owned by "Global" with no group or user.
                Integration.Business.Integration parentExport = new Integration.Business.Integration();
                parentExport.IntegrationType = IntegrationTypes.EXPORT;
                parentExport.Name =intName;
                parentExport.GroupID = null;
                parentExport.UserID = null;
                parentExport.Owner = "Global";

                // This insert is outside the try block, so an exception here ends the method
                // before any mapping rows are built.
                intParent = intProvider.Insert(parentExport);

            /// Create the mapping
            IntegrationChildMapping mappingExport = new IntegrationChildMapping();
            mappingExport.Description = "Cust. Tools Profile: " + intName;
            mappingExport.Description =intName;
            // Links the child to the parent inserted above; if that insert returned null, this
            // link is null too.
            mappingExport.IntegrationParentID = intParent;
            // The rate profile is tied to the BatchInputLite type name, unlike the two tracking
            // methods, which use the tracking request names.
            mappingExport.MappingName = _BatchRateTransitType; 
            mappingExport.MappingType = ImportExport.IMPORT;
            mappingExport.ModifyDate = DateTime.Now;
            // Copies the parent's Name, which is the same intName string.
            mappingExport.ParentDescription = parentExport.Name;
            // A fixed kind marker shared by every rate profile built here, while MappingUniqueID
            // below is new on every call.
            mappingExport.MappingTypeGUID = "BatchRate_Simple_ID_20151104";
            // A GUID without hyphens has 32 hex characters; 20 of them are kept, so the ID is
            // always "MIBEVIOMerge_" plus 20 characters (32 in all).
            mappingExport.MappingUniqueID = "MIBEVIOMerge_" + Guid.NewGuid().ToString().Replace("-", "").Substring(0, 20);

            // Import map
            mappingExport.Mapping = new IntegrationMappingTemplate();
            mappingExport.Mapping.ImportMappings = new List<DataHelper.ImportTemplate.ImportMapping>();

            // importMaps is the same list object just stored in the template, so each Add below
            // lands directly in the mapping that gets inserted.
            List<DataHelper.ImportTemplate.ImportMapping> importMaps = mappingExport.Mapping.ImportMappings;

            // Source columns are addressed as this prefix plus the header text, for example
            // "SimpleSource⇒x_ship_to_zip" for the zip column.
            string simpleSourceTitle = "SimpleSource⇒";

            string simpleSourceRecipientCity = (simpleSourceTitle + "x_ship_to_city").Trim();
            string simpleSourceRecipientState = (simpleSourceTitle + "x_ship_to_state").Trim();

            // A row either names a source column through MappedColumn or supplies a DefaultValue;
            // this one reads the city column, and its ManipulateData has no translation items
            // attached.
            importMaps.Add(new DataHelper.ImportTemplate.ImportMapping()
            {
                DestinationDescription = "Shipment⇒Recipient⇒City",
                DestinationPath = "->Shipment->Recipient->City",
                DestinationTypeString = "System.String",
                Source = new TranslationMapping()
                {
                    MappedColumn = new DataColumn()
                    {
                        Manipulations = new ManipulateData(),
                        SourceColumnName =simpleSourceRecipientCity
                    }
                },
                UniqueMappingID = Guid.NewGuid().ToString(),
            });

            // Country has no source column; the row carries only the DefaultValue "US".
            importMaps.Add(new DataHelper.ImportTemplate.ImportMapping()
            {
                DestinationDescription = "Shipment ? Recipient ? Country",
                DestinationPath = "->Shipment->Recipient->Country",
                DestinationTypeString = "System.String",
                Source = new TranslationMapping()
                {
                    DefaultValue = "US"
                },
                UniqueMappingID = Guid.NewGuid().ToString(),
            });

            importMaps.Add(new DataHelper.ImportTemplate.ImportMapping()
            {
                DestinationDescription = "Shipment⇒Recipient⇒State",
                DestinationPath = "->Shipment->Recipient->State",
                DestinationTypeString = "System.String",
                Source = new TranslationMapping()
                {
                    MappedColumn = new DataColumn()
                    {
                        Manipulations = new ManipulateData(),
                        SourceColumnName =simpleSourceRecipientState
                    }
                },
                UniqueMappingID = Guid.NewGuid().ToString(),
            });

            // The zip column name is built inline from the same prefix, giving
            // "SimpleSource⇒x_ship_to_zip".
            importMaps.Add(new DataHelper.ImportTemplate.ImportMapping()
            {
                DestinationDescription = "Shipment ? Recipient ? Zip",
                DestinationPath = "->Shipment->Recipient->Zip",
                DestinationTypeString = "System.String",
                Source = new TranslationMapping()
                {
                    MappedColumn = new DataColumn()
                    {
                        Manipulations = new ManipulateData(),
                        SourceColumnName =  simpleSourceTitle + "x_ship_to_zip"
                    }
                },
                UniqueMappingID = Guid.NewGuid().ToString(),
            });

            // Weight is given as the text "15" while DestinationTypeString names System.Double;
            // all values in these rows are strings, and the target type appears only as a type
            // name string.
            importMaps.Add(new DataHelper.ImportTemplate.ImportMapping()
            {
                DestinationDescription = "Shipment ? Packages ? Weight",
                DestinationPath = "->Shipment->Packages->Weight",
                DestinationTypeString = "System.Double",
                Source = new TranslationMapping()
                {
                    DefaultValue = "15"
                },
                UniqueMappingID = Guid.NewGuid().ToString(),
            });


            // Translation table for the service code column: each Key is a code or name, and each
            // Value is the ToString name of a ServiceType member, such as "PRIRAVIK_GROUND".
            List<ConversionItem> ditems = new List<ConversionItem>();
              ditems.Add( new ConversionItem { Key = "015", Value =ServiceType.PRIRAVIK_FIRST_FREIGHT .ToString()});
              ditems.Add( new ConversionItem { Key = "019", Value = ServiceType.INTERNATIONAL_ECONOMY_FREIGHT.ToString()});
              // This key is already a member name, so it pairs with itself.
              ditems.Add( new ConversionItem { Key = "PRIORITY_OVERNIGHT", Value =ServiceType.PRIORITY_OVERNIGHT.ToString()});
              // Keys "358" and "804" both pair with PRIRAVIK_GROUND, so two different codes lead
              // to the same service.
              ditems.Add( new ConversionItem { Key = "358", Value = ServiceType.PRIRAVIK_GROUND.ToString()});
              ditems.Add( new ConversionItem { Key = "804", Value = ServiceType.PRIRAVIK_GROUND.ToString()});

            // The conversion list is wrapped in a TranslationItem through SetObject and tagged
            // DescriptionToValue; titems is the list the service type row's ManipulateData
            // carries.
            TranslationItem dtis = new TranslationItem();
            dtis.SetObject(ditems);
            dtis.ManipulationType = Manipulations.DescriptionToValue;
            List<TranslationItem> titems = new List<TranslationItem>();
            titems.Add(dtis);
            
            // This is the only row in this method with translation items: the SVCC column is
            // paired with the conversion table above.
            importMaps.Add(new DataHelper.ImportTemplate.ImportMapping()
            {
                DestinationDescription = "Shipment ? Service Type",
                DestinationPath = "->Shipment->ServiceType",
                DestinationTypeString = "System.String",
                Source = new TranslationMapping()
                {
                    MappedColumn = new DataColumn()
                    {
                        Manipulations = new ManipulateData()
                    {
                            TranslationItems = titems
                    },
                        SourceColumnName =    simpleSourceTitle + "SVCC"
                    }
                },
                UniqueMappingID = Guid.NewGuid().ToString(),
            });

            // The destination type is the full name of PackageTypes, and the default is the
            // member's name, "YOUR_PACKAGING", as ToString gives it.
            importMaps.Add(new DataHelper.ImportTemplate.ImportMapping()
            {
                DestinationDescription = "Shipment ? Package Type",
                DestinationPath = "->Shipment->PackageType",
                DestinationTypeString = "PriraVik.BusinessObjects.Shipping.PackageTypes",
                Source = new TranslationMapping()
                {
                    DefaultValue = PackageTypes.YOUR_PACKAGING.ToString()
                },
                UniqueMappingID = Guid.NewGuid().ToString(),
            });

            // This row and the next target BatchDisplayedCharges rather than Shipment, and both
            // set visibility to the text "true", here for net charges.
            importMaps.Add(new DataHelper.ImportTemplate.ImportMapping()
            {
                DestinationDescription = "Display Charges ? Display Net Charges",
                DestinationPath = "->BatchDisplayedCharges->NetChargeVisible",
                DestinationTypeString = "System.Boolean",
                Source = new TranslationMapping()
                {
                    DefaultValue = "true"
                },
                UniqueMappingID = Guid.NewGuid().ToString(),
            });

            importMaps.Add(new DataHelper.ImportTemplate.ImportMapping()
            {
                DestinationDescription = "Display Charges ? Display List Charges",
                DestinationPath = "->BatchDisplayedCharges->ListChargeVisible",
                DestinationTypeString = "System.Boolean",
                Source = new TranslationMapping()
                {
                    DefaultValue = "true"
                },
                UniqueMappingID = Guid.NewGuid().ToString(),
            });

            // Simple file format - shared by import/export
            SimpleImportFile imp = new SimpleImportFile();
            // The file is described as plain comma-delimited text with one header row, no text
            // qualifier and no worksheet name, since FileType is TEXT.
            imp.ColumnHeaders = true;
            imp.DefaultFileName = fileLocation;
            imp.Delimiter = ","; 
            imp.Enabled = true;
            imp.ExcelVersion = (ExcelVersion)1;
            imp.FileType = ImportFileType.TEXT;
            imp.Qualifier = "";
            imp.WorkSheetName = "";

            // The format object is attached to the child before the insert, so it is part of what
            // Insert receives.
            mappingExport.SimpleFileFormat = imp;


            // Do the work          
            try
            {
                 // The child goes in last, once its parent ID, every row and the file format are
                 // set.
                 intResult = intMapProvider.Insert(mappingExport);
            }
            catch (Exception ex)
            {
                // On any exception, the message is kept only in this local and the method returns
                // normally; the parent inserted earlier is not touched here.
                string msg2 = ex.Message;
            }
        }

        /// <summary>
        /// derived from MIBEVIO And BatchProvider
        /// </summary>
        public void TestBuildRefTrack()
        {
            // The steps follow the same order as the rate profile: resolve the providers, insert
            // the parent, then build and insert the child; only the rows, name prefix and type
            // strings differ.
            var intProvider = _Container.Resolve<IIntegrationProvider>();
            var intMapProvider = this._Container.Resolve<IIntegrationMappingProvider>();

            int? intResult = null;
            int? intParent = null;

            // Stored as DefaultFileName; TestBuildTrack uses the same path.
            string fileLocation = "C:\\Users\\sample.user\\Desktop\\02621373322677.insight";
            
            // The name is "RefTrack_" plus five digits of the current second's fraction, as in the
            // rate profile.
            string intName = "RefTrack_" + DateTime.Now.ToString("fffff");

                Integration.Business.Integration parentExport = new Integration.Business.Integration();
                parentExport.IntegrationType = IntegrationTypes.EXPORT;
                parentExport.Name =intName;
                parentExport.GroupID = null;
                parentExport.UserID = null;
                parentExport.Owner = "Global";

                // As before, this insert is outside the try block, so a failure here stops the
                // method before the child is built.
                intParent = intProvider.Insert(parentExport);

            /// Create the mapping
            IntegrationChildMapping mappingExport = new IntegrationChildMapping();
            mappingExport.Description = "Cust. Tools Profile: " + intName;
            mappingExport.Description = intName;
            mappingExport.IntegrationParentID = intParent;
            // Tied to the BatchTrackByReferneceRequest type name; the destination paths below,
            // such as ->Reference and ->AccountNumber, are top level with no Shipment segment.
            mappingExport.MappingName = _BatchTrackByReferenceType;
            mappingExport.MappingType = ImportExport.IMPORT;
            mappingExport.ModifyDate = DateTime.Now;
            mappingExport.ParentDescription = parentExport.Name;
            // A fixed kind marker for reference tracking profiles; TestBuildTrack uses a different
            // one.
            mappingExport.MappingTypeGUID = "TrackReference-BA139CDD9E39";
            // The ID is the 13-character prefix plus the first 20 of the 32 hex digits of a new
            // GUID, 33 characters in all.
            mappingExport.MappingUniqueID = "MIBEVIOMerge_" + Guid.NewGuid().ToString().Replace("-", "").Substring(0, 20);

            // Import map
            mappingExport.Mapping = new IntegrationMappingTemplate();
            mappingExport.Mapping.ImportMappings = new List<DataHelper.ImportTemplate.ImportMapping>();

            List<DataHelper.ImportTemplate.ImportMapping> importMaps = mappingExport.Mapping.ImportMappings;

            // Reference comes from the SIREF column; this row is where this profile differs from
            // TestBuildTrack, which reads TRCK# into TrackingNumber instead.
            importMaps.Add(new DataHelper.ImportTemplate.ImportMapping()
            {
                DestinationDescription = "? Reference",
                DestinationPath = "->Reference",
                DestinationTypeString = "System.String",
                Source = new TranslationMapping()
                {
                    MappedColumn = new DataColumn()
                    {
                        Manipulations = new ManipulateData(),
                        SourceColumnName = "SimpleSource?SIREF"
                    }
                },
                UniqueMappingID = Guid.NewGuid().ToString(),
            });

            // The account number is read from the ACCT# column with no translation items.
            importMaps.Add(new DataHelper.ImportTemplate.ImportMapping()
            {
                DestinationDescription = "? Account",
                DestinationPath = "->AccountNumber",
                DestinationTypeString = "System.String",
                Source = new TranslationMapping()
                {
                    MappedColumn = new DataColumn()
                    {
                        Manipulations = new ManipulateData(),
                        SourceColumnName = "SimpleSource?ACCT#"
                    }
                },
                UniqueMappingID = Guid.NewGuid().ToString(),
            });

            // The day range has no column: it gets the text "ELEVEN", with its destination type
            // named as PriraVik.Desktop.Tracking.Models.Days.
            importMaps.Add(new DataHelper.ImportTemplate.ImportMapping()
            {
                DestinationDescription = "? Search Day Range",
                DestinationPath = "->TrackingRange",
                DestinationTypeString = "PriraVik.Desktop.Tracking.Models.Days",
                Source = new TranslationMapping()
                {
                    DefaultValue = "ELEVEN"
                },
                UniqueMappingID = Guid.NewGuid().ToString(),
            });

            // A one-item list holding the date conversion used by the ship date row.
            List<TranslationItem> titems = new List<TranslationItem>();

            DateTranslationMapping dateTranslationMapTrackingRef = new DateTranslationMapping();

            // The input is expected as eight digits, year then month then day; the output is
            // month, day and four-digit year separated by slashes.
            dateTranslationMapTrackingRef.InputFormat = "yyyyMMdd";
            dateTranslationMapTrackingRef.OutputFormat = "MM/dd/yyyy";

            TranslationItem t1 = new TranslationItem();
            t1.SetObject(dateTranslationMapTrackingRef);
            // Tagged DateTranslation to match the DateTranslationMapping passed to SetObject; the
            // rate profile pairs a conversion list with DescriptionToValue instead.
            t1.ManipulationType = Manipulations.DateTranslation;
            titems.Add(t1);

            // The SHIPD column carries the date translation list built above.
            importMaps.Add(new DataHelper.ImportTemplate.ImportMapping()
            {
                DestinationDescription = "? Estimated Ship Date",
                DestinationPath = "->ShipDate",
                DestinationTypeString = " System.DateTime",
                Source = new TranslationMapping()
                {
                    MappedColumn = new DataColumn()
                    {
                        Manipulations = new ManipulateData()
                        {
                            TranslationItems = titems
                        },
                        SourceColumnName = "SimpleSource?SHIPD"
                    }
                },
                UniqueMappingID = Guid.NewGuid().ToString(),
            });

            // DetailScans has no column and defaults to the text "true" for a System.Boolean
            // destination.
            importMaps.Add(new DataHelper.ImportTemplate.ImportMapping()
            {
                DestinationDescription = "? Scan Details",
                DestinationPath = "->DetailScans",
                DestinationTypeString = "System.Boolean",
                Source = new TranslationMapping()
                {
                    DefaultValue = "true"
                },
                UniqueMappingID = Guid.NewGuid().ToString(),
            });

            // Simple file format - shared by import/export
            SimpleImportFile imp = new SimpleImportFile();
            // The same header-row, comma-delimited text format as the rate profile.
            imp.ColumnHeaders = true;
            imp.DefaultFileName = fileLocation;
            imp.Delimiter = ",";
            imp.Enabled = true;
            imp.ExcelVersion = (ExcelVersion)1;
            imp.FileType = ImportFileType.TEXT;
            imp.Qualifier = "";
            imp.WorkSheetName = "";

            mappingExport.SimpleFileFormat = imp;


            // Do the work          
            try
            {
                 // Insert and catch behave as in the rate profile: an exception leaves only its
                 // message in a local.
                 intResult = intMapProvider.Insert(mappingExport);
            }
            catch (Exception ex)
            {
                string msg2 = ex.Message;
            }
        }

        /// <summary>
        /// Builds the track-by-number profile; it matches TestBuildRefTrack except for its name
        /// prefix, MappingName, MappingTypeGUID and first row.
        /// </summary>
        public void TestBuildTrack()
        {
            var intProvider = _Container.Resolve<IIntegrationProvider>();
            var intMapProvider = this._Container.Resolve<IIntegrationMappingProvider>();

            int? intResult = null;
            int? intParent = null;

            // The same path as in TestBuildRefTrack, stored as DefaultFileName.
            string fileLocation = "C:\\Users\\sample.user\\Desktop\\02621373322677.insight";
            
            // The name is "Track_" plus five digits of the current second's fraction.
            string intName = "Track_" + DateTime.Now.ToString("fffff");

                Integration.Business.Integration parentExport = new Integration.Business.Integration();
                parentExport.IntegrationType = IntegrationTypes.EXPORT;
                parentExport.Name =intName;
                parentExport.GroupID = null;
                parentExport.UserID = null;
                parentExport.Owner = "Global";

                // Inserted before the child so its ID can be linked, and outside the try block, so
                // a failure here ends the method.
                intParent = intProvider.Insert(parentExport);

            /// Create the mapping
            IntegrationChildMapping mappingExport = new IntegrationChildMapping();
            mappingExport.Description = "Cust. Tools Profile: " + intName;
            mappingExport.Description = intName;
            mappingExport.IntegrationParentID = intParent;
            // Tied to the BatchTrackRequest type name held in _BatchTrackRequestType.
            mappingExport.MappingName = _BatchTrackRequestType;
            mappingExport.MappingType = ImportExport.IMPORT;
            mappingExport.ModifyDate = DateTime.Now;
            mappingExport.ParentDescription = parentExport.Name;
            // A fixed kind marker for number tracking profiles, distinct from the reference
            // profile's.
            mappingExport.MappingTypeGUID = "Tracking43A3ECC8-088A-4425-9FE4-360163C3B46D";
            // The same 33-character scheme: the prefix plus 20 hex digits of a new GUID.
            mappingExport.MappingUniqueID = "MIBEVIOMerge_" + Guid.NewGuid().ToString().Replace("-", "").Substring(0, 20);

            // Import map
            mappingExport.Mapping = new IntegrationMappingTemplate();
            mappingExport.Mapping.ImportMappings = new List<DataHelper.ImportTemplate.ImportMapping>();

            List<DataHelper.ImportTemplate.ImportMapping> importMaps = mappingExport.Mapping.ImportMappings;

            // The tracking number comes from the TRCK# column, where the reference profile reads
            // SIREF.
            importMaps.Add(new DataHelper.ImportTemplate.ImportMapping()
            {
                DestinationDescription = "? Tracking Number",
                DestinationPath = "->TrackingNumber",
                DestinationTypeString = "System.String",
                Source = new TranslationMapping()
                {
                    MappedColumn = new DataColumn()
                    {
                        Manipulations = new ManipulateData(),
                        SourceColumnName = "SimpleSource?TRCK#"
                    }
                },
                UniqueMappingID = Guid.NewGuid().ToString(),
            });

            // The account number comes from the ACCT# column, as in the reference profile.
            importMaps.Add(new DataHelper.ImportTemplate.ImportMapping()
            {
                DestinationDescription = "? Account",
                DestinationPath = "->AccountNumber",
                DestinationTypeString = "System.String",
                Source = new TranslationMapping()
                {
                    MappedColumn = new DataColumn()
                    {
                        Manipulations = new ManipulateData(),
                        SourceColumnName = "SimpleSource?ACCT#"
                    }
                },
                UniqueMappingID = Guid.NewGuid().ToString(),
            });

            // A fixed text default, "ELEVEN", with no source column.
            importMaps.Add(new DataHelper.ImportTemplate.ImportMapping()
            {
                DestinationDescription = "? Search Day Range",
                DestinationPath = "->TrackingRange",
                DestinationTypeString = "PriraVik.Desktop.Tracking.Models.Days",
                Source = new TranslationMapping()
                {
                    DefaultValue = "ELEVEN"
                },
                UniqueMappingID = Guid.NewGuid().ToString(),
            });

            // A one-item date conversion list for the SHIPD row, built the same way as in
            // TestBuildRefTrack.
            List<TranslationItem> titems = new List<TranslationItem>();

            DateTranslationMapping dateTranslationMapTrackingRef = new DateTranslationMapping();

            dateTranslationMapTrackingRef.InputFormat = "yyyyMMdd";
            dateTranslationMapTrackingRef.OutputFormat = "MM/dd/yyyy";

            TranslationItem t1 = new TranslationItem();
            t1.SetObject(dateTranslationMapTrackingRef);
            t1.ManipulationType = Manipulations.DateTranslation;
            titems.Add(t1);

            // The ship date comes from SHIPD through the yyyyMMdd to MM/dd/yyyy translation above.
            importMaps.Add(new DataHelper.ImportTemplate.ImportMapping()
            {
                DestinationDescription = "? Estimated Ship Date",
                DestinationPath = "->ShipDate",
                DestinationTypeString = " System.DateTime",
                Source = new TranslationMapping()
                {
                    MappedColumn = new DataColumn()
                    {
                        Manipulations = new ManipulateData()
                        {
                            TranslationItems = titems
                        },
                        SourceColumnName = "SimpleSource?SHIPD"
                    }
                },
                UniqueMappingID = Guid.NewGuid().ToString(),
            });

            // DetailScans defaults to the text "true".
            importMaps.Add(new DataHelper.ImportTemplate.ImportMapping()
            {
                DestinationDescription = "? Scan Details",
                DestinationPath = "->DetailScans",
                DestinationTypeString = "System.Boolean",
                Source = new TranslationMapping()
                {
                    DefaultValue = "true"
                },
                UniqueMappingID = Guid.NewGuid().ToString(),
            });

            // Simple file format - shared by import/export
            SimpleImportFile imp = new SimpleImportFile();
            // A comma-delimited text file with a header row, the same as the other two profiles.
            imp.ColumnHeaders = true;
            imp.DefaultFileName = fileLocation;
            imp.Delimiter = ",";
            imp.Enabled = true;
            imp.ExcelVersion = (ExcelVersion)1;
            imp.FileType = ImportFileType.TEXT;
            imp.Qualifier = "";
            imp.WorkSheetName = "";

            mappingExport.SimpleFileFormat = imp;


            // Do the work          
            try
            {
                 // The child is inserted last; an exception here is caught below, and its message
                 // is kept only in a local.
                 intResult = intMapProvider.Insert(mappingExport);
            }
            catch (Exception ex)
            {
                string msg2 = ex.Message;
            }
        }
    }
}
