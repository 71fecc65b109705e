/*
 * Bindable record for a top-level module: its name, description, GUID, image, product-code
 * settings and a set of boolean flags. Each setter stores its value and then raises a change
 * notification through BaseModel's OnPropertyChanged using the property's name, so bound editors
 * stay in step. Image holds an OnlineImageItem from the client repository library.
 */
using PriraVik.Client.Infrastructure.ModuleRepository;

namespace PriraVik.Desktop.RepositoryBuilder.Models
{
    public class ParentModule : BaseModel
    {
        private bool _CoreModule;
        private bool _PriraVikRestricted;
        private bool _DevRestricted;
        private bool _InstallWizard;
        private bool _HiddenPackage;
        private string _ProductCodeCheckDigit;
        private bool _ThreeDigitProductCode;
        /// <summary>
        /// Backing field for ProductSolutionGUID. The constructor writes this field directly rather
        /// than going through the property.
        /// </summary>
        private string productSolutionGUID;
        private string _Name;
        private string _GUID;
        private string _Description;
        private OnlineImageItem _Image;

        /// <summary>
        /// Stored as plain text with no format check, so any string, including an empty one, is
        /// accepted.
        /// </summary>
        public string ProductSolutionGUID
        {
            get
            {
                return this.productSolutionGUID;
            }
            set
            {
                this.productSolutionGUID = value;
                this.OnPropertyChanged("ProductSolutionGUID");
            }
        }

        public bool ThreeDigitProductCode
        {
            get
            {
                return this._ThreeDigitProductCode;
            }
            set
            {
                this._ThreeDigitProductCode = value;
                this.OnPropertyChanged("ThreeDigitProductCode");
            }
        }

        /// <summary>
        /// Held as a string rather than a single digit, so this class places no limit on its
        /// length; the constructor sets it to "".
        /// </summary>
        public string ProductCodeCheckDigit
        {
            get
            {
                return this._ProductCodeCheckDigit;
            }
            set
            {
                this._ProductCodeCheckDigit = value;
                this.OnPropertyChanged("ProductCodeCheckDigit");
            }
        }

        public bool HiddenPackage
        {
            get
            {
                return this._HiddenPackage;
            }
            set
            {
                this._HiddenPackage = value;
                this.OnPropertyChanged("HiddenPackage");
            }
        }

        public bool InstallWizard
        {
            get
            {
                return this._InstallWizard;
            }
            set
            {
                this._InstallWizard = value;
                this.OnPropertyChanged("InstallWizard");
            }
        }

        public bool PriraVikRestricted
        {
            get
            {
                return this._PriraVikRestricted;
            }
            set
            {
                this._PriraVikRestricted = value;
                this.OnPropertyChanged("PriraVikRestricted");
            }
        }

        public bool DevRestricted
        {
            get
            {
                return this._DevRestricted;
            }
            set
            {
                this._DevRestricted = value;
                this.OnPropertyChanged("DevRestricted");
            }
        }

        public bool CoreModule
        {
            get
            {
                return this._CoreModule;
            }
            set
            {
                this._CoreModule = value;
                this.OnPropertyChanged("CoreModule");
            }
        }

        public string Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                this._Name = value;
                this.OnPropertyChanged("Name");
            }
        }

        /// <summary>
        /// Receives a new GUID string in the constructor. The setter accepts any replacement value
        /// without validation.
        /// </summary>
        public string GUID
        {
            get
            {
                return this._GUID;
            }
            set
            {
                this._GUID = value;
                this.OnPropertyChanged("GUID");
            }
        }

        public string Description
        {
            get
            {
                return this._Description;
            }
            set
            {
                this._Description = value;
                this.OnPropertyChanged("Description");
            }
        }

        /// <summary>
        /// Only the reference is stored. Changes made inside the OnlineImageItem raise no
        /// notification from this class, and the constructor leaves Image null.
        /// </summary>
        public OnlineImageItem Image
        {
            get
            {
                return this._Image;
            }
            set
            {
                this._Image = value;
                this.OnPropertyChanged("Image");
            }
        }

        /// <summary>
        /// GUID is new for each instance. ThreeDigitProductCode defaults to true, and every other
        /// flag ends up false. PriraVikRestricted and DevRestricted are not set here and keep the
        /// bool default.
        /// </summary>
        public ParentModule()
        {
            // Each assignment below goes through a setter and raises a notification while the
            // object is built.
            this.Name = "";
            this.Description = "";
            this.GUID = System.Guid.NewGuid().ToString();
            this.CoreModule = false;
            this.HiddenPackage = false;
            this.InstallWizard = false;
            this.ProductCodeCheckDigit = "";
            this.ThreeDigitProductCode = true;
            // This line writes the backing field instead of the ProductSolutionGUID property, so
            // unlike the lines above it raises no notification.
            this.productSolutionGUID = "";
        }
    }
}
