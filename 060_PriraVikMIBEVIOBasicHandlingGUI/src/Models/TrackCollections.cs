/*
 * Builds fixed option lists for tracking once, in the constructor: Yes/No strings, every
 * ReferenceTrackingType, six chosen TrackingTypes values and fifteen day-range labels. Each list
 * is an ObservableCollection exposed through a property whose setter calls OnPropertyChanged.
 * Replacing a whole list is announced that way, while single adds are reported by the collection
 * itself.
 */
using System.Collections.ObjectModel;
using PriraVik.MIBEVIO.BasicHandling.GUI.Enums;

namespace PriraVik.MIBEVIO.BasicHandling.GUI.Models
{
    public class TrackCollections : BaseModel
    {
        #region Private Vars

        private ObservableCollection<string> _BooleanTypes;
        private ObservableCollection<ReferenceTrackingType> _ReferenceTypes;
        private ObservableCollection<object> _SearchTypes;
        private ObservableCollection<string> _SearchDays;

        #endregion

        #region Constructors

        public TrackCollections()
        {
            // The collections must exist before LoadCollections runs, because it only adds to
            // them; each one is filled once per instance.
            BooleanTypes = new ObservableCollection<string>();
            ReferenceTypes = new ObservableCollection<ReferenceTrackingType>();
            SearchTypes = new ObservableCollection<object>();
            SearchDays = new ObservableCollection<string>();
            LoadCollections();
        }

        #endregion

        #region Public Props

        public ObservableCollection<string> BooleanTypes
        {
            get { return _BooleanTypes; }
            set { _BooleanTypes = value; OnPropertyChanged("BooleanTypes"); }
        }

        public ObservableCollection<ReferenceTrackingType> ReferenceTypes
        {
            get { return _ReferenceTypes; }
            set { _ReferenceTypes = value; OnPropertyChanged("ReferenceTypes"); }
        }

        /// <summary>
        /// Typed as object because it holds boxed TrackingTypes values.
        /// </summary>
        public ObservableCollection<object> SearchTypes
        {
            get { return _SearchTypes; }
            set { _SearchTypes = value; OnPropertyChanged("SearchTypes"); }
        }

        public ObservableCollection<string> SearchDays
        {
            get { return _SearchDays; }
            set { _SearchDays = value; OnPropertyChanged("SearchDays"); }
        }

        #endregion

        #region Private Methods

        private void LoadCollections()
        {
            // Only YesValue and NoValue become entries, as "Yes" and "No" in enum value order; any
            // other BooleanType member is skipped.
            foreach (BooleanType item in System.Enum.GetValues(typeof(BooleanType)))
            {
                if (item == BooleanType.YesValue) BooleanTypes.Add("Yes");
                else if (item == BooleanType.NoValue) BooleanTypes.Add("No");
            }

            foreach (ReferenceTrackingType item1 in System.Enum.GetValues(typeof(ReferenceTrackingType)))
            {
                ReferenceTypes.Add(item1);
            }

            // Only the six cases below are kept; every other TrackingTypes member falls out of the
            // switch without being added.
            foreach (TrackingTypes item2 in System.Enum.GetValues(typeof(TrackingTypes)))
            {
                switch (item2)
                {
                    case TrackingTypes.BILL_OF_LADING:
                    case TrackingTypes.RETURN_MATERIALS_AUTHORIZATION:
                    case TrackingTypes.FREE_FORM_REFERENCE:
                    case TrackingTypes.TRACKING_CONTROL_NUMBER:
                    case TrackingTypes.TRACKING_NUMBER_OR_DOORTAG:
                    case TrackingTypes.STANDARD_LANNEVEL:
                        SearchTypes.Add(item2);
                        break;
                }
            }
            // Counts down, so the list runs from "+-15 Days" to "+-1 Days", with 15 entries and no
            // zero-day option.
            for (int i = 15; i > 0; i--)
            {
                SearchDays.Add("+-" + i.ToString() + " Days");
            }
        }

        #endregion
    }
}
