using System;
using System.Collections.Generic;
using System.Data;

namespace PriraVik.Client.Infrastructure.Events
{
    /// <summary>
    /// Print request. Its fields mirror ExportEvent, but it uses PrintObjectType and adds JobID and
    /// Blocking.
    /// </summary>
    public class PrintEvent
    {

        #region Variables

        #endregion

        #region Properties
        #region ItemsToExport
        /// <summary>
        /// Property ItemsToExport
        /// </summary>
        public List<object> ItemsToExport { get; set; }
        #endregion
        #region ItemToExport
        /// <summary>
        /// Property ItemToExport
        /// </summary>
        public object ItemToExport { get; set; }
        #endregion
        #region DataTableToExport
        /// <summary>
        /// Property DataTableToExport
        /// </summary>
        public DataTable DataTableToExport { get; set; }
        #endregion
        #region ExportType
        /// <summary>
        /// Property ExportType
        /// </summary>
        public Type ExportType { get; set; }
        #endregion
        #region PrintObjectType
        /// <summary>
        /// Property PrintObjectType
        /// </summary>
        public PrintTypes PrintObjectType { get; set; }

        /// <summary>
        /// Same members as ExportEvent.ExportTypes, but a distinct type, so the two cannot be
        /// assigned to each other.
        /// </summary>
        public enum PrintTypes
        {
            Object,
            ObjectList,
            DataTable,
            // A collection in ItemsToExport (other names the screens use for ObjectList).
            PrintCollection = ObjectList,
            Objects = ObjectList,
            List = ObjectList,
            PrintObjectList = ObjectList,
            ListOf = ObjectList,
            OBJECTLIST = ObjectList,
            pdf = ObjectList
        }
        #endregion

        #region JobID
        /// <summary>
        /// Property JobID
        /// </summary>
        public String JobID { get; set; }
        #endregion

        #region Blocking
        /// <summary>
        /// Property Blocking
        /// </summary>
        public Boolean Blocking { get; set; }
        #endregion

        #region SubType
        /// <summary>
        /// Property SubType
        /// </summary>
        public String SubType { get; set; }
        #endregion

        #region AdditionalExportFields
        /// <summary>
        /// Property AdditionalExportFields
        /// </summary>
        public List<AdditionalExportField> AdditionalExportFields { get; set; }
        #endregion

        #region GeneratePrintList
        /// <summary>
        /// Property GeneratePrintList
        /// </summary>
        public Boolean GeneratePrintList { get; set; }
        #endregion
        #endregion
        #region Constructors

        /// <summary>
        /// Default constructor for PrintEvent.
        /// </summary>
        public PrintEvent()
        {
            // Defaults to a single object, read from ItemToExport.
            PrintObjectType = PrintTypes.Object;
            // A new GUID per instance. Reusing one PrintEvent object reuses its JobID.
            JobID = Guid.NewGuid().ToString();
            // Not blocking by default.
            Blocking = false;
            this.SubType = "";
            // Defaults to true, matching ExportEvent.GenerateExportList.
            GeneratePrintList = true;
            // Empty list, not null. ItemsToExport stays null.
            AdditionalExportFields = new List<AdditionalExportField>();
        }

        #endregion

        #region Methods

        #endregion
    }

    
}
