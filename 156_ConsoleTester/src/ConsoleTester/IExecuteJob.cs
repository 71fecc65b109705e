/*
 * Contract for the job executor. Main registers it as one shared instance, and the flag jobs call
 * its listing, by-ID, selection and run-all members.
 */
using PriraVik.Client.Infrastructure.ServiceJobs;
using PriraVik.Client.Infrastructure.ServiceJobs.Models;
using System;
using System.Collections.Generic;

namespace ConsoleTester
{
    public interface IExecuteJob
    {
        List<Type> GetJobs();
        void PrintJobs();
        ServiceJob JobSettings(int DatabaseID);
        List<ItemValue> JobSettingsItems(string jobUniqueID);
        Type JobInterfaceType { get; }
        string JobInterfaceTypeName { get; }
        void RunJob(int id);
        void PrintJobsAndRun();
        bool RunJobGetValues(int id);
        void RunAllManualJobs();
    }
}
