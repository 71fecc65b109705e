using System;
using System.Collections.Generic;
using System.Linq;
using PriraVik.Client.Infrastructure.Events;

namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// An enhanced version of the print services print job, which includes the ability to currently print
    /// not requiring the connected .net assemblies keeping them from being serialized
    /// </summary>
    public class RunPrintJob : PrintData
    {
        public string PrinterName
        {
            get;
            set;
        }

        public Int32? DatabaseID
        {
            get;
            set;
        }

        /// <summary>
        /// Unlike the base class, a print job from this class blocks by default.
        /// </summary>
        public RunPrintJob()
        {
            PrinterName = "";
            BlockingRequest = true;
            // Null means no database has been chosen for the job.
            DatabaseID = null;
        }
    }

    /// <summary>
    /// Generic wrapper for data sent to the print service. Its defaults describe an empty DataTable
    /// print that does not block.
    /// </summary>
    public class PrintData
    {
        /// <summary>
        /// This is the main object that will be serialized in a print data request. 
        /// </summary>
        public Object ItemToPrint
        {
            get;
            set;
        }

        // Type of object being printed
        public Type ItemType
        {
            get;
            set;
        }

        public enum PrintTypes
        {
            Object,
            ObjectList,
            DataTable
        };

        // Type of Print Type
        public PrintTypes PrintObjectType
        {
            get;
            set;
        }
        // More info on the type of print to do. Used in Advanced mappings and in some forms of the base printing service
        // When the item types are limited and can be passed in as strings
        public String ItemSubType
        {
            get;
            set;
        }

        // Used to track the return data associated with a call
        public String JobID
        {
            get;
            set;
        }

        //If true the calling module will stop processing until the print has completed.
        public bool BlockingRequest
        {
            get;
            set;
        }

        // If true the printing modules will automatically generate columns based off of reflecting out
        // The type
        public bool GenerateColumns
        {
            get;
            set;
        }

        public List<AdditionalExportField> AdditionalFields
        {
            get;
            set;
        }


        /// <summary>
        /// PrintData constructor creates a wrapper that delivers data to the common generic print service.
        /// </summary>
        public PrintData()
        {
            // Overwritten three lines below; the effective default is DataTable, matching the
            // empty DataTable placed in ItemToPrint.
            PrintObjectType = PrintTypes.Object;
            // Starts as an empty table, so the printer always gets a non-null item even if the
            // caller sets nothing.
            ItemToPrint = new System.Data.DataTable();
            ItemType = typeof (System.Data.DataTable);
            PrintObjectType = PrintTypes.DataTable;
            ItemSubType = "";
            // Prefixed with Print_ and unique per job, so returned data can be matched to the
            // request.
            JobID = "Print_" + Guid.NewGuid().ToString();
            // Non-blocking by default; RunPrintJob changes this to blocking.
            BlockingRequest = false;
            GenerateColumns = true;
            AdditionalFields = new List<AdditionalExportField>();
        }
    }
}
