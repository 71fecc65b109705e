using PriraVik.MIBEVIO.BasicHandling.GUI.Enums;
namespace PriraVik.MIBEVIO.BasicHandling.GUI.Models
{
    /// <summary>
    /// This class in defined to hold the user settings for some configurable parameters of Track application.
    /// </summary>
    public class TrackSettings : BaseModel
    {
        #region Private Backing fields
        private string _SelectedDownloadAllScansType;
        private bool _IsDownloadAllScansEnabled;
        private ReferenceTrackingType _SelectedReferenceType;
        private TrackingTypes _SelectedSearchType;
        private string _SelectedSearchDays;
        #endregion
        /// <summary>
        /// Constructor with Default values.
        /// </summary>
        public TrackSettings()
        {
            IsDownloadAllScansEnabled = false;
            // The string setter below also sets IsDownloadAllScansEnabled, so this default and the
            // one above must agree ("No" goes with false).
            SelectedDownloadAllScansType = "No";
            SelectedReferenceType = ReferenceTrackingType.SENDER_ACOUNT_NUMBER;
            SelectedSearchType = TrackingTypes.TRACKING_NUMBER_OR_DOORTAG;
            // Kept as display text; nothing in this class parses the number of days.
            SelectedSearchDays = "+-15 Days";
        }
        /// <summary>
        /// Gets or sets the selected download all scans type.
        /// </summary>
        /// <value>
        /// The type of the selected download all scans.
        /// </value>
        public string SelectedDownloadAllScansType
        {
            get
            {
                return _SelectedDownloadAllScansType;
            }
            set
            {
                _SelectedDownloadAllScansType = value;
                OnPropertyChanged("SelectedDownloadAllScansType");
                // Matching ignores case. Only "Yes" or "No" changes the flag; any other text
                // leaves it as it was. The value must not be null, because ToUpper runs after the
                // field is already stored and the change is raised.
                if (value.ToUpper() == "YES")
                    IsDownloadAllScansEnabled = true;
                else if (value.ToUpper() == "NO")
                    IsDownloadAllScansEnabled = false;                
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether [download all scans enabled].
        /// </summary>
        /// <value>
        /// <c>true</c> if [download all scans enabled]; otherwise, <c>false</c>.
        /// </value>
        public bool IsDownloadAllScansEnabled
        {
            get { return _IsDownloadAllScansEnabled; }
            set 
            {
                // The sync runs one way only: setting this flag directly leaves
                // SelectedDownloadAllScansType unchanged.
                _IsDownloadAllScansEnabled = value;
                OnPropertyChanged("IsDownloadAllScansEnabled");
            }
        }
        /// <summary>
        /// Gets or sets the type of the selected reference.
        /// </summary>
        /// <value>
        /// The type of the selected reference.
        /// </value>
        public ReferenceTrackingType SelectedReferenceType
        {
            get { return _SelectedReferenceType; }
            set
            {
                _SelectedReferenceType = value;
                OnPropertyChanged("SelectedReferenceType");
            }
        }
        /// <summary>
        /// Gets or sets the type of the selected search.
        /// </summary>
        /// <value>
        /// The type of the selected search.
        /// </value>
        public TrackingTypes SelectedSearchType
        {
            get { return _SelectedSearchType; }
            set
            {
                _SelectedSearchType = value;
                OnPropertyChanged("SelectedSearchType");
            }
        }
        /// <summary>
        /// Gets or sets the selected search days.
        /// </summary>
        /// <value>
        /// The selected search days.
        /// </value>
        public string SelectedSearchDays
        {
            get { return _SelectedSearchDays; }
            set
            {
                _SelectedSearchDays = value;
                OnPropertyChanged("SelectedSearchDays");
            }
        }               
       
    }
}
