using PriraVik.Client.Infrastructure.Locations;
using System;
using Microsoft.Practices.Prism.Events;
using PELVAVIO.Shipping.Database.GUI.Models;

namespace PELVAVIO.Shipping.Database.GUI.Events
{
    /// <summary>
    /// Event to notify the system that user wishes to purge database type
    /// </summary>
    public class PurgeDatabaseEvent : CompositePresentationEvent<PurgeDatabasePayload>
    {
    }

    /// <summary>
    /// Carries the database scope to purge.
    /// </summary>
    public class PurgeDatabasePayload
    {
        public string EventID { get; set; }

        public DatabaseType DeleteType { get; set; }

        public PurgeDatabasePayload()
        {
            DeleteType = new DatabaseType();
            // Each payload gets a fresh id.
            EventID = Guid.NewGuid().ToString();
        }
    }
}
