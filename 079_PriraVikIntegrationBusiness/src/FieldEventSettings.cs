/*
 * Groups, for one wizard field, an event item with a list of logic items and a list of action
 * settings. The constructor fills every member with a new empty object or list, so none starts
 * null.
 */
using System;
using System.Collections.Generic;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.DataHelper.Translation;
using PriraVik.Integration.Business.Models;


namespace PriraVik.Integration.Business
{
    [Serializable]
    public class FieldEventSettings
    {
        public IntegrationWizardField Field { get; set; }
        public PriraVik.Client.Infrastructure.IntegrationWizard.EventItem Event { get; set; }
        public List<LogicItem> LogicItems { get; set; }
        public List<FieldActionSetting> Actions { get; set; }


        public FieldEventSettings()
        {
            Field = new IntegrationWizardField();
            Event = new PriraVik.Client.Infrastructure.IntegrationWizard.EventItem();
            LogicItems = new List<LogicItem>();
            Actions = new List<FieldActionSetting>();
        }
    }

}
