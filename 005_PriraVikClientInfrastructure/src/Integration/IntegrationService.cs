/*
 * Keeps an in-memory registry of integration definitions and hands out copies or lookups by GUID
 * and grouping ID. IntegrationServiceItem describes one integration: its object type, providers,
 * process and batch options, and two small mergeable-option classes. Each of those three classes
 * has a copy method. IntegrationItems returns clones, so changes callers make to those copies do
 * not reach the stored list, while Get and GetBatchGrouping return the stored instances
 * themselves.
 */
using PriraVik.Client.Infrastructure;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace PriraVik.Client.Infrastructure.Integration
{
    /// <summary>
    /// Integration service
    /// </summary>
    public class IntegrationService : IIntegrationService
    {
       List<IntegrationServiceItem> _BatchOptions;

       /// <summary>
       /// Builds a new array of clones on every read, so repeated access in a loop repeats the
       /// copying each time.
       /// </summary>
       public IntegrationServiceItem[] IntegrationItems
       {
            get
            {
                List<IntegrationServiceItem> ToReturn = new List<IntegrationServiceItem>();

                foreach (IntegrationServiceItem item in this._BatchOptions)
                {
                    ToReturn.Add(item.Clone());
                }

                return ToReturn.ToArray();
            }
        }

        /// <summary>
        /// Returns the first registered item with this GUID, or null when none has it; later items
        /// with the same GUID are never returned.
        /// </summary>
        public IntegrationServiceItem Get(string GUID)
        {
            //get the FIRST one by guid specified
            if (_BatchOptions.Count(k => k.IntegrationGUID == GUID) > 0)
            {
                return _BatchOptions.Where(k => k.IntegrationGUID == GUID).ToArray()[0];
            }

            return null;
        }

        /// <summary>
        /// An empty GUID means no filter and returns every item; otherwise the result is all items
        /// in that grouping, or null (not an empty array) when none match.
        /// </summary>
        public IntegrationServiceItem[] GetBatchGrouping(string GUID)
        {
            
            //get all integrations by groupid
            if (GUID == "") return _BatchOptions.ToArray();

            if (_BatchOptions.Count(k => k.IntegrationGroupingID == GUID) > 0)
            {
                return _BatchOptions.Where(k => k.IntegrationGroupingID == GUID).ToArray();
            }

            return null;
        }

        /// <summary>
        /// The list is created here as well as in the constructor, so Add works even if the field
        /// has been cleared.
        /// </summary>
        public void Add(IntegrationServiceItem b)
        {
            if (_BatchOptions == null) _BatchOptions = new List<IntegrationServiceItem>();
            _BatchOptions.Add(b);
        }

        public IntegrationService()
        {
            _BatchOptions = new List< IntegrationServiceItem>();
        }
    }


    /// <summary>
    /// Describes one registered integration, including how it is processed and how batch results
    /// are shown.
    /// </summary>
    public class IntegrationServiceItem
    {
        
        public string Description { get; set; }
        public Type ObjectType { get; set; }
        public IIntegrateable IntegrationProvider { get; set; }
        public IIntegrationBatchable BatchProvider { get; set; }
        public IntegrationImportExportType IntegrationMappingType { get; set; }
        public string ListeningFieldEventName { get; set; }
        public List<string> ListeningEventIDs { get; set; }
        public string IntegrationGUID { get; set; }
        public string IntegrationGroupingID { get; set; }
        public IntegrationProcessType ProcessType { get; set; }
        public Boolean BatchThreadingAllowed {get;set;}
        public Boolean BatchDisplayBlockingStatus { get; set; }
        public Boolean BatchDisplayResultMessage { get; set; }
        public string BatchGroupingID { get; set; }

        public IntegrationServiceItemMergeable BatchMergeable { get; set; }
        public TemplateServiceMergable TemplateStartingObject { get; set; }

        /// <summary>
        /// Both GUIDs are fresh per instance, so a new item is alone in its own group until
        /// IntegrationGroupingID is set; results are shown by default, and threading and blocking
        /// status are off.
        /// </summary>
        public IntegrationServiceItem()
        {
            Description = "";
            ObjectType = typeof(string);
            IntegrationProvider = null;
            IntegrationGUID = System.Guid.NewGuid().ToString();
            IntegrationGroupingID = System.Guid.NewGuid().ToString();
            IntegrationMappingType = IntegrationImportExportType.None;
            ProcessType = IntegrationProcessType.Single;
            BatchThreadingAllowed = false;
            BatchDisplayBlockingStatus = false;
            BatchDisplayResultMessage = true;
            ListeningFieldEventName = "";
            ListeningEventIDs = new List<string>();
            TemplateStartingObject = new TemplateServiceMergable();
            BatchMergeable = new IntegrationServiceItemMergeable();
        }

        /// <summary>
        /// Builds a new item through the constructor and then overwrites its GUIDs with this
        /// item's, so the copy keeps the same identity and grouping.
        /// </summary>
        public IntegrationServiceItem Clone()
        {
            IntegrationServiceItem ToReturn = new IntegrationServiceItem();

            ToReturn.Description = Description;
            ToReturn.ObjectType = ObjectType;

            if (IntegrationProvider != null)
            {             
                Type type1 = IntegrationProvider.GetType();
                ToReturn.IntegrationProvider = (IIntegrateable)Activator.CreateInstance(type1);
            }

            if (BatchProvider != null)
            {
                Type type2 = BatchProvider.GetType();
                ToReturn.BatchProvider = (IIntegrationBatchable)Activator.CreateInstance(type2);
            }

            ToReturn.IntegrationProvider = IntegrationProvider;
            ToReturn.BatchProvider = BatchProvider;
            ToReturn.IntegrationGUID = IntegrationGUID;
            ToReturn.IntegrationGroupingID = IntegrationGroupingID;
            // The enum value is carried across by formatting it and parsing it back, giving the
            // same member.
            ToReturn.ProcessType = (IntegrationProcessType)Enum.Parse(typeof(IntegrationProcessType), ProcessType.ToString());
            ToReturn.BatchThreadingAllowed = BatchThreadingAllowed;
            ToReturn.BatchDisplayBlockingStatus = BatchDisplayBlockingStatus;
            ToReturn.BatchDisplayResultMessage = BatchDisplayResultMessage;
            ToReturn.ListeningFieldEventName = ListeningFieldEventName;
            // The event ID list is copied into a new list so changes to the clone's list do not
            // affect the original; a null list stays null.
            ToReturn.ListeningEventIDs = ListeningEventIDs == null ? null : new List<string>(ListeningEventIDs);
            ToReturn.BatchGroupingID = BatchGroupingID;

            // A null starting object stays null in the clone, while a null BatchMergeable below is
            // replaced by a fresh default instance, so the two options behave differently on null.
            if (TemplateStartingObject == null) ToReturn.TemplateStartingObject = TemplateStartingObject; else ToReturn.TemplateStartingObject = TemplateStartingObject.CloneObject();
            if (BatchMergeable == null) ToReturn.BatchMergeable = new IntegrationServiceItemMergeable(); else ToReturn.BatchMergeable = BatchMergeable.Clone();

            IntegrationImportExportType item = IntegrationImportExportType.None;
            // Same string round trip as ProcessType, but with TryParse, so a value that fails to
            // parse leaves the copy at None.
            Enum.TryParse<IntegrationImportExportType>(IntegrationMappingType.ToString(), out item);
            ToReturn.IntegrationMappingType = item;

            return ToReturn;
        }

    }

    /// <summary>
    /// Holds whether a template starting object is used and the unique ID that identifies it; both
    /// default to off and empty.
    /// </summary>
    public class TemplateServiceMergable
    {
        public Boolean Enabled { get; set; }
        public String UniqueID { get; set; }

        public TemplateServiceMergable()
        {
            Enabled = false;
            UniqueID = "";
        }

        public TemplateServiceMergable    CloneObject()
        {
            TemplateServiceMergable ToReturn = new TemplateServiceMergable();
            ToReturn.Enabled = Enabled;
            ToReturn.UniqueID = UniqueID;

            return ToReturn;
        }

    }

    /// <summary>
    /// Holds whether batch items are merged, the property name involved and the parent type;
    /// ParentObjectType stays null until set.
    /// </summary>
    public class IntegrationServiceItemMergeable
    {
        public Boolean Enabled { get; set; }
        public String PropertyName {get;set;}
        public Type ParentObjectType { get; set; }

        public IntegrationServiceItemMergeable()
        {
            Enabled = false;
            PropertyName = "";
            ParentObjectType = null;
        }

        public IntegrationServiceItemMergeable Clone()
        {
            IntegrationServiceItemMergeable ToReturn = new IntegrationServiceItemMergeable();
            ToReturn.Enabled = Enabled;
            ToReturn.PropertyName = PropertyName;
            // Type objects are copied by reference; only the wrapper is new.
            ToReturn.ParentObjectType = ParentObjectType;

            return ToReturn;
        }

    }
}
