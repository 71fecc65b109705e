/*
 * Wraps an ExportDatabaseSetting as a selectable list entry. Selected raises change notifications
 * through BaseModel, and Name shows a placeholder text while no setting is attached.
 */
using PriraVik.Client.Infrastructure.Services;

namespace PriraVik.Desktop.File.Translator.Models
{
    public class ImportItem : BaseModel
    {

        private bool _Selected;

        public ExportDatabaseSetting Import { get; set; }

        public bool Selected
        {
            get
            {
                return _Selected;
            }
            set
            {
                _Selected = value;
                // Raised on every set, even when the new value equals the old one.
                OnPropertyChanged("Selected");
            }
        }

        public string Name
        {
            get
            {
                return (Import != null) ? Import.Name : "Not Populated.";
            }
        }

        public ImportItem()
        {
            Import = null;
            Selected = false;
        }

    }
}
