/*
 * Serializable set of international and domestic origin and destination depots, each given as an
 * alpha code and a number. Clone and CloneObject return ReflectionCopy.DeepCopy of this instance
 * cast back to CityRouting.
 */
using System;

namespace PELVAVIO.Shipping.BusinessObjects
{
    [Serializable()]
    public class CityRouting : ICloneable
    {

        #region Properties

        public string IntOriginDepotAlpha { get; set; }
        public int IntOriginDepotNumeric { get; set; }
        public string IntDestinationDepotAlpha { get; set; }
        public int IntDestinationDepotNumeric { get; set; }
        public string DomOriginDepotAlpha { get; set; }
        public int DomOriginDepotNumeric { get; set; }
        public string DomDestinationDepotAlpha { get; set; }
        public int DomDestinationDepotNumeric { get; set; }

        #endregion
        #region Constructors

        /// <summary>
        /// Every alpha code starts as an empty string and every numeric depot at -2; code reading
        /// these should treat -2 as the value of an untouched instance.
        /// </summary>
        public CityRouting()
        {
            IntOriginDepotAlpha = "";
            IntOriginDepotNumeric = -2;
            IntDestinationDepotAlpha = "";
            IntDestinationDepotNumeric = -2;
            DomOriginDepotAlpha = "";
            DomOriginDepotNumeric = -2;
            DomDestinationDepotAlpha = "";
            DomDestinationDepotNumeric = -2;
        }

        #endregion

        #region ICloneable Members

        public object Clone()
        {
            return this.CloneObject();
        }
        public CityRouting CloneObject()
        {
            return (CityRouting)ReflectionCopy.DeepCopy(this);
        }
        #endregion
    }
}
