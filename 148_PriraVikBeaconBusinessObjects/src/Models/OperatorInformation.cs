/*
 * Holds the operator's employee, location and client identifiers as a bindable model. Each setter
 * stores the value and then raises PropertyChanged through BaseModel with the property's name.
 */
using System;

namespace PriraVik.Beacon.BusinessObjects.Models
{
    [Serializable]
    public class OperatorInformation : BaseModel
    {
        private string _LocationID;
        private string _ClientID;
        private string _EmployeeID;

        public string EmployeeID
        {
            get { return _EmployeeID; }
            set
            {
                _EmployeeID = value;
                OnPropertyChanged("EmployeeID");
            }
        }

        public string LocationID
        {
            get { return _LocationID; }
            set
            {
                _LocationID = value;
                OnPropertyChanged("LocationID");
            }
        }

        public string ClientID
        {
            get { return _ClientID; }
            set
            {
                _ClientID = value;
                OnPropertyChanged("ClientID");
            }
        }

        /// <summary>
        /// Starts each identifier as an empty string rather than null. The setters raise events
        /// here, but no handler can be attached yet.
        /// </summary>
        public OperatorInformation()
        {
            LocationID = "";
            ClientID = "";
            EmployeeID = "";
        }
    }
}
