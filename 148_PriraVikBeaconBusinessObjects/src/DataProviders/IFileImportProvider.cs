/*
 * Declares storage operations for imported files, their records and each record's scan results,
 * tied together by integer IDs; the three Add methods return an int.
 */
namespace PriraVik.Beacon.BusinessObjects.DataProviders
{
    #region using...

    using System.Collections.Generic;

    #endregion

    public interface IFileImportProvider
    {
        int AddFile(ImportedFile file);

        void DeleteFile(int fileID);

        List<ImportedRecord> GetFile(int fileID);

        void DeleteFileRecord(int id);

        /// <summary>
        /// Takes only an ID and two destination strings, whereas UpdateFileRecord takes a whole
        /// ImportedRecord.
        /// </summary>
        void UpdateFileRecordTrackingData(int id, string DestinationCityName, string DestinationLocationCode);

        ImportedRecord GetFileData(int id);

        int AddFileRecord(ImportedRecord r);

        void UpdateFileRecord(ImportedRecord r);

        int AddScanResults(ImportedRecord r, Messages m);

        void DeleteScanResults(int recordID);

        List<Messages> GetScanResult(int recordID);

        void DeleteScanResult(int scanID);

        List<ImportedFile> GetFiles();
    }
}
