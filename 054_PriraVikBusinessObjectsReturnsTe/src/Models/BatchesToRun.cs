/*
 * Wraps one batch item as a selectable row for binding. Selected and DefaultFileName raise change
 * notifications when set, while DatabaseID and BatchName read straight through to the wrapped
 * item.
 */
using System;

namespace PriraVik.BusinessObjects.ReturnsTechnology.Models
{
    public class BatchesToRun : BaseModel
    {
        private bool _Selected;
        private string _DefaultFileName;

        public BatchItem Item { get; private set; }
        public string UniqueID { get; private set; }
        public bool Selected
        {
            get { return _Selected; }
            set
            {
                _Selected = value;
                OnPropertyChanged("Selected");
            }
        }
        public int DatabaseID
        {
            // Reads through Item, so a row built with a null item throws here.
            get { return Item.DatabaseID; }
        }
        public string BatchName
        {
            get { return Item.Description; }
        }
        public string DefaultFileName
        {
            get { return _DefaultFileName; }
            set
            {
                _DefaultFileName = value;
                OnPropertyChanged("DefaultFileName");
            }
        }
        public BatchesToRun(BatchItem it, bool select = false)
        {
            Selected = select;
            Item = it;
            DefaultFileName = "";
            // A fresh GUID on each construction, so two rows over the same item still get distinct
            // ids.
            UniqueID = Guid.NewGuid().ToString();
        }
    }
}
