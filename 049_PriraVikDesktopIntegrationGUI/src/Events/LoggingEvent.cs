/*
 * Declares four Prism aggregator events and the two payload classes defined here.
 * PublishObjectLogging carries a LoggingDataSet, LogAction an ActionLogPayload, LogField a string,
 * and SaveValueLogging an ExportObject.
 */
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.DataHelper.ImportTemplate;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Data;
using PriraVik.Desktop.Integration.GUI.Models;
using PriraVik.Client.Infrastructure.Adapters.Logging;


namespace PriraVik.Desktop.Integration.GUI.Events
{
    public class PublishObjectLogging : CompositePresentationEvent<LoggingDataSet>
    {
        public PublishObjectLogging() : base() { }
    }

    public class LogAction : CompositePresentationEvent<ActionLogPayload>
    {
        public LogAction() : base() { }
    }

    public class LogField : CompositePresentationEvent<string>
    {
        public LogField() : base() { }

    }

    public class SaveValueLogging : CompositePresentationEvent<ExportObject>
    {
        public SaveValueLogging() : base() { }
    }

    public class ActionLogPayload
    {
        public string Name { get; set; }
        public System.Collections.Generic.Dictionary<string, object> Values { get; set; }

        /// <summary>
        /// Name starts empty and Values starts as an empty dictionary, so neither is null after
        /// construction.
        /// </summary>
        public ActionLogPayload()
        {
            Name = "";
            Values = new System.Collections.Generic.Dictionary<string, object>();
        }
    }

    /// <summary>
    /// Pairs a DataTable of values with an arbitrary object, a name, a provider string and a
    /// write-back flag.
    /// </summary>
    public class ExportObject
    {
        public DataTable Values { get; set; }
        public Object Object { get; set; }
        public string Name { get; set; }
        public bool WaitForWriteback { get; set; }

        public string Provider { get; set; }

        public ExportObject()
        {
            // Values starts as an empty table and Name as an empty string. Object is null and
            // Provider is never assigned, so both stay null until a publisher sets them.
            Values = new System.Data.DataTable();
            Object = null;
            Name = "";
            // WaitForWriteback defaults to true, so a publisher must clear it explicitly.
            WaitForWriteback = true;
        }
    }
}
