/*
 * Declares a Prism event and its IntegrationDisplayPayload. The payload holds a grouping id, a job
 * GUID string and an untyped settings object, and either constructor leaves the two strings
 * non-null. The string constructor only sets the grouping id; JobGUID and AdditionalSettings still
 * take their defaults.
 */
using System;
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Client.Infrastructure.Events
{
    public class DisplayIntegrationSetupEvent : CompositePresentationEvent<IntegrationDisplayPayload>
    {
        #region Constructors
        public DisplayIntegrationSetupEvent() { }
        #endregion
    }

    public class IntegrationDisplayPayload
    {
        #region Properties
        public String IntegrationGroupingId { get; set; }
        public String JobGUID { get; set; }
        public Object AdditionalSettings { get; set; }
        #endregion
        #region Constructors

        /// <summary>
        /// Default constructor for IntegrationDisplayPayload.
        /// </summary>
        public IntegrationDisplayPayload()
        {
            // Strings start empty rather than null, so subscribers can compare or trim them
            // without a null check; AdditionalSettings stays null.
            IntegrationGroupingId = "";
            JobGUID = "";
            AdditionalSettings = null;
        }

        public IntegrationDisplayPayload(string s) 
        {
            // Stores the argument as given, so passing null here leaves IntegrationGroupingId null
            // despite the other defaults.
            IntegrationGroupingId = s;
            JobGUID = "";
            AdditionalSettings = null;
        }

        #endregion

        #region Methods

        #endregion
    }
}
