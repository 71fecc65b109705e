/*
 * Declares access to imported shipment records, looked up by ID, tracking number, barcode, date,
 * master record or pending state.
 */
namespace PriraVik.Beacon.BusinessObjects.DataProviders
{
    #region using ...

    using System;
    using System.Collections.Generic;

    #endregion

    public interface IShipmentRecordProvider
    {
        void Delete();

        void Delete(int ID);

        ImportedShipment Get(int id);

        ImportedShipment Get(string trackingNumber);

        ImportedShipment GetByBarcode(string barcode);

        List<ImportedShipment> GetByDate(DateTime t);

        List<ImportedShipment> GetByMasterRecord(string s1);

        List<ImportedShipment> GetPending();

        /// <summary>
        /// Insert and Update return a nullable int, so callers must allow for null.
        /// </summary>
        int? Insert(ImportedShipment record);

        List<string> MasterRecords();

        void PurgeByDate(DateTime t);

        int? Update(ImportedShipment record);
    }
}
