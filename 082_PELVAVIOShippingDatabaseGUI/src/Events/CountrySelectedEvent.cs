using System;
using Microsoft.Practices.Prism.Events;
using PELVAVIO.Shipping.Database.GUI.Models;
using PriraVik.BusinessObjects;

namespace PELVAVIO.Shipping.Database.GUI.Events
{
    /// <summary>
    /// Event notifying the system that country has been selected by the user.
    /// </summary>
    public class CountrySelectedEvent : CompositePresentationEvent<CountrySelectedPayload>
    {
    }

    /// <summary>
    /// Carries the chosen country with an id.
    /// </summary>
    public class CountrySelectedPayload
    {
        public String ID { get; set; }

        public Country Country { get; set; }

        public CountrySelectedPayload()
        {
            // Empty defaults keep subscribers from meeting null values.
            ID = "";
            Country = new Country();
        }

    }
}
