/*
 * A time window kept as two strings written to FROM and TO; nothing here parses or compares them,
 * so their format and the order From before To are left to whoever fills them.
 */
using System;
using System.Diagnostics;
using System.Xml.Serialization;

namespace PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressConnect.Request
{
    /// <summary>
    /// Collection holds two of these, as its preferred and alternate windows.
    /// </summary>
    [Serializable]
    public class CollectTime : BaseModel
    {
        private String _From;

        private String _To;

        public CollectTime()
        {
            
        }

        [XmlElement("FROM")]
        public String From
        {
            [DebuggerStepThrough]
            get
            {
                return this._From;
            }
            set
            {
                this._From = value;
                OnPropertyChanged("From");
            }
        }

        [XmlElement("TO")]
        public String To
        {
            [DebuggerStepThrough]
            get
            {
                return this._To;
            }
            set
            {
                this._To = value;
                OnPropertyChanged("To");
            }
        }
    }
}
