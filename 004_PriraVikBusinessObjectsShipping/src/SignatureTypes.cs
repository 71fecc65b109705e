/*
 * Lists delivery signature options. Each option has display text and a lettered drop-down label,
 * and every option except NONE has an FSMS code string that equals its numeric value.
 */
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
  public enum SignatureTypes
  {
    [Description("None")]
    [DropDownDisplay("Select")]
    NONE = 0,
    [Description("Deliver Without Signature")]
    [DropDownDisplay("W - Deliver Without Signature")]
    [FSMSEnumValue("1")]
    DelWithOut = 1,
    [Description("Indirect Signature Required")]
    [DropDownDisplay("I - Indirect Signature Required")]
    [FSMSEnumValue("2")]
    Indirect = 2,
    [Description("Direct Signature Required")]
    [DropDownDisplay("D - Direct Signature Required")]
    [FSMSEnumValue("3")]
    Direct = 3,
    [Description("Adult Signature Required")]
    [DropDownDisplay("A - Adult Signature Required")]
    [FSMSEnumValue("4")]
    Adult = 4,

    // Names that the Basic User Profile screen (060) uses.
    [Description("None")]
    [DropDownDisplay("Select")]
    None = NONE,
    /// <summary>
    /// NoSignatureRequired is an alias of DelWithOut with the same attributes, so attribute lookups
    /// give the same text whichever of the two names Enum.ToString returns for value 1.
    /// </summary>
    [Description("Deliver Without Signature")]
    [DropDownDisplay("W - Deliver Without Signature")]
    [FSMSEnumValue("1")]
    NoSignatureRequired = DelWithOut
  }
}
