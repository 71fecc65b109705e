/*
 * Represents a saved integration record: name, owner, associated user and group, integration type,
 * visibility and database identity. Only IntegrationType, Visible and Owner raise PropertyChanged
 * for binding; the other properties are plain and raise nothing when set.
 */
using System;
using System.Xml.Serialization;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.DataSource;
using System.ComponentModel;

namespace PriraVik.Integration.Business
{
    [Serializable]
    public class Integration : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        private int? _DatabaseID;
        private DateTime? _ModifyDate;
        private string _Name;
        private int? _UserID;   //Associated user ID
        private int? _GroupID;  //Associated group ID
        private string _Owner;
        private IntegrationTypes _IntegrationType;
        private bool _Visible;

        public IntegrationTypes IntegrationType
        {
            get { return _IntegrationType; }
            set { _IntegrationType = value; OnPropertyChanged("IntegrationType"); }
        }

        public bool Visible
        {
            get { return _Visible; }
            set { _Visible = value; OnPropertyChanged("Visible"); }
        }

        public string Owner
        {
            get { return _Owner; }
            set { _Owner = value; OnPropertyChanged("Owner"); }
        }

        public int? UserID { get { return _UserID; } set { _UserID = value; } }
        public int? GroupID { get { return _GroupID; } set { _GroupID = value; } }
        public int? DatabaseID { get { return _DatabaseID; } set { _DatabaseID = value; } }
        public string Name { get { return _Name; } set { _Name = value; } }
        public DateTime? ModifyDate { get { return _ModifyDate; } set { _ModifyDate = value; } }


        /// <summary>
        /// A new record has no database id, user, group or modify date, an empty name, type
        /// Integration and Visible true. Owner is not set and stays null. IntegrationType and
        /// Visible go through their setters, but no handler can be attached yet during
        /// construction.
        /// </summary>
        public Integration()
        {
            DatabaseID = null;
            Name = "";
            ModifyDate = null;
            UserID = null;
            GroupID = null;
            IntegrationType = IntegrationTypes.Integration;
            Visible = true;
        }
    }
}
