using System.Collections.Generic;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.DataHelper.Translation;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace PriraVik.Client.Infrastructure.Integration
{
    /// <summary>
    /// Allows you to write custom C# code in Link to be called from
    /// another integration
    /// </summary>
    public interface ICSharpCustomAction
    {
        /// <summary>
        /// This is a locally implemented event aggregator.
        /// Use it if you desire.
        /// </summary>
        IEventAggregator EventAggregator { get; set; }

        /// <summary>
        /// This is a locally implemented logger.
        /// Use it if you desire
        /// </summary>
        ILogger Logger { get; set; }

        /// <summary>
        /// This is a locally implemented Unity Container.
        /// Very powerful, probably shouldn't expose this object.
        /// Use with caution.
        /// </summary>
        IUnityContainer Container { get; set; }
        /// <summary>
        /// This is a separate member from Logger, so an implementation must set both of them.
        /// </summary>
        EasyLogger Log { get; set; }

        /// <summary>
        /// Easy mapping helper used to replace keywords, names, etc.
        /// </summary>
        EasyObjectHelper ObjectHelper { get; set; }


        /// <summary>
        /// The name of this action
        /// </summary>
        string Name { get; }

        /// <summary>
        /// The description of this action
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Author of this action
        /// </summary>
        string Author { get; }

        /// <summary>
        /// Employee ID of author
        /// </summary>
        string EmployeeID { get; }

        /// <summary>
        /// Run method contains your source code to execute
        /// </summary>
        /// <param name="eventID">Unique signal which activated this method</param>
        /// <param name="Values">Interal Link Values from event</param>
        void RunAction(string eventID, ref Dictionary<string, object> Values);
    }
}
