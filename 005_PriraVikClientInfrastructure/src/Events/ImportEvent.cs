/*
 * Request payload for an import. It names the database and data type to import and supplies an
 * IImportableProvider for storage. It also carries a security level with an optional nullable
 * group or user id, a per-request GUID, an untyped extra data source object and two behaviour
 * flags. The constructor sets only the defaults listed below. ImportableDatabase, ImportDataType
 * and StorageProvider stay null, so a publisher must assign them before the payload describes a
 * real import. GroupUserId is a nullable int, so "no id" is null rather than 0 or -1.
 */
using System;
using PriraVik.Client.Infrastructure.DataProviders;

namespace PriraVik.Client.Infrastructure.Events
{
    public class ImportEvent
    {
        #region Properties
        #region ImportableDatabase
        /// <summary>
        /// Property ImportableDatabase
        /// </summary>
        public String ImportableDatabase { get; set; }
        #endregion
        #region ImportDataType
        /// <summary>
        /// Property ImportDataType
        /// </summary>
        public Type ImportDataType { get; set; }
        #endregion

        #region Storage Provider
        /// <summary>
        /// Property StorageProvider
        /// </summary>
        public IImportableProvider StorageProvider { get; set; }
        #endregion

        #region GroupUserGlobal
        /// <summary>
        /// Property GroupUserGlobal
        /// </summary>
        public ImportSecuirtyLevel GroupUserGlobal { get; set; }
        #endregion

        #region ImportGUID
        /// <summary>
        /// Property ImportGUID
        /// </summary>
        public String ImportGUID { get; set; }
        #endregion

        #region AdditionalDatasouceDataType
        /// <summary>
        /// Property AdditionalDatasouceDataType
        /// </summary>
        public object AdditionalDatasouceDataType { get; set; }
        #endregion

        #region GroupUserId
        /// <summary>
        /// Property GroupUserId
        /// </summary>
        public int? GroupUserId { get; set; }
        #endregion

        #region WaitForExitBlockingMessage
        /// <summary>
        /// Property WaitForExitBlockingMessage
        /// </summary>
        public bool WaitForExitBlockingMessage { get; set; }
        #endregion

        #region ReturnDataTable
        /// <summary>
        /// Property ReturnDataTable
        /// </summary>
        public bool ReturnDataTable { get; set; }
        #endregion

        #endregion

        #region Constructors
        /// <summary>
        /// Default constructor for ImportEvent.
        /// </summary>
        public ImportEvent()
        {
            // Defaults to the Global level with no GroupUserId; a publisher wanting a group or
            // user import sets both members.
            GroupUserGlobal = ImportSecuirtyLevel.Global;
            GroupUserId = null;
            // A fresh GUID per request, so separate ImportEvent instances never share an
            // ImportGUID by default.
            ImportGUID = System.Guid.NewGuid().ToString();
            AdditionalDatasouceDataType = null;
            // Defaults true while ReturnDataTable defaults false; a publisher flips either flag
            // explicitly.
            WaitForExitBlockingMessage = true;
            ReturnDataTable = false;
        }
        #endregion

        #region Methods

        #endregion
    }
}
