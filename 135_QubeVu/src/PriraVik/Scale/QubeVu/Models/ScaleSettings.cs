/*
 * Bindable holder for the QubeVu IP, timeout and mode. The settings popup edits it, and
 * ScaleImplemenation copies it to and from stored settings. Every setter raises PropertyChanged,
 * even when the value is unchanged.
 */
using System;

namespace PriraVik.Scale.QubeVu.Models
{
    [Serializable]
    public class ScaleSettings : BaseModel
    {
        /// <summary>
        /// Matches the stored default IP, so a new instance from Clear starts there. TimeOut starts
        /// at 0 and the mode at the enum's zero value.
        /// </summary>
        private string _IP = "169.254.1.1";
        private int _TimeOut;
        private Mode _Mode;


        public ScaleSettings()
        {
        }

        public string IP
        {
            get { return _IP; }
            set
            {
                _IP = value;
                OnPropertyChanged("IP");
            }
        }

        public int TimeOut
        {
            get { return _TimeOut; }
            set
            {
                _TimeOut = value;
                OnPropertyChanged("TimeOut");
            }
        }

        public Mode SelectedMode
        {
            get { return _Mode; }
            set
            {
                _Mode = value;
                OnPropertyChanged("SelectedMode");
            }
        }
    }
}
