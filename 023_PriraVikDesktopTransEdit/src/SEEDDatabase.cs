/*
 * Seeds the FSMSFieldDescriptions table from a text file that sits next to the assembly. Seed
 * resolves the seed-tracking provider and the TransEdit data provider from the container. It stops
 * early if either is missing or if this seed's name is already recorded. Otherwise it clears the
 * table, reads lines of the form ID~Description, inserts them as one batch and then records the
 * seed. Errors are logged and not rethrown. The public properties expose the constructor-injected
 * logger, container and event aggregator.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using PriraVik.Desktop.TransEdit.DataProviders;
using PriraVik.Desktop.TransEdit.Models;

namespace PriraVik.Desktop.TransEdit
{
    public class SEEDDatabase : ISeedDatabase
    {
        private PriraVik.Client.Infrastructure.Adapters.Logging.ILogger _logger;
        private Unity.IUnityContainer _Container;
        private IEventAggregator _EventAggregator;

        public string DescriptiveText
        {
            get { return "Load list of known FSMS Field IDs and Descriptions into the FSMSFields table"; }
        }

        public string ID
        {
            get { return "bb03434b-a978-4e07-b122-d1b0d2fa11a5"; }
        }

        public DateTime SeedCreateDate
        {
            get { return new DateTime(2014, 02, 27); }
        }

        public string SeedName
        {
            // The seed-tracking provider records and looks up this name, which makes it the key
            // that stops the seed from running twice.
            get { return "TransEdit_bb03434b-a978-4e07-b122-d1b0d2fa11a5"; }
        }

        public string TableName
        {
            get { return "FSMSFieldDescriptions"; }
        }

        public SEEDDatabase(PriraVik.Client.Infrastructure.Adapters.Logging.ILogger Logger, Unity.IUnityContainer Container, IEventAggregator EventAggregator)
        {
            _logger = Logger;
            _Container = Container;
            _EventAggregator = EventAggregator;
        }

        public void Seed(string seedID)
        {
            Exception _returnException = null;
            IDatabaseUpdateSeedProvider seedProvider = _Container.Resolve<IDatabaseUpdateSeedProvider>();
            ITransEditProvider provider = _Container.Resolve<ITransEditProvider>();

            // A missing provider is logged as critical and Seed returns without recording the
            // seed.
            if (seedProvider == null) { _logger.Log("SEEDDatabase Database is missing.", LogNames.TransEdit, Priority.High, 556, TraceEventType.Critical); return; }
            if (provider == null) { _logger.Log("database is missing.", LogNames.TransEdit, Priority.High, 556, TraceEventType.Critical); return; }

            // A seed that is already recorded makes this call a no-op, so the file is loaded at
            // most once per database.
            if (seedProvider.SeedExists(SeedName)) return;

            string path = "";
            try
            {
                // The tracking record is built here but inserted only after the file has loaded.
                DatabaseUpdateItem item = new DatabaseUpdateItem() { AppliedDate = DateTime.Now, SeedName = SeedName, TableName = TableName };

                // Clearing the table first makes a repeated load replace the rows instead of
                // duplicating them. Failures on individual rows are swallowed inside
                // provider.Delete.
                provider.Delete();

                path = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location.Replace(@"file://", "")) + "\\";
                path += "FXRSFields.txt";
                using (TextReader readFile = File.OpenText(path))
                {
                    string line;
                    string[] items;
                    List<FSMSFieldDescription> toAdd = new List<FSMSFieldDescription>();
                    while ((line = readFile.ReadLine()) != null)
                    {
                        items = line.Split('~');
                        // GetUpperBound(0) == 1 means the line split into exactly two parts.
                        // "12~Amount" becomes ID "12" with Description "Amount", while "12" alone
                        // or "12~A~B" is skipped.
                        if (items.GetUpperBound(0) == 1)
                        {
                            toAdd.Add (new FSMSFieldDescription() { ID = items[0].ToString(), Description = items[1].ToString()});
                        }
                    }
                    // All parsed rows go to the provider in one Insert call. An empty file inserts
                    // nothing and still lets the seed be recorded.
                    provider.Insert(toAdd);
                }
                // The seed is recorded once the list is loaded, so a failed load is tried again.
                seedProvider.Insert(item);

            }
            catch (Exception exc)
            {

                // The file path is appended to the message to help locate the file. It is still
                // empty if the failure happened before the path was built.
                _returnException = new Exception("SEED error inserting item: " + exc.Message.ToString() + "\n" + path, exc);
                LogItem(_returnException.Message, Priority.High, TraceEventType.Error, 2);
            }
        }
        #region Logger 

        private bool loggingEnabled
        {
            // Logging happens only when a logger is present and reports itself enabled.
            get { if (_logger == null) return false; else return _logger.LoggingEnabled(); }
        }

        private void LogItem(string message, Priority p = Priority.Low, TraceEventType e = TraceEventType.Information, int id = 1)
        {
            if (loggingEnabled)
            {
                _logger.Log(message, TransEdit.Models.LogNames.TransEdit, p, id, e);
            }
        }


        #endregion

        #region  ISeedDatabase 

        /// <summary>
        /// Setting any of these properties replaces the dependency that Seed uses on its next call.
        /// </summary>
        public Client.Infrastructure.Adapters.Logging.ILogger Logger
        {
            get
            {
                return _logger;
            }
            set
            {
                _logger = value;
            }

        }
        
        public Unity.IUnityContainer Container
        {
            get
            {
                return _Container;
            }
            set
            {
                _Container = value;
            }

        }
        
        public IEventAggregator EventAggregator
        {
            get
            {
                return _EventAggregator;
            }
            set
            {
                _EventAggregator = value;
            }

        }
 
        #endregion
    }
}
