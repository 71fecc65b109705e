using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Xml.Serialization;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.ServiceJobs;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.RateValidation;
using PriraVik.Desktop.RateValidation.Services;
using PriraVik.Tests.ScreenJobs;
using Unity;
using Xunit;

namespace PriraVik.Tests.RateValidation
{
    public class RateStatusTests
    {
        [Fact]
        public void BatchStatusesOfAccountsWithoutMetersAreAllSaved()
        {
            var c = new UnityContainer();
            c.RegisterInstance<IEventAggregator>(new EventAggregator());
            var files = new Dictionary<string, string>();
            c.RegisterInstance(Stand<ISettingFileProvider>.Of(m => Files(files, m)));
            c.RegisterInstance<IFSMSRateStatus>(new FSMSRateStatus(c));
            var batch = new FSMSCurrentBatchStatus(c);
            batch.AddStatus(new FSMSRateStatusItem { AccountNumber = "111", Status = FSMSStatus.Rated });
            batch.AddStatus(new FSMSRateStatusItem { AccountNumber = "222", Status = FSMSStatus.Error });

            batch.SaveAfterBatch();

            Assert.Equal(new[] { "111", "222" }, c.Resolve<IFSMSRateStatus>().Get().CurrentStatus.Select(i => i.AccountNumber));
        }

        [Fact]
        public void ErrorRetryGoesOnPastAnEntryWhoseSenderWasRemoved()
        {
            var status = new FSMSRatingStatus();
            status.AddStatus(new FSMSRateStatusItem { AccountNumber = "111", FSMSMeter = "900", Status = FSMSStatus.Error, StatusTime = DateTime.Now.AddHours(-2) });
            status.AddStatus(new FSMSRateStatusItem { AccountNumber = "222", FSMSMeter = "901", Status = FSMSStatus.Error, StatusTime = DateTime.Now.AddHours(-2) });
            var c = new UnityContainer();
            c.RegisterInstance(Stand<ISenderHelper>.Of(m => new List<Sender> { new Sender { Name = "B", AccountNumber = "222", FSMSMeter = "901" } }));
            c.RegisterInstance(Stand<ICurrentSender>.Of());
            c.RegisterInstance(Stand<IFSMSRateStatus>.Of(m => m.MethodName == "Get" ? status : null));
            c.RegisterInstance(Stand<IFSMSDownloadStatus>.Of());
            c.RegisterInstance(Stand<IMeterLogger>.Of());
            c.RegisterInstance(Stand<IServiceLogger>.Of());

            string results = new DownloadRates(c, new EventAggregator()).DownloadErrorStatus(new List<DownloadType> { DownloadType.NONE });

            Assert.StartsWith("901: ", results);
        }

        /// <summary>
        /// The settings database kept in memory: a singleton file not yet saved is not found.
        /// </summary>
        private static object Files(Dictionary<string, string> xml, IMethodCallMessage m)
        {
            if (m.MethodName == "SaveSingletonFile")
            {
                var toSave = (SingletonDatabaseSettingFile)m.Args[0];
                var w = new StringWriter();
                new XmlSerializer(toSave.ObjectToSerialize.GetType()).Serialize(w, toSave.ObjectToSerialize);
                xml[toSave.FileName] = w.ToString();
                return 1;
            }
            if (m.MethodName == "GetSingletonFile")
            {
                string name = ((SingletonDatabaseFile)m.Args[0]).FileName;
                if (!xml.ContainsKey(name)) throw new Exception("File not found for the specified user or group.");
                return new XmlSerializer(((MethodInfo)m.MethodBase).ReturnType).Deserialize(new StringReader(xml[name]));
            }
            return m.MethodName == "GetItemNames" || m.MethodName == "GetItems" ? xml.Keys.Select(k => new DatabaseSettingFile { Name = k, DatabaseID = 1 }).ToList() : null;
        }
    }
}
