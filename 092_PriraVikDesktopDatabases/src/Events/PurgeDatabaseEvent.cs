/*
 * Declares a Prism aggregator event for purge requests, carrying the database type to delete and a
 * per-request identifier.
 */
using PriraVik.Desktop.Databases.Models;
using Microsoft.Practices.Prism.Events; 
using System;

namespace PriraVik.Desktop.Databases.Events
{
    /// <summary>
    /// Occurs when a purge is requested by the user.
    /// </summary>
    public class PurgeDatabaseEvent : CompositePresentationEvent<PurgeDatabasePayload>
    {
    }

    public class PurgeDatabasePayload
    {
        public string EventID { get; set; }

        public DatabaseType DeleteType { get; set; }

        public PurgeDatabasePayload()
        {
            DeleteType = new DatabaseType();

            // A new GUID string per payload lets subscribers tell separate purge requests apart.
            EventID = Guid.NewGuid().ToString();
        }
    }
}
