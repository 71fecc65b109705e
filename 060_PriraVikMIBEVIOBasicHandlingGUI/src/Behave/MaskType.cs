using System;

namespace PriraVik.MIBEVIO.BasicHandling.GUI.Behave
{
   /// <summary>
   /// Maskable Textbox type
   /// </summary>
    public enum MaskType
    {
        /// <summary>
        /// Members take implicit values from zero in declaration order, so Any is the default.
        /// </summary>
        Any,
        Integer,
        Decimal,
        Clock24Hour
    }
}
