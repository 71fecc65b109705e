/*
 * Declares a Prism event that reports a database change, with a payload naming the database, the
 * item and the action.
 */
using PriraVik.Client.Infrastructure.DataProviders;
using Microsoft.Practices.Prism.Events;
using System;

namespace PriraVik.Client.Infrastructure.Events
{
    public class DatabaseUpdateEvent : CompositePresentationEvent<DatabaseUpdatePayload>
    {
    }

    public class DatabaseUpdatePayload
    {
        public string DatabaseName { get; set; }
        public object Item { get; set; }

        public DatabaseAction Action { get; set; }

        public int? DatabaseID { get; set; }
        /// <summary>
        /// Item starts as an empty string, not null; DatabaseID starts null and Action starts as
        /// NONE.
        /// </summary>
        public DatabaseUpdatePayload()
        {
            DatabaseName = "";
            Item = "";
            DatabaseID = null;
            Action = DatabaseAction.NONE;
        }

    }

    

}
