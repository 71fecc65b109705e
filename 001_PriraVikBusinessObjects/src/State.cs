/*
 * Represents a state or province with a code, name, country code and nullable database ID.
 * DisplayName and the IComparable ordering both use the name alone when the code parses as an
 * integer.
 */
using System;
using System.Diagnostics;
using System.ComponentModel;

namespace PriraVik.BusinessObjects
{
    [DebuggerDisplayAttribute("{Code} - {Name}")]
    public class State : IComparable
    {
        public string Code { get; set; }
        public string Name { get; set; }

        [Description("Country or Territory Code")]
        public string CountryCode { get; set; }

        public int? DatabaseID { get; set; }

        public State()
        {
            this.Code = "";
            this.Name = "";
            this.DatabaseID = null;
        }

        public State(string code, string name, string country)
        {
            this.Code = code;
            this.Name = name;
            this.CountryCode = country;
            this.DatabaseID = null;
        }

        public string DisplayName
        {
            get 
            {
                int x;

                // Example: Code "ON", Name "Ontario" gives "ON - Ontario"; Code "12" gives just
                // "Ontario", as does a blank or null code.
                if (Code == null || Code.Trim() == "")
                    return Name;
                else if (Int32.TryParse(Code, out x))
                    return Name;
                else
                    return Code + " - " + Name;
            }
        }

        #region IComparable Members

        int IComparable.CompareTo(object obj)
        {
            State state = (State)obj;
            int i;

            try
            {
                // The branch depends only on this instance's code: a non-numeric code compares
                // codes, a numeric one compares names. A null code or null argument throws inside
                // the try and yields -1.
                if (Int32.TryParse(Code, out i) == false)
                    return Code.CompareTo(state.Code);
                else
                    return Name.CompareTo(state.Name);
            }
            catch (Exception)
            {
                return -1;
            }
        }

        #endregion
    }
}
