/*
 * Which end the printer feeds first; None is the zero default.
 */
using System;

namespace PELVAVIO.Shipping.BusinessObjects.Print
{
    /// <summary>
    /// Printer direction
    /// </summary>
	
    [Serializable]
    public enum PrintDirectionType
    {
        None, 

        TopFirst,

        BottomFirst    
    }
}
