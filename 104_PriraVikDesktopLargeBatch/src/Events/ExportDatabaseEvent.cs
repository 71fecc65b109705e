/*
 * Declares the Prism event that asks for a database export, with a payload naming the export type,
 * target path and unique ID.
 */
using PriraVik.Desktop.LargeBatch.Models;
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.LargeBatch.Events
{
    public class ExportDatabaseEvent : CompositePresentationEvent<ExportDatabasePayload>
    {
      
    }

    public class ExportDatabasePayload
    {
        public ExportType fileType { get; set; }
        public string Path { get; set; }
        public string UniqueID { get; set; }

        public ExportDatabasePayload()
        {
            // Excel is the export type used whenever the publisher does not set fileType.
            this.fileType = ExportType.Excel;
            this.Path = "";
            this.UniqueID = "";
        }
    }
}
