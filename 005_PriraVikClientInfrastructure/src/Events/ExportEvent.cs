using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace PriraVik.Client.Infrastructure.Events
{
    /// <summary>
    /// Export request. ExportObjectType tells which of ItemToExport, ItemsToExport or
    /// DataTableToExport holds the data.
    /// </summary>
    public class ExportEvent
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
        #region ExportObjectType
        /// <summary>
        /// Property ExportObjectType
        /// </summary>
        public ExportTypes ExportObjectType { get; set; }

        /// <summary>
        /// Object pairs with ItemToExport, ObjectList with ItemsToExport, and DataTable with
        /// DataTableToExport.
        /// </summary>
        public enum ExportTypes
        {
            /// <summary>
            /// The default set in the constructor.
            /// </summary>
            Object,
            ObjectList,
            DataTable,
            /// <summary>
            /// A collection in ItemsToExport (other names the screens use for ObjectList).
            /// </summary>
            ExportCollection = ObjectList,
            Objects = ObjectList,
            List = ObjectList,
            ExportObjectList = ObjectList,
            ListSelectedOrAll = ObjectList,
            LIST = ObjectList
        }
        #endregion
        #region ExportSubType
        /// <summary>
        /// Property ExportSubType
        /// </summary>
        public String ExportSubType { get; set; }
        #endregion

        #region AdditionalExportFields
        /// <summary>
        /// Property AdditionalExportFields
        /// </summary>
        public List<AdditionalExportField> AdditionalExportFields { get; set; }
        #endregion

        #region GenerateExportList
        /// <summary>
        /// Property GenerateExportList
        /// </summary>
        public Boolean GenerateExportList { get; set; }
        #endregion
        #endregion
        #region Constructors

        /// <summary>
        /// Default constructor for ExportEvent.
        /// </summary>
        public ExportEvent()
        {
            // Defaults to a single object. A publisher filling ItemsToExport or DataTableToExport
            // must change this value too.
            ExportObjectType = ExportTypes.Object;
            // Empty sub-type, not null.
            ExportSubType = "";
            // Starts as an empty list, so callers can Add without a null check. ItemsToExport is
            // left null.
            AdditionalExportFields = new List<AdditionalExportField>();
            // Defaults to true.
            GenerateExportList = true;
        }

        #endregion

        #region Methods

        #endregion
    }
    
    #region AdditionalExportField
    /// <summary>
    /// Used to add additional fields from a source object to the export
    /// </summary>
	public class AdditionalExportField
	{
		#region FieldPath
		/// <summary>
		/// Property FieldPath
		/// </summary>
		public string FieldPath { get; set; }
		#endregion
		#region Description
		/// <summary>
		/// Property Description
		/// </summary>
		public string Description { get; set; }
		#endregion

		/// <summary>
		/// Constructor
		/// </summary>
		public AdditionalExportField()
		{
            // Both strings start empty, not null.
            FieldPath = "";
            Description = "";
		}
	}
    #endregion
}
