using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
  #region Class Enum ReturnType
  /// <summary>
  /// Defines Enumeration ReturnType.
  /// </summary>
  /// <remarks>
  /// Contains Enumeration for ReturnType. Can be used wherever ReturnType enumeration Value is used. 
  /// This Enum can be use for many scenarios you need Return Types.
  /// </remarks>
  public enum ReturnType
  {
    /// <summary>
    /// Member None
    /// </summary>
    #region Member None
    [DropDownDisplay("Select"), Description("None")]
    None = 0,
    #endregion Member None
    #region Member EmailLabel
    /// <summary>
    /// Member EmailLabel
    /// </summary>
    [DropDownDisplay("E - Email Label"), Description("Email Label")]
    EmailLabel,
    #endregion Member EmailLabel
    #region Member ReturnTag
    /// <summary>
    /// Member ReturnTag
    /// </summary>
    [DropDownDisplay("T - Return Tag"), Description("Return Tag")]
    ReturnTag,
    #endregion Member ReturnTag
    #region Member Print
    /// <summary>
    /// Member Print
    /// </summary>
    [DropDownDisplay("P - Printed Label"), Description("Printed Label")]
    Print
    #endregion Member Print
  }
  #endregion ReturnType
}
