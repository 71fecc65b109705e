/*
 * A special-service model for the PELVAVIO_LGG option that starts disabled and can produce a copy
 * of itself.
 */
using System;
using PELVAVIO.Shipping.BusinessObjects.Enums;

namespace PELVAVIO.Shipping.BusinessObjects.Models
{
    /// <summary>
    /// LGG Special Service Class
    /// </summary>
    public class LGGSpecialService : BaseSpecialService, ICloneable
    {
        // Constructor
        public LGGSpecialService ()
            :base()
        {
            // Set after base() runs, so these values replace any defaults from the base
            // constructor.
            Enabled = false;
            OptionType = SpecialServiceTypes.PELVAVIO_LGG;
        }
        
        // ICloneable Implementation
        public object Clone()
        {
            return CloneObject();
        }
        public LGGSpecialService CloneObject()
        {
            return (LGGSpecialService)ReflectionCopy.DeepCopy(this);
        }
    }
}
