/*
 * Wraps the integration chosen by the user and routes object lookups and saves to it. Every action
 * needs IsWizard to be true; otherwise the methods do nothing or return null or an empty list.
 * Saves and multi-object lookups go through the wizard engine resolved from Container, so
 * Container must be set first. A single lookup is built directly from the integration when it is
 * an IntegrationTemplate.
 */
using PriraVik.DataHelper.ImportTemplate;
using Unity;
using System;
using System.Collections.Generic;

namespace PriraVik.Client.Infrastructure.Integration
{
    public class SelectedIntegration : ISelectedIntegration
    {
        public string Name { get; set; }
        public string GUID { get; set; }
        public object Integration { get; set; }
        public Boolean IsWizard { get; set; }
        public IUnityContainer Container { get; set; }
        public IIntegrationEvent[] Events { get; set; }

        /// <summary>
        /// Treats any non-null Integration as enabled, whatever its type.
        /// </summary>
        public bool IsIntegrationEnabled
        {
            get
            {
                if (this.Integration == null) return false;
                return true;
            }
        }

        public SelectedIntegration()
        {
            Name = "";
            GUID = "";
            this.Integration = null;
            this.IsWizard = false;
        }

        /// <summary>
        /// A null object is ignored, and nothing is saved outside wizard mode.
        /// </summary>
        public void SaveObject(object toSave, string IntegrationTypeID)
        {
            if (toSave == null) return;

            if (IsWizard)
            {
                IIntegrationWizardEngine Wizard = Container.Resolve<IIntegrationWizardEngine>();
                if (Wizard != null)
                {
                    Wizard.SaveObject(IntegrationTypeID, toSave);
                }
            }
        }

        /// <summary>
        /// Null or whitespace IDs return null before any source is read; IntegrationTypeID plays no
        /// part here.
        /// </summary>
        public object GetObject(string ID, string IntegrationTypeID)
        {
            if (ID == null) return null;
            if (ID.Trim() == "") return null;

            if (IsWizard)
            {
                if (Integration is IntegrationTemplate)
                {
                    IntegrationTemplate Item = (IntegrationTemplate)Integration;
                    IntegrationFromTemplate part = new IntegrationFromTemplate();
                    part.Template = Item;
                    part.Container = Container;
                    // A new IntegrationFromTemplate is made per call, so each lookup rereads the
                    // file or database.
                    return part.GetObject(ID);
                }
            }

            return null;
        }

        /// <summary>
        /// Returns null for a blank ID but an empty list when not in wizard mode or no engine
        /// resolves, so callers must handle both.
        /// </summary>
        public List<object> GetObjects(string ID, string IntegrationTypeID)
        {
            if (ID == null) return null;
            if (ID.Trim() == "") return null;

            if (IsWizard)
            {
                IIntegrationWizardEngine Wizard = Container.Resolve<IIntegrationWizardEngine>();
                if (Wizard != null)
                {
                
                    IntegrationWizardImport Import = new IntegrationWizardImport();
                    // An ID search with the integration type as the wizard GUID and the ID as the
                    // value to look up.
                    Import.SearchType = IntegrationWizardImport.LookupType.ID;
                    Import.IntegrationWizardGUID = IntegrationTypeID;
                    Import.LookupValue = ID;

                    return Wizard.GetObjects(Import);
                }
            }


            return new List<object>();
        }
    }
}
