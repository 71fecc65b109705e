/*
 * Carries the details of a failure as a code, a description, a stack file text and a list of extra
 * strings, and PrintResponse exposes one through its Error property. Each setter stores the value
 * and passes the property name to OnPropertyChanged.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace PELVAVIO.Shipping.BusinessObjects.Print
{
    /// <summary>
    /// An error class to hold one or more errors that have occured
    /// </summary>
    [Serializable]
    public class Error : BaseModel
    {
        #region Declarations

        private string _Code;
        private string _Description;
        private string _StackFile;
        private List<string> _Other;

        #endregion

        #region Constructors

        public Error() 
        {
            // Every member starts non-null, with empty strings and an empty Other list, so callers
            // can append to Other straight away; the setters still accept null.
            this.Code = string.Empty;
            this.Description = string.Empty;
            this.StackFile = string.Empty;
            this.Other = new List<string>();
        }

        #endregion

        #region Properties

        public string Code
        {
            get
            { return _Code; }
            set
            {
                this._Code = value;
                OnPropertyChanged("Code");
            }
        }

        public string Description
        {
            get
            { return _Description; }
            set
            {
                this._Description = value;
                OnPropertyChanged("Description");
            }
        }

        public string StackFile
        {
            get
            { return _StackFile; }
            set
            {
                this._StackFile = value;
                OnPropertyChanged("StackFile");
            }
        }

        public List<string> Other
        {
            get
            { return _Other; }
            set
            {
                // Replacing the list raises a notification for Other, but adding to the existing
                // list does not go through this setter.
                this._Other = value;
                OnPropertyChanged("Other");
            }
        }

        #endregion
    }
}
