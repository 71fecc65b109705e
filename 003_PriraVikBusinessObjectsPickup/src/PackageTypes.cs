/*
 * Package choices with three texts each: FSMSEnumValue holds a two-digit code, DropDownDisplay a
 * numbered label and Description a plain name. Numeric values equal the codes, with 6, 15 and 25
 * set explicitly to skip the gaps, while the label numbers give a separate display order, so
 * Envelope is value 6 but labelled "2".
 */
using System;
using System.ComponentModel;
using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.BusinessObjects.Pickup
{
    public enum PackageTypes
    {
        /// <summary>
        /// NONE has no code and is 0, so it is the default of an unset value.
        /// </summary>
        [DropDownDisplay("Select Package Type")]
        [Description("None")]
        NONE,
        [FSMSEnumValue("01"),
        DropDownDisplay("1 - Your Packaging")]
        [Description("Your Packaging")]
        CustomerPackaging,
        [FSMSEnumValue("02"),
        DropDownDisplay("3 - PriraVik Pak")]
        [Description("PriraVik Pak")]
        Pak,
        [FSMSEnumValue("03"),
        DropDownDisplay("4 - PriraVik Box")]
        [Description("PriraVik Box")]
        Box,
        [FSMSEnumValue("04"),
        DropDownDisplay("5 - PriraVik Tube")]
        [Description("PriraVik Tube")]
        Tube,
        [FSMSEnumValue("06"),
        DropDownDisplay("2 - PriraVik Envelope")]
        [Description("PriraVik Envelope")]
        Envelope = 6,
        [FSMSEnumValue("15"),
        DropDownDisplay("6 - PriraVik 10 KG Box")]
        [Description("PriraVik 10 KG Box")]
        TenKgBox = 15,
        [FSMSEnumValue("25"),
        DropDownDisplay("7 - PriraVik 25 KG Box")]
        [Description("PriraVik 25 KG Box")]
        TwentyFiveKgBox = 25,
    }
}
