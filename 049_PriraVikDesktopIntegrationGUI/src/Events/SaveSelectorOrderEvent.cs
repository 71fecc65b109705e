/*
 * Declares a Prism aggregator event whose payload carries a list of DisplayedColumns.
 */
using PriraVik.DataHelper.ImportTemplate;
using Microsoft.Practices.Prism.Events;
using Unity;
using System.Collections.Generic;
using System.Windows;
using PriraVik.Desktop.Integration.GUI.Models;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Integration.Business.Models;

namespace PriraVik.Desktop.Integration.GUI.Events
{
    public class SaveSelectorOrder : CompositePresentationEvent<SaveSelectorOrderPayload>
    {
        public SaveSelectorOrder() : base() { }
    }

    public class SaveSelectorOrderPayload
    {
        public List<DisplayedColumns> Columns { get; set; }
        /// <summary>
        /// Columns starts as an empty list rather than null. Subscribers receive the columns in the
        /// order the publisher added them.
        /// </summary>
        public SaveSelectorOrderPayload()
        {
            Columns = new System.Collections.Generic.List<DisplayedColumns>();
        }
    }
}
