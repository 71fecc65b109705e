/*
 * Types for service jobs. A job exposes its logger, Unity container and event aggregator, runs
 * through Execute with or without a values dictionary, and can be cancelled and reset. Its
 * Configuration names a settings control type and a settings type, which a configuration screen
 * edits and round-trips as XML through LoadXML and SavedXML. IServiceJobProvider saves, lists,
 * fetches and deletes job records by integer id.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.Prism.Events;
using Unity;
using System.ComponentModel;

namespace PriraVik.Client.Infrastructure.ServiceJobs
{
    public enum ServiceJobType
    {
        /// <summary>
        /// None (0, shown as Select) is the unset choice; the named schedules step by 25.
        /// </summary>
        [Description("Select")]
        None = 0,

        [Description("Manual Job")]
        Manual = 25,

        [Description("Continuous")]
        Continuous = 50,

        /// <summary>
        /// TimeDefinite is 75. The three names after it have no initializer or Description, so
        /// FireOnce is 76, LocalDailyRelative is 77 and LocalDailyTimed is 78.
        /// </summary>
        [Description("Defined Start Time")]
        TimeDefinite = 75,
        // Further names the modules use.
        FireOnce,
        LocalDailyRelative,
        LocalDailyTimed,
    }

    public interface IServiceConfigurationScreen
    {
        string SettingsTypeName { get; }

        string SavedXML { get; }

        void LoadXML(string s);

        object Settings { get; set; }

        IView View { get; set; }

        void Validate();
    }

    public interface IServiceJobConfiguration
    {
        Type AdditionalSettingsControlType { get; }

        Type AdditionalSettingType { get; }
    }

    public interface IServiceJobProvider
    {

        int SaveServiceJob(PriraVik.Client.Infrastructure.ServiceJobs.ServiceJob job);

        System.Collections.Generic.List<PriraVik.Client.Infrastructure.ServiceJobs.ServiceJob> GetServiceJobList();

        PriraVik.Client.Infrastructure.ServiceJobs.ServiceJob GetServiceJob(int id);


        bool DeleteJob(int id);

    }

    public interface IServiceLogger
    {
        void Log(string message);
        void Log(string message, Adapters.Logging.Priority priority, Adapters.Logging.TraceEventType eventType, int ID);
        void Log(string message, Adapters.Logging.Priority priority);
        void Log(string message, Adapters.Logging.TraceEventType eventType);
        void SetModuleName(string name);
    }

    public interface IToolboxServiceJob
    {
        string Name { get; }
        string Description { get; }
        string UniqueID { get; }

        IServiceLogger Logger { get; }
        IUnityContainer Container { get; }
        IEventAggregator EventAggregator { get; }

        void Execute(Dictionary<string,object> values);
        void Execute();

        IServiceJobConfiguration Configuration { get; }

        bool ConfigurationViewRequired { get; }

        Dictionary<string, Type> ExpectedUserSuppliedValues { get; }

        void CancelJob();

        void ResetJob();

        bool JobIsCanceledState { get; }

    }
}
