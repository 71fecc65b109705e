/*
 * Holds one group of IEvent items for a data-bound display, with a group name, optional subgroup
 * name and an expanded flag. Every property setter raises PropertyChanged through
 * OnPropertyChanged so bound views refresh. Title is computed on each read from GroupName and
 * SubGroupName, so both of those setters also announce Title.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using PriraVik.Client.Infrastructure.IntegrationWizard;

namespace PriraVik.Desktop.Integration.GUI
{
    public class EventGroup : INotifyPropertyChanged
    {
        #region Instance Vars
        bool _Expanded;
        string _GroupName;
        string _SubGroupName;
        List<IEvent> _Events;
        #endregion Instance Vars.

        #region Ctor

        public EventGroup()
        {
            this.GroupName = "";
            this.SubGroupName = "";
            this.Events = new List<IEvent>();
        }

        #endregion Ctor

        #region Expanded

        public bool Expanded
        {
            get { return _Expanded; }
            set { _Expanded = value; OnPropertyChanged("Expanded"); }
        }

        #endregion Expanded

        #region Title
        public string Title
        {
            get 
            {
                // GroupName must not be null when Title is read, since Trim is called on it
                // directly; the constructor starts it as an empty string.
                string title = GroupName.Trim();
                // A null, empty or whitespace-only subgroup adds nothing, and the subgroup is
                // appended untrimmed: GroupName " Calls " with SubGroupName "Inbound" gives
                // "Calls: Inbound".
                if (this.SubGroupName != null && this.SubGroupName.Trim() != "") 
                {
                    title += ": " + this.SubGroupName;
                }

                return title;
            }
        }
        #endregion Title

        #region GroupName

        public string GroupName
        {
            get { return _GroupName; }
            set
            {
                _GroupName = value;
                OnPropertyChanged("GroupName");
                // Title has no setter of its own, so this notification is the only way bindings on
                // Title learn of the change.
                OnPropertyChanged("Title");
            }
        }

        #endregion GroupName

        #region SubGroupName

        public string SubGroupName
        {
            get { return _SubGroupName; }
            set
            {
                _SubGroupName = value;
                OnPropertyChanged("SubGroupName");
                OnPropertyChanged("Title");
            }
        }

        #endregion SubGroupName

        #region Events

        public List<IEvent> Events
        {
            get { return _Events; }
            set
            {
                // Notification fires only when the whole list is replaced; adding to or removing
                // from the existing List raises nothing.
                _Events = value;
                OnPropertyChanged("Events");
            }
        }

        #endregion Events

        // Create the OnPropertyChanged method to raise the event
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

    }
}
