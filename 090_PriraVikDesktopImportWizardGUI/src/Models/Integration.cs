/*
 * Describes an integration record: its name, owner, owning user and group, database ID, modify
 * date and IntegrationTypes kind. Only the IntegrationType and Owner setters raise
 * PropertyChanged; the other setters just store the value. A new instance starts as
 * IntegrationTypes.Integration with an empty name and no database ID, user, group or date.
 */
using System;
using System.ComponentModel;
using PriraVik.Desktop.ImportWizard.GUI.ViewModels;

namespace PriraVik.Desktop.ImportWizard.GUI.Models
{
    public class Integration : INotifyPropertyChanged
    {

        private int? _DatabaseID;
        private DateTime? _ModifyDate;

        private string _Name;
        private int? _UserID;
        private int? _GroupID;
        private string _Owner;

        /// <summary>
        /// The backing field is declared on the same line. The setter notifies even when the new
        /// value equals the old one.
        /// </summary>
        public IntegrationTypes IntegrationType { get { return _IntegrationType; } set { _IntegrationType = value; OnPropertyChanged("IntegrationType"); } } private IntegrationTypes _IntegrationType;

        public string Owner { get { return _Owner; } set { _Owner = value; OnPropertyChanged("Owner"); } }
        public int? UserID { get { return _UserID; } set { _UserID = value; } }
        public int? GroupID { get { return _GroupID; } set { _GroupID = value; } }
 
        public int? DatabaseID { get { return _DatabaseID; } set { _DatabaseID = value; } }

        public string Name { get { return _Name; } set { _Name = value; } }
        public DateTime? ModifyDate { get { return _ModifyDate; } set { _ModifyDate = value; } }





        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Owner is not assigned here, so it starts null, while Name starts as an empty string.
        /// </summary>
        public Integration()
        {
            this.DatabaseID = null;
            this.Name = "";
            this.ModifyDate = null;
            this.UserID = null;
            this.GroupID = null;
            this.IntegrationType = IntegrationTypes.Integration;
        }
    }
}
