/*
 * Declares a Prism event that passes a named DataTable for display. The constructor sets an empty
 * name and a new empty table, so neither starts null.
 */
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;
using System.Data;

namespace PriraVik.Client.Infrastructure.Events
{
    public class DisplayDataTableEvent : CompositePresentationEvent<DisplayDataTablePayload>
    {
    }

    public class DisplayDataTablePayload
    {
        public string TableName { get; set; }
        public DataTable Table { get; set; }
        public DisplayDataTablePayload()
        {
            TableName = "";
            Table = new DataTable();
        }
    }
}
