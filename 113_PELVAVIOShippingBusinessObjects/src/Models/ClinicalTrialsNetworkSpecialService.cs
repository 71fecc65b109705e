/*
 * A special-service model for the PELVAVIO_CLINICAL_TRIALS_NETWORK option; new instances start
 * disabled, and Clone and CloneObject both produce a copy through ReflectionCopy.DeepCopy.
 */
using System;
using PELVAVIO.Shipping.BusinessObjects.Enums;

namespace PELVAVIO.Shipping.BusinessObjects.Models
{
    /// <summary>
    /// ClinicalTrialsNetwork Special Service Class
    /// </summary>
    public class ClinicalTrialsNetworkSpecialService : BaseSpecialService, ICloneable
    {
        // Constructor
        public ClinicalTrialsNetworkSpecialService()
            : base()
        {
            // These run after the base constructor, so they override whatever Enabled and
            // OptionType it set.
            Enabled = false;
            OptionType = SpecialServiceTypes.PELVAVIO_CLINICAL_TRIALS_NETWORK;
        }

        // ICloneable Implementation
        public object Clone()
        {
            return CloneObject();
        }
        public ClinicalTrialsNetworkSpecialService CloneObject()
        {
            return (ClinicalTrialsNetworkSpecialService)ReflectionCopy.DeepCopy(this);
        }
    }
}
