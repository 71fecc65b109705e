/*
 * Declares one large batch job bound to a database file that can be created, started, stopped,
 * cancelled, reset, exported and disposed, exposing its status, path, unique ID and running flag.
 */
using System;
using PriraVik.Desktop.LargeBatch.Models;

namespace PriraVik.Desktop.LargeBatch.Services
{
    public interface ISelfContainedJob : IDisposable
    {
        void Stop();
        void Cancel();
        void Start();
        void Start(string database);
        void Reset();

        void Reset(string databaseFile);

        void SetDatabase(string databaseFile);
        /// <summary>
        /// Both overloads return an int and default the job name and import file name to empty
        /// strings.
        /// </summary>
        int CreateLargeBatch(int parentId, string jobName = "", string importFileName = "");

        int CreateLargeBatch(BatchItem selectedBatch, string jobName="", string importFileName = "");
        void ExportDatabase(bool exportAllColumns, string fileName, string jobID, ExportType exportType);
        BatchJob GetBatchJobData();
        SelfContainedJobStatus Status { get; }
        string DatabasePath { get; }
        string UniqueJobID { get; }
        bool JobIsRunning { get; }
    }
}
