/*
 * Serializable settings for batch automatic processing: the batch and parent IDs, a default file
 * name, watch and output folders, a file-based flag and a list of key/value parameters. SingleFile
 * and Folder are worked out on every read from DefaultFileName and WatchFolder, so they always
 * follow those properties and are never stored on their own.
 */
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Models;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.ViewModels;
using System;
using System.Collections.Generic;
using System.Windows;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure;
using PriraVik.Shipping.Integration;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Providers;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.BusinessObjects.Administration;
using PriraVik.BusinessObjects.Automation;
using PriraVik.Client.Infrastructure.Controls.FolderBrowser;
using PriraVik.Client.Infrastructure.IntegrationWizard.Providers;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.DataHelper.TSSData;
using PriraVik.DataHelper.TSSData.Package;
using PriraVik.DataHelper.TSSData.Service;
using System.Printing;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Actions
{
    [Serializable]
    public class BatchAutoProcessSettings
    {
        public Int32 BatchID { get; set; }

        public Int32 ParentID { get; set; }

        public string DefaultFileName { get; set; }

        public string WatchFolder { get; set; }

        public string OutputFolder { get; set; }

        public Boolean FileBasedBatch { get; set; }

        public List<KeyValue> Parameters { get; set; }

        /// <summary>
        /// True only when DefaultFileName has non-whitespace text. Null, "" and "   " (which trims
        /// to "") all give false, while "in.csv" gives true.
        /// </summary>
        public Boolean SingleFile
        {
            get
            {
                if (DefaultFileName == null || DefaultFileName.Trim() == "")
                    return false;
                else
                    return true;
            }
        }

        /// <summary>
        /// Applies the same test to WatchFolder, so a path made only of spaces counts as no folder.
        /// </summary>
        public Boolean Folder
        {
            get
            {
                if (WatchFolder == null || WatchFolder.Trim() == "")
                    return false;
                else
                    return true;
            }
        }

        public string UniqueID { get; set; }


        /// <summary>
        /// IDs start at -1 and strings at "" rather than null, so a new instance reports SingleFile
        /// and Folder as false and starts with an empty Parameters list ready for use.
        /// </summary>
        public BatchAutoProcessSettings()
        {
            ParentID = -1;
            BatchID = -1;
            DefaultFileName = "";
            WatchFolder = "";
            OutputFolder = "";
            FileBasedBatch = false;
            UniqueID = "";
            Parameters = new List<KeyValue>();
        }

    }
}
