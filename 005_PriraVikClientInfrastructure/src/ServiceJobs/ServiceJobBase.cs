/*
 * Supplies the shared plumbing that toolbox service jobs inherit: default identity and
 * configuration members, a cancel flag, logging, exception formatting, parameter reading and
 * resolution of services from the Unity container. The constructor resolves the event aggregator,
 * enterprise logger and service logger from the container and names the logger after the job, and
 * the other members rely on those. Both Execute overloads do nothing until a subclass overrides
 * them. Transaction providers come through the broker methods, which fall back to plain container
 * resolution when the transaction store path fails.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using Microsoft.Practices.Prism.Events;
using Unity;
using Priority = PriraVik.Client.Infrastructure.Adapters.Logging.Priority;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security;

namespace PriraVik.Client.Infrastructure.ServiceJobs
{
    public abstract class ServiceJobBase : IToolboxServiceJob
    {
        /// <summary>
        /// Name and UniqueID both default to the concrete job's full type name, so they are equal
        /// unless a subclass overrides one of them.
        /// </summary>
        public virtual string Name => GetType().FullName.ToString();
        public virtual string Description => "";
        public virtual string UniqueID => GetType().FullName.ToString();
        public virtual string JobLogName => null;

        /// <summary>
        /// Null means the job declares no user-supplied values; a subclass maps each value name to
        /// the type it expects.
        /// </summary>
        public virtual Dictionary<string, Type> ExpectedUserSuppliedValues => null;

        // this is the service logger, used to log any messages & exceptions in a job (not the same as enterprise logging or the data store)
        public IServiceLogger Logger { get; }
        public IUnityContainer Container { get; }
        public IEventAggregator EventAggregator { get; }
        public ILogger EnterpriseLogger { get; }
        /// <summary>
        /// These three properties resolve from the container on every access instead of caching, so
        /// each read sees the current registration and needs Container to be non-null.
        /// </summary>
        public ITransactionStore TransactionStore => Container.Resolve<ITransactionStore>();
        public IIntegrationInteractionService IntegrationService => Container.Resolve<IIntegrationInteractionService>();
        public ICurrentSender Sender => Container.Resolve<ICurrentSender>();
        public virtual IServiceJobConfiguration Configuration => null;
        /// <summary>
        /// A job whose Configuration stays null needs no configuration view.
        /// </summary>
        public bool ConfigurationViewRequired => Configuration != null;
        public bool JobIsCanceledState { get; set; }

        /// <summary>
        /// Only raises the flag; a running Execute must poll JobIsCanceledState to stop, and
        /// ResetJob clears it again before a rerun.
        /// </summary>
        public void CancelJob()
        {
            JobIsCanceledState = true;
            Logger.Log("User has requested job be canceled.  It is up the job itself to implement termination on request by watching JobIsCanceledState");
        }
        public string NewGUID => Guid.NewGuid().ToString();
        public Type ReturnType(string typeName) => GetTypes.ReturnType(typeName);
        public virtual void Execute(Dictionary<string, object> values) { }
        public virtual void Execute() { }
        public string FormatException(Exception e)
        {
            string s = "Toolbox Exception: " + Environment.NewLine;
            FormatException(e, ref s);
            return s;
        }
        /// <summary>
        /// Appends this exception's message, then recurses into the inner exception before
        /// appending this level's source, target site and stack trace. For an outer exception A
        /// wrapping B the text reads: A's message, B's message, B's details, then A's details. When
        /// the accumulated text mentions "underlying provider" in any letter case, a
        /// database-connection hint is placed in front.
        /// </summary>
        public void FormatException(Exception e, ref string s)
        {
            s += e.Message + Environment.NewLine;
            if (e.InnerException != null)
                FormatException(e.InnerException, ref s);
            s += Environment.NewLine + "Source: " + e.Source + Environment.NewLine;
            s += "Target Site: " + e.TargetSite + Environment.NewLine;
            s += "Stack Trace: " + e.StackTrace + Environment.NewLine;

            if (s.ToLower().Contains("underlying provider"))
            {
                //error messsage
                s = "Please check the database connection.  Toolbox could not connect to the active database" + Environment.NewLine + s;
            }
        }
        public WSSettings WebServiceSettings => PriraVik.Client.Infrastructure.Settings.WebServiceSettings.GetSettings(Container);
        public JobSettings GetSettings(Dictionary<string, object> parameters) => GetParameter<JobSettings>("TOOLBOX_JOB_SETTINGS", parameters);
        /// <summary>
        /// Starts from a fresh T built by its parameterless constructor and replaces it only when
        /// the settings carry XML that deserializes. Any failure inside the try, including a null
        /// settings argument, is logged with ID 103 and the fresh instance is returned.
        /// </summary>
        public T GetCustomSettings<T>(JobSettings settings)
        {
            T t = Activator.CreateInstance<T>();
            try
            {
                if (!string.IsNullOrEmpty(settings.JobSettingsXML))
                {
                    t = ConfigurationSerialization<T>.Deserialize(settings.JobSettingsXML);
                    Logger.Log("Job settings extracted from XML: " + t.GetType().FullName);
                }
            }
            catch (Exception e)
            {
                Logger.Log("Job settings failure from XML: " + t.GetType().FullName + ": " + e.Message
                    , PriraVik.Client.Infrastructure.Adapters.Logging.Priority.High
                    , PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error
                    , 103);
            }
            return t;
        }
        /// <summary>
        /// Skips logging when Logger is null, as happens after construction without a container,
        /// and passes priority before event type as the service logger expects.
        /// </summary>
        public void Log(string message, TraceEventType eventType = TraceEventType.Information, Priority priority = PriraVik.Client.Infrastructure.Adapters.Logging.Priority.Low, int ID = 100)
        {
            if (Logger != null)
            {
                Logger.Log(message, priority, eventType, ID);
            }
        }
        /// <summary>
        /// Resolves a provider for the current sender. A null current sender, or an exception from
        /// the named overload, drops to the catch, which returns the first registration of T from
        /// ResolveAll and throws when none is registered.
        /// </summary>
        public T ResolveTransactionProviderFromBroker<T>()
        {
            //this can fail if the sender isn't set.
            try
            {
                Sender s = Container.Resolve<ICurrentSender>().CurrentSender;
                if (s == null) throw new Exception("Sender is null a transaction provider can not be returned.");
                return ResolveTransactionProviderFromBroker<T>(s.Name);
            }
            catch (Exception)
            {
                Log("Transaction broker failed to resolve the provider `" + typeof(T).FullName + "` resolving the first instance"
                    , TraceEventType.Information, PriraVik.Client.Infrastructure.Adapters.Logging.Priority.Low, 100);
                //If none is returned, we need to check through the container list and return the first instnace so this will continue to run
                List<Object> l = Container.ResolveAll(typeof(T)).ToList();
                if (l.Count() > 0)
                    return (T)l[0];
                else
                    throw new Exception("Unable to find or build type");
            }
        }
        /// <summary>
        /// Looks up the sender by name, then asks the transaction store for the provider of T for
        /// that sender. If no sender has that name, First throws and the catch falls back to
        /// Container.Resolve&lt;T&gt;(). A null from the store is not treated as failure: it is
        /// logged as an error with ID 4567 and returned as null.
        /// </summary>
        public T ResolveTransactionProviderFromBroker<T>(string senderName)
        {
            /*
             The transaction store resolves the provider of the requested type for the given sender.
             */

            try
            {
                Type t = typeof(T);
                Sender s = Senders.First(k => k.Name == senderName);
                T p = (T)TransactionStore.ResolveTransacationProvider(t, s);
                if (p == null) Log(t.FullName + "!NOT! returned from the transaction store."
                    , TraceEventType.Error, PriraVik.Client.Infrastructure.Adapters.Logging.Priority.High, 4567);
                else Log(t.FullName + " returned from the transaction store."
                    , TraceEventType.Information, PriraVik.Client.Infrastructure.Adapters.Logging.Priority.Low, 100);
                return p;
            }
            catch (Exception)
            {
                Log("Transaction broker failed to resolve the provider `" + typeof(T).FullName + "` resolving the first instance"
                    , TraceEventType.Information, PriraVik.Client.Infrastructure.Adapters.Logging.Priority.Low, 100);
                T t = Container.Resolve<T>();
                return t;
            }
        }
        /// <summary>
        /// Compares the current sender's name with senderName by exact, case-sensitive equality,
        /// logging a low-priority information entry on a match and a high-priority error with ID
        /// 1235 otherwise. Nothing here catches a missing current sender, so that case reaches the
        /// caller as an exception.
        /// </summary>
        public bool VerifySender(string senderName)
        {
            bool isSender = false;
            if (Container.Resolve<ICurrentSender>().CurrentSender.Name == senderName)
            {
                Log("Sender is set to: " + senderName, TraceEventType.Information, PriraVik.Client.Infrastructure.Adapters.Logging.Priority.Low, 100);
                isSender = true;

            }
            else
            {
                Log("Sender not is set to: " + senderName, TraceEventType.Error, PriraVik.Client.Infrastructure.Adapters.Logging.Priority.High, 1235);
                isSender = false;
            }
            return isSender;
        }
        /// <summary>
        /// Fetches the sender list from the integration service on every access.
        /// </summary>
        public List<Sender> Senders => Container.Resolve<IIntegrationInteractionService>().GetSenders();
        public void DisplayLegacyViewMessage(string title, string message)
        {
            // Publishes a message event; subscribers to DisplayMessageEvent decide how the title
            // and text are shown.
            EventAggregator.GetEvent<DisplayMessageEvent>().Publish(new Message()
            {
                Title = title,
                MessageContents = message
            });
        }

        /// <summary>
        /// Reads a value from the job's parameter dictionary. For double, int, decimal and DateTime
        /// the stored object goes through System.Convert, so a stored string "42" read as int
        /// yields 42; any other T is a direct cast, which throws InvalidCastException when the
        /// stored object is not a T. A missing key or a null value is logged as an error with ID
        /// 103 and yields default(T), such as 0 for int or null for a class.
        /// </summary>
        public T GetParameter<T>(string key, Dictionary<string, object> parameters)
        {
            //check the parameters to see if we have the right key
            string s = typeof(T).FullName;
            Log("Getting parameter `" + key + "` as type: " + s
                , TraceEventType.Information, PriraVik.Client.Infrastructure.Adapters.Logging.Priority.Low, 100);
            if (parameters != null && parameters.ContainsKey(key))
            {
                object o = parameters[key];
                if (o != null)
                {
                    if (typeof(T) == typeof(double))
                    {
                        var d = (object)Convert.ToDouble(o);
                        return (T)d;
                    }
                    if (typeof(T) == typeof(int))
                    {
                        var d = (object)Convert.ToInt32(o);
                        return (T)d;
                    }
                    if (typeof(T) == typeof(decimal))
                    {
                        var d = (object)Convert.ToDecimal(o);
                        return (T)d;
                    }
                    // This else pairs only with the DateTime test; the numeric branches above
                    // return before reaching it, and only this cast path logs the found value.
                    if (typeof(T) == typeof(DateTime))
                    {
                        var d = (object)Convert.ToDateTime(o);
                        return (T)d;
                    }
                    else
                    {
                        T p = (T)o;
                        Logger.Log("parameter (" + key + ") found in the dictionary: " + p.ToString());
                        return p;
                    }
                }
                else
                {
                    Logger.Log("parameter (" + key + ") is null and can not be found in the dictionary",
                        PriraVik.Client.Infrastructure.Adapters.Logging.Priority.High,
                        PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error,
                        103
                        );
                }
            }
            else
            {
                Logger.Log("parameter (" + key + ") was not found in the dictionary",
                    PriraVik.Client.Infrastructure.Adapters.Logging.Priority.High,
                    PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error,
                    103
                    );
            }
            // no parameter was found, fall back to the default value
            try
            {
                Activator.CreateInstance<T>();
            }
            catch (Exception) { }
            return default(T);
        }
        public void ResetJob() { JobIsCanceledState = false; Logger.Log("User has requested job be reset."); }
        /// <summary>
        /// With a null container nothing is resolved, leaving EventAggregator, EnterpriseLogger and
        /// Logger null; the Log helper checks for a null Logger.
        /// </summary>
        public ServiceJobBase(IUnityContainer _Container, string jobName)
        {
            Container = _Container;
            if (Container != null)
            {
                EventAggregator = _Container.Resolve<IEventAggregator>();
                EnterpriseLogger = _Container.Resolve<PriraVik.Client.Infrastructure.Adapters.Logging.ILogger>();
                
                Logger = _Container.Resolve<IServiceLogger>();
                // Tags this job's enterprise log entries with jobName as the module name.
                Logger.SetModuleName(jobName);
            }
        }
    }
}
