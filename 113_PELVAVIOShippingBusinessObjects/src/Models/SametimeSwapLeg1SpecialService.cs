/*
 * A special-service model for the PELVAVIO_SAMETIME_SWAP_LEG1 option; new instances start
 * disabled, and Clone and CloneObject both return a copy made by ReflectionCopy.DeepCopy.
 */
using System;
using PELVAVIO.Shipping.BusinessObjects.Enums;

namespace PELVAVIO.Shipping.BusinessObjects.Models
{
    /// <summary>
    /// SametimeSwapLeg1 Special Service Class
    /// </summary>
    public class SametimeSwapLeg1SpecialService : BaseSpecialService, ICloneable
    {
        // Constructor
        public SametimeSwapLeg1SpecialService()
            : base()
        {
            // Set after the base constructor has run, so these values replace any it assigned.
            Enabled = false;
            OptionType = SpecialServiceTypes.PELVAVIO_SAMETIME_SWAP_LEG1;
        }

        // ICloneable Implementation
        public object Clone()
        {
            return CloneObject();
        }
        public SametimeSwapLeg1SpecialService CloneObject()
        {
            return (SametimeSwapLeg1SpecialService)ReflectionCopy.DeepCopy(this);
        }
    }
}
