/*
 * Declares a registry of self-contained jobs, keyed by database path or unique ID, with start,
 * stop, cancel-all, count and active-database members.
 */
using System.Collections.Generic;
using PriraVik.Desktop.LargeBatch.Models;

namespace PriraVik.Desktop.LargeBatch.Services
{
    public interface IRunningBatchJobs
    {
        void RemoveBatchByPath(string path);
        void RemoveBatchByUnqiueID(string uniqueID);
        void AddJob(ISelfContainedJob job);
        void CancelAll();
        int JobCount { get; }
        void StartJob(string databasePath);
        void StopJob(string databasePath);
        List<string> ActiveDatabases { get; }
    }
}
