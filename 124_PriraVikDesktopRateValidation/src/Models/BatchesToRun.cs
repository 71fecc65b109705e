/*
 * Wraps a BatchItem as a selectable row. The Selected flag and default file name raise change
 * notifications through BaseModel, while the ID and name are read straight from the wrapped item.
 */
using System.ComponentModel;
using PriraVik.Client.Infrastructure.Events;
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.RateValidation.Models
{
    public class BatchesToRun : BaseModel
    {
        private bool _Selected;
        private string _DefaultFileName;

        public BatchItem Item { get; private set; }

        public bool Selected
        {
            get { return _Selected; }
            set
            {
                _Selected = value;
                OnPropertyChanged(nameof(Selected));
            }
        }

        /// <summary>
        /// DefaultFileName is left null here, while the other constructors set it to empty.
        /// </summary>
        public BatchesToRun()
        {
            Item = new BatchItem();
            Selected = false;
        }

        public int DatabaseID { get { return Item.DatabaseID; } }

        public string BatchName { get { return Item.Description; } }

        public string DefaultFileName
        {
            get { return _DefaultFileName; }
            set
            {
                _DefaultFileName = value;
                OnPropertyChanged(nameof(DefaultFileName));
            }
        }

        public BatchesToRun(BatchItem it)
        {
            Selected = false;
            Item = it;
            DefaultFileName = "";
        }

        /// <summary>
        /// A call with one argument binds to the overload above, so this one runs only when select
        /// is passed.
        /// </summary>
        public BatchesToRun(BatchItem it, bool select = false)
        {
            Selected = select;
            Item = it;
            DefaultFileName = "";
        }
    }
}
