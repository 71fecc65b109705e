/*
 * Holds a routing station's station ID, location ID and service area as strings that start empty.
 * CloneObject copies all three into a new instance.
 */
using System;
using System.Linq;
using System.ComponentModel;
using PriraVik.BusinessObjects.Enums;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// Station that a package is routed from or to
    /// </summary>
    [Serializable]
    public class Station : ICloneable
    {        
        private string _StationID;
        private string _LocationID;
        private string _ServiceArea;
        #region Accessors
        [Description("Station ID")]
        public string StationID       
        {
            get
            {
                return _StationID;
            }
            set
            {
                _StationID = value;
            }
        }
        [Description("Location ID")]
        public string LocationID
        {
            get
            {
                return _LocationID;
            }
            set
            {
                _LocationID = value;
            }
        }
        [Description("Service Area")]
        public string ServiceArea
        {
            get
            {
                return this._ServiceArea;
            }
            set
            {
                this._ServiceArea = value;
            }
        }
        #endregion
        /// <summary>
        /// All three values start as empty strings, so a new Station does not return null.
        /// ShipmentReply creates one Station this way for the origin and one for the destination.
        /// </summary>
        public Station()
        {            
            this.StationID = "";
            this.LocationID = "";
            this.ServiceArea = "";
        }        
        #region ICloneable Members

        /// <summary>
        /// Returns a new Station holding the same three strings. Strings are immutable, so later
        /// changes to either instance do not reach the other.
        /// </summary>
        public Station CloneObject()
        {
            Station S = new Station();            
            S.StationID = this.StationID;
            S.LocationID = this.LocationID;
            S.ServiceArea = this.ServiceArea;
            return S;
        }

        public object Clone()
        {
            return this.CloneObject();
        }

        #endregion
    }
}
