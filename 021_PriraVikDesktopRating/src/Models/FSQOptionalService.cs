/*
 * Represents one optional service row as a bindable object: its type, a display name, an enabled
 * flag, a hyperlink flag with its width, and a selected value, each raising a change notice when
 * set. The name is never taken from the caller. It is always read from the current service type
 * through GetEnumDescription.EnumValue, so the type has to be set before the name. The
 * DebuggerStepThrough attributes make the debugger step over the getters.
 */
using PriraVik.Desktop.Rating.Utilities;
using PriraVik.Rating.BusinessObjects.Enums;
using System.Diagnostics;

namespace PriraVik.Desktop.Rating.Models
{
    public class FSQOptionalService : BaseModel
    {
        private string _SpecialServiceName = null;
        private LORLEBEXOptionalServiceTypes _SpecialServiceType = 0;
        private bool _IsHyperLink = false;
        private int _HyperLinkWidth = 0;
        private bool _IsEnabled = false;
        private string _SelectedValue = null;

        /// <summary>
        /// SpecialServiceName is assigned before SpecialServiceType, so the name comes from the
        /// field's initial zero type. Setting the type to 0 afterwards does not refresh the name.
        /// </summary>
        public FSQOptionalService()
        {
            SpecialServiceName = string.Empty;
            SpecialServiceType = 0;
            IsEnabled = false;
            IsHyperLink = false;
            SelectedValue = string.Empty;
        }

        public string SpecialServiceName
        {
            set
            {
                // The incoming value is not stored. After SpecialServiceType changes, assigning
                // any value here refreshes the name to match the new type.
                this._SpecialServiceName = PriraVik.Desktop.Rating.Utilities.GetEnumDescription.EnumValue(this._SpecialServiceType);
                OnPropertyChanged("SpecialServiceName");
            }
            [DebuggerStepThrough]
            get { return _SpecialServiceName; }
        }

        public LORLEBEXOptionalServiceTypes SpecialServiceType
        {
            set
            {
                _SpecialServiceType = value;
                OnPropertyChanged("SpecialServiceType");
            }
            [DebuggerStepThrough]
            get { return _SpecialServiceType; }
        }

        public bool IsHyperLink
        {
            set
            {
                _IsHyperLink = value;
                OnPropertyChanged("IsHyperLink");
                // Ties the width to the flag: 100 when the row shows a link and 0 otherwise, so
                // the two never disagree after a set.
                if (this.IsHyperLink == true)
                    this.HyperLinkWidth = 100;
                else
                    this.HyperLinkWidth = 0;
            }
            [DebuggerStepThrough]
            get { return _IsHyperLink; }
        }

        public int HyperLinkWidth
        {
            set
            {
                _HyperLinkWidth = value;
                OnPropertyChanged("HyperLinkWidth");
            }
            [DebuggerStepThrough]
            get { return _HyperLinkWidth; }
        }

        public bool IsEnabled
        {
            set
            {
                _IsEnabled = value;
                OnPropertyChanged("IsEnabled");
            }
            [DebuggerStepThrough]
            get { return _IsEnabled; }
        }

        public string SelectedValue
        {
            set
            {
                _SelectedValue = value;
                OnPropertyChanged("SelectedValue");
            }
            [DebuggerStepThrough]
            get { return _SelectedValue; }
        }
    }
}
