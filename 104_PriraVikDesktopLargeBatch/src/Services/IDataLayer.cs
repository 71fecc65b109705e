/*
 * Declares the data store behind a large batch job: opening and closing a connection, inserting
 * input rows, reading records in pages, writing results back, counting records by state, clearing
 * results and exporting. Tracking, rating, AV and list manager data each have their own insert,
 * get, update and count members, while returns technology has counts only. The interface extends
 * IDisposable, so whoever owns an instance is responsible for disposing it.
 */
using System;
using System.Collections.Generic;
using PriraVik.BusinessObjects.Tracking;
using PriraVik.Desktop.LargeBatch.Models;
using PriraVik.LargeBatch.BusinessObjects.SALM;

namespace PriraVik.Desktop.LargeBatch.Services
{
    public interface IDataLayer : IDisposable
    {
        void ClearReturnManager();
        void ClearAV();
        void ClearListManager();
        void ClearRated();
        void ClearTrackedFlag();
        void CloseConnection();
        void DeleteListManagerReferences();
        /// <summary>
        /// When callers omit them, fileType defaults to ExportType.CSV and jobID to an empty
        /// string.
        /// </summary>
        void Export(bool exportColumns, string fileName, string jobID = "", ExportType fileType = ExportType.CSV);
        string DatabasePath { get; }
        string FormatListManagerUpdate(ListManagerData data, string status);
        string FormatRateItem(RateRequest r);
        string FormatUpdateRateItem(RateRequest r);
        /// <summary>
        /// The list getters take a page size that defaults to 1000 rows per call.
        /// </summary>
        List<BatchAVReply> GetAV(int pageSize = 1000);
        JobData GetJobData();
        /// <summary>
        /// Besides the page size, status defaults to "U" when not given.
        /// </summary>
        List<SALMReference> GetListManager(int pageSize = 1000, string status = "U");
        List<SALMReference> GetListManagerDeletes(int pageSize = 1000);
        List<RateRequest> GetRating(int pageSize = 1000);
        TrackData GetShipment(string TrackingNumber);
        List<TrackData> GetTracking(int pageSize = 1000);
        List<string> Header();
        void InsertAddressItem(BatchAVReply r);

        void InsertHeader(string desc);

        void InsertListManagerData(ListManagerData ld);

        void InsertRateItem(RateRequest r);
        /// <summary>
        /// Two overloads add tracking rows: this one from separate fields including the original
        /// input text and its index, the next from a TrackData object.
        /// </summary>
        void InsertTrackingData(string TrackingNumber, int index, string originalData, DateTime shipDate, string Account);

        void InsertTrackingData(TrackData td);
        void MarkTrackedFlag(string TrackingNumber, string Message);
        void Open();
        void OpenConnection(string dataFolder);
        /// <summary>
        /// The int members report record counts by category and state, such as total, processed,
        /// unchecked or not uploaded.
        /// </summary>
        int RecordCount();
        int RecordCountAV();
        int RecordCountListManager();
        int RecordCountReturnsTechnology();
        int RecordListManagerProcessed();
        int RecordProcessed();
        int RecordProcessedAV();
        int RecordRateCount();
        int RecordRateProcessed();
        int RecordReturnsTechnologyProcessed();

        int RecordsNotProcessedListManager();

        int RecordsNotUploadedReturnsTechnology();

        int RecordsProcessedListManager();

        int RecordsUploadedReturnsTechnology();
        int RecordUnchecked();
        int RecordUnrated();
        int RecordUntracked();
        void RunCommand(string Command);

        void SetJob(JobData data);

        void UpdateAV(BatchAVReply r);

        void UpdateDate();
        void UpdateDuplicateShipment(TrackReply reply);
        void UpdateDuplicateTracked(string TrackingNumber);
        void UpdateListmanager(ListManagerData reply, string status);
        void UpdateRate(RateRequest reply);
        void UpdateShipment(TrackReply reply);
        void UpdateShipmentError(string trackingNo, string Error);
    }
}
