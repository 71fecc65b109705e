using System;
using System.Collections.ObjectModel;
using PriraVik.Desktop.Rating.Enums;

namespace PriraVik.Desktop.Rating.Models
{
    /// <summary>
    /// A special service offered on the rates screen: a check box, a combo box of options, a text
    /// box or a link that opens its popup. The screen lists them sorted by name.
    /// </summary>
    public class RatingSpecialService : BaseModel, IComparable
    {
        private bool _IsEnabled;
        private object _SelectedComboBoxValue;
        private string _SelectedValue;

        public RatingSpecialService()
        {
            SpecialServiceName = "";
            SelectedValue = string.Empty;
            ComboBoxItemsDisplay = new ObservableCollection<object>();
            SpecialServiceLevel = SpecialServiceLevelType.Shipment;
        }

        public SpecialServiceTypes SpecialServiceType { get; set; }

        public string SpecialServiceName { get; set; }

        public SpecialServiceLevelType SpecialServiceLevel { get; set; }

        public bool IsComboBox { get; set; }

        public bool IsTextBox { get; set; }

        public bool IsHyperLink { get; set; }

        public bool IsToolTipVisible { get; set; }

        public ObservableCollection<object> ComboBoxItemsDisplay { get; set; }

        /// <summary>Whether the user turned the service on.</summary>
        public bool IsEnabled
        {
            get { return _IsEnabled; }
            set { _IsEnabled = value; OnPropertyChanged("IsEnabled"); }
        }

        /// <summary>The option picked in the combo box (a value of the service's enum).</summary>
        public object SelectedComboBoxValue
        {
            get { return _SelectedComboBoxValue; }
            set { _SelectedComboBoxValue = value; OnPropertyChanged("SelectedComboBoxValue"); }
        }

        /// <summary>The text typed in the service's text box, such as the COD amount.</summary>
        public string SelectedValue
        {
            get { return _SelectedValue; }
            set { _SelectedValue = value; OnPropertyChanged("SelectedValue"); }
        }

        public int CompareTo(object obj)
        {
            return string.Compare(ToString(), obj?.ToString(), StringComparison.OrdinalIgnoreCase);
        }

        public override string ToString()
        {
            return SpecialServiceName;
        }
    }
}
