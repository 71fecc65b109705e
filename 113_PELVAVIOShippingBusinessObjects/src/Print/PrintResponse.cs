/*
 * Extends PrintItem with a template string and an Error; the empty constructor still runs
 * PrintItem's constructor, so the inherited defaults apply while Template and Error start as null.
 */
using System;
using System.Xml.Serialization;

namespace PELVAVIO.Shipping.BusinessObjects.Print
{
    [Serializable]
    public class PrintResponse : PrintItem
    {
        #region Declarations
        
        private string _Template;
        private Error _Error;

        #endregion

        #region Constructors

        /// <summary>
        /// Cloning through the inherited CloneObject gives a plain PrintItem, so Template and Error
        /// are not carried into the copy.
        /// </summary>
        public PrintResponse() { }

        #endregion

        #region Properties

        public string Template
        {
            get { return _Template; }
            set
            {
                this._Template = value;
                OnPropertyChanged("Template");
            }
        }

        public Error Error
        {
            get { return _Error; }
            set
            {
                this._Error = value;
                OnPropertyChanged("Error");
            }
        }

        #endregion
    }
}
