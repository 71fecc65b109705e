/*
 * Obsolete enum of NAFTA preference criteria: NONE (0) shows "Select" and has no FSMSEnumValue,
 * while codes A to F each carry their own letters as FSMSEnumValue, numbered 1 to 7.
 */
using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// Enumeration for NAFTA preference criterion
    /// </summary>
    [Obsolete]
    public enum NAFTAPreferenceCriterion
    {
        /// <summary>
        /// NONE
        /// </summary>
        [DropDownDisplay("Select")]
        [Description("None")]
        NONE = 0,

        /// <summary>
        /// A
        /// </summary>
        [DropDownDisplay("A")]
        [FSMSEnumValue("A")]
        A = 1,

        /// <summary>
        /// B
        /// </summary>
        [DropDownDisplay("B")]
        [FSMSEnumValue("B")]
        B = 2,
        
        /// <summary>
        /// C keeps the pattern of A and B, with value 3.
        /// </summary>
        [DropDownDisplay("C")]
                [FSMSEnumValue("C")]
        C = 3,

        /// <summary>
        /// D1 and D2 are two-character codes, so FSMSEnumValue here is not always one letter.
        /// </summary>
        [DropDownDisplay("D1")]
                [FSMSEnumValue("D1")]
        D1 = 4,

        [DropDownDisplay("D2")]
                [FSMSEnumValue("D2")]
        D2 = 5,

        [DropDownDisplay("E")]
                [FSMSEnumValue("E")]
        E = 6,

        /// <summary>
        /// F closes the list at value 7.
        /// </summary>
        [DropDownDisplay("F     ")]
                [FSMSEnumValue("F")]
        F = 7,

    }

}
