/*
 * Stores the batch file name in a backing field and the default name in an auto-property, with no
 * checks or change notification.
 */
using System;

namespace PriraVik.Desktop.ImportExport.XMLFile.Containers
{
    public class SubBatchContainer : ISubBatchContainer
    {
        private String batchFileName;
        public string DefaultFileName { get; set; }
        public string BatchFileName
        {
            get
            {
                return batchFileName;
            }
            set
            {
                batchFileName = value;
            }
        }
    }
}
