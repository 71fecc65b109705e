/*
 * Holds the origin and destination codes for routing, each in an alpha and a numeric form. Unlike
 * the other models, its setters only store the value and raise no change notification.
 */
using System;

namespace PELVAVIO.Shipping.BusinessObjects
{
    [Serializable()]
    public class RoutingInfo : BaseModel, System.ICloneable
    {
        private String _DestinationAlphaCode;
        public String DestinationAlphaCode {
            get { return _DestinationAlphaCode; }
            set { _DestinationAlphaCode = value; }
        }
        
        private String _OriginAlphaCode;
        public String OriginAlphaCode {
            get { return _OriginAlphaCode; }
            set { _OriginAlphaCode = value; }
        }

        private int _DestinationNumericCode;
        public int DestinationNumericCode {
            get { return _DestinationNumericCode; }
            set { _DestinationNumericCode = value; }
        }

        private int _OriginNumericCode;
        public int OriginNumericCode {
           get { return _OriginNumericCode; }
            set { _OriginNumericCode = value; }
        }

        public RoutingInfo()
        {
            DestinationAlphaCode = "";
            OriginAlphaCode = "";
            // Numeric codes start at -2 rather than the int default of 0, and alpha codes start as
            // empty strings.
            DestinationNumericCode = -2;
            OriginNumericCode = -2;
        }
        public object Clone()
        {
            return CloneObject();
        }
        /// <summary>
        /// DeepCopy copies the two strings and the two ints by value.
        /// </summary>
        public RoutingInfo CloneObject()
        {
            return (RoutingInfo)ReflectionCopy.DeepCopy(this);

        }
    }
}
