/*
 * Declares a Prism event that hands a DataSet and a title to a subscriber for display.
 */
using Microsoft.Practices.Prism.Events;
using System.Data;

namespace PriraVik.Client.Infrastructure.Events
{
    public class DisplayDataSetEvent : CompositePresentationEvent<DisplayDataSetPayload>
    {
    }

    public class DisplayDataSetPayload
    {
        public string Title { get; set; }
        public DataSet Table { get; set; }

        /// <summary>
        /// Title defaults to "View Data" and Table to an empty DataSet, so neither starts null.
        /// </summary>
        public DisplayDataSetPayload()
        {
            Title = "View Data";
            Table = new DataSet();
        }
    }
}
