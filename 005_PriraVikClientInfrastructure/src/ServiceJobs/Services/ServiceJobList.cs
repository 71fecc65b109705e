/*
 * Stores service job definitions as XML setting records through the container's
 * ISettingFileProvider and reads them back. Saving serializes the job with its GetXML, updates or
 * inserts depending on whether it already has a database ID, and then publishes JobListUpdated
 * with that ID so listeners can refresh; deleting publishes the same event. Reads deserialize each
 * record's XML into ServiceJob with XmlSerializer and copy the record's database ID onto it.
 * Failures are rethrown with a message built from the exception chain and the original as inner
 * exception.
 */
using PriraVik.Client.Infrastructure.ServiceJobs.Events;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.ServiceJobs;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

namespace PriraVik.Client.Infrastructure.ServiceJobs.Services
{
    public class ServiceJobList : IServiceJobProvider
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;

        public ServiceJobList(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
        }
        /// <summary>
        /// Records are typed by ServiceJob's full name and subtyped "TOOLBOX_SERVICE"; saving and
        /// listing use the same pair.
        /// </summary>
        private string serviceJobSettingType => typeof(ServiceJob).FullName;

        public int SaveServiceJob(ServiceJob setting)
        {
            if (setting == null) throw new Exception("can not insert null setting item");
            // GroupID and UserID are null, so the record is tied to no group or user; CreateDate
            // is set to the local time at each save, and listing reports it as the job's
            // ModificationDate.
            DatabaseSettingFile sf = new DatabaseSettingFile()
            {
                CreateDate = System.DateTime.Now,
                DatabaseID = setting.DatabaseID,
                 GroupID = null,  
                 UserID = null,
                 Name = setting.Name,
                 SettingSubType = settingSubType , 
                 SettingType = serviceJobSettingType , 
                 XML = setting.GetXML()
            };

            
            ISettingFileProvider c = _Container.Resolve<ISettingFileProvider>();
            try
            {
                // A job with a DatabaseID is updated in place; a new one is inserted and takes the
                // ID the provider returns, which is then published and returned.
                if (setting.DatabaseID != null)
                {
                    c.Update(sf);
                }
                else
                {
                    sf.DatabaseID = c.Insert(sf);
                }
            }
            catch (Exception e)
            {
                string s = "Error updating job in database." + Environment.NewLine;
                FormatException(e, ref s);
                throw new Exception(s, e);
            }

            _EventAggregator.GetEvent<JobListUpdated>().Publish(sf.DatabaseID.ToString());

            return sf.DatabaseID.Value;
        }



        /// <summary>
        /// Deletes without checking that the record exists, publishes the ID and returns true; a
        /// provider exception passes straight to the caller.
        /// </summary>
        public bool DeleteJob(int id)
        {
            ISettingFileProvider c = _Container.Resolve<ISettingFileProvider>();
            c.Delete(id);
            _EventAggregator.GetEvent<JobListUpdated>().Publish(id.ToString());
            return true;
        }
        

        public ServiceJob GetServiceJob(int id)
        {
            // Zero is accepted; only negative IDs are rejected before any database access.
            if (id > -1)
            {
                try
                {
                    ServiceJob sj = new ServiceJob();
                    ISettingFileProvider sfp = _Container.Resolve<ISettingFileProvider>();
                    DatabaseSettingFile job = sfp.GetItem(id);

                    // A missing record or blank XML is thrown so the catch below reports it in the
                    // same rewrapped form.
                    if (job != null && job.XML != null && job.XML.Trim() != "")
                    {
                        using (System.IO.StringReader stringReader = new System.IO.StringReader(job.XML))
                        {
                            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(ServiceJob));
                            sj = (ServiceJob)serializer.Deserialize(stringReader);
                            // The key comes from the record, not from the XML.
                            sj.DatabaseID = job.DatabaseID;
                        }
                    }
                    else
                    {
                        throw new Exception("Unable to find or retrieve the import.");
                    }
                    return sj;
                }
                catch (Exception ex)
                {
                    string s = "Database Error";
                    // Only this exact message swaps the generic prefix for a not-found text naming
                    // the id; any other message keeps "Database Error" as prefix.
                    if (ex.Message == "Database Error: Sequence contains no elements")
                    {
                        s = "Service Job not found in the database with id `" + id.ToString() + "`" + Environment.NewLine;
                    }
                    FormatException(ex, ref s);
                    throw new Exception(s, ex);
                }
            }
            else
            {
                throw new Exception("invalid job id.");
            }
        }
        /// <summary>
        /// Loads every record with this type and subtype and skips those with empty XML. A provider
        /// or deserialization failure on any record aborts the whole list with a rewrapped
        /// exception instead of returning a partial list.
        /// </summary>
        public List<ServiceJob> GetServiceJobList()
        {
            List<ServiceJob> ret = new List<ServiceJob>();
            try
            {
                ISettingFileProvider p = _Container.Resolve<ISettingFileProvider>();

                List<DatabaseSettingFile> DbData = p.GetItems(serviceJobSettingType, settingSubType, null, new List<int>(), true);
                foreach (DatabaseSettingFile df in DbData)
                {
                    if (!string.IsNullOrEmpty(df.XML))
                    {
                        using (System.IO.StringReader stringReader = new System.IO.StringReader(df.XML))
                        {
                            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(ServiceJob));
                            ServiceJob sj = (ServiceJob)serializer.Deserialize(stringReader);
                            sj.DatabaseID = df.DatabaseID;
                            sj.ModificationDate = df.CreateDate;
                            ret.Add(sj);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                string s = "Error getting job list from database." + Environment.NewLine;
                FormatException(e, ref s);
                throw new Exception(s, e);
            }
            return ret;
        }

        private string settingType => typeof(PriraVik.Client.Infrastructure.ServiceJobs.JobSettings).FullName;
        private string settingSubType => "TOOLBOX_SERVICE";
        /// <summary>
        /// Appends the message of each exception in the chain, outermost first, each followed by a
        /// newline; unlike ServiceJobBase.FormatException it adds no source or stack trace.
        /// </summary>
        private void FormatException(Exception ex, ref string s)
        {
            s += ex.Message + Environment.NewLine;
            if (ex.InnerException != null)
                FormatException(ex.InnerException, ref s);
        }
    }
}
