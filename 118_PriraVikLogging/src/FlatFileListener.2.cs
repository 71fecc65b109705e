/*
 * Stores a plain log file name plus header and footer strings; every Listener keeps one in
 * FlatFileData, whatever its ListenerType is.
 */
using System;
using System.Xml.Serialization;

namespace PriraVik.Logging
{
    [Serializable]
    public class FlatFileListener : BaseLogItem
    {
        string _FileName;
        string _MessageHeader;
        string _MessageFooter;

        public string FileName
        {
            get { return _FileName; }
            set
            {
                _FileName = value;
                this.OnPropertyChanged("FileName");
            }
        }

        public string MessageHeader
        {
            get { return _MessageHeader; }
            set
            {
                _MessageHeader = value;
                this.OnPropertyChanged("MessageHeader");
            }
        }

        public string MessageFooter
        {
            get { return _MessageFooter; }
            set
            {
                _MessageFooter = value;
                this.OnPropertyChanged("MessageFooter");
            }
        }

        /// <summary>
        /// The chained assignment sets MessageHeader first and then gives MessageFooter the same
        /// dashed line, raising PropertyChanged for each. ValidateModulesAndAdd replaces the
        /// default file name with Log_ followed by the module name.
        /// </summary>
        public FlatFileListener()
        {
            this.FileName = "Unnamed.log";
            this.MessageFooter = this.MessageHeader = "------------------------------";
        }
    }
}
