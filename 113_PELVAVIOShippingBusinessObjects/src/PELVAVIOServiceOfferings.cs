/*
 * Pairs one PELVAVIOServiceType with the list of special-service enum values allowed with it.
 * UniqueID reads and writes through to the contained service type, and SpecialServicesString
 * renders the list as codes using the enum extension in ReflectionCopy. The constructor creates
 * both members, and CloneObject copies them so that the clone shares neither with the source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PELVAVIO.Shipping.BusinessObjects.Enums;

namespace PELVAVIO.Shipping.BusinessObjects
{
    /// <summary>
    /// this class represents the transportion service offerings available to the current user for a specific origin-destination pair -- for example, Melbourne, Australia, to Jeddah, Saudi Arabia, may have 3 service levels, 2 must-use specials, 1 optional special
    /// </summary>
    [Serializable()]
    public class PELVAVIOServiceOfferings : BaseModel, System.ICloneable
    {
        private PELVAVIOServiceType _ServiceType;
        /// <summary>
        /// Returns "" when there is no service type. The setter first creates a service type if
        /// there is none; the GUID that constructor assigns is then overwritten by the given value.
        /// </summary>
        public string UniqueID
        {
            get
            {
                if (ServiceType != null) return ServiceType.UniqueID;
                else return "";
            }
            set
            {
                if (ServiceType == null) ServiceType = new PELVAVIOServiceType();
                ServiceType.UniqueID = value;
            }
        }

        /// <summary>
        /// Each code is followed by ";", so codes X and Y give "X;Y;". A member without the
        /// conversion attribute adds "NOT FOUND;", and a null or empty list gives "".
        /// </summary>
        public string SpecialServicesString
        {
            get
            {
                string s = "";
                if (AllowedSpecialServices == null || AllowedSpecialServices.Count() < 1) return "";
                else
                {
                    foreach (PELVAVIO.Shipping.BusinessObjects.Enums.SpecialServiceTypes sp in AllowedSpecialServices)
                    {
                        s += sp.GetPELVAVIOConversion() + ";";
                    }
                    return s;
                }
            }
        }
        public PELVAVIOServiceType ServiceType
        {
            get { return _ServiceType; }
            set
            {
                _ServiceType = value;
                OnPropertyChanged("ServiceType");
            }
        }
        private List<SpecialServiceTypes> _AllowedSpecialServices;
        public List<SpecialServiceTypes> AllowedSpecialServices
        {
            get { return _AllowedSpecialServices; }
            set
            {
                _AllowedSpecialServices = value;
                OnPropertyChanged("AllowedSpecialServices");
            }
        }

        public PELVAVIOServiceOfferings()
        {

            ServiceType = new PELVAVIOServiceType();
            AllowedSpecialServices = new List<SpecialServiceTypes>();
        }
        public object Clone()
        {
            return CloneObject();
        }
        public PELVAVIOServiceOfferings CloneObject()
        {
            PELVAVIOServiceOfferings t = new PELVAVIOServiceOfferings();
            t.AllowedSpecialServices = new List<SpecialServiceTypes>();
            // ServiceType is dereferenced without a check, so it must not be null here. Each enum
            // value below is re-created by parsing its name into the clone's own list.
            t.ServiceType =  ServiceType.CloneObject() ;
            if (AllowedSpecialServices != null)
            {
                foreach (PELVAVIO.Shipping.BusinessObjects.Enums.SpecialServiceTypes sp in AllowedSpecialServices)
                {
                    t.AllowedSpecialServices.Add((PELVAVIO.Shipping.BusinessObjects.Enums.SpecialServiceTypes )Enum.Parse(typeof(PELVAVIO.Shipping.BusinessObjects.Enums.SpecialServiceTypes),sp.ToString()));
                }
            }
            return t;
        }


    }
}
