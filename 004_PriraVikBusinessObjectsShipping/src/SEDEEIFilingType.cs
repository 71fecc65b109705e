using System;
using System.ComponentModel;
using System.Linq;

namespace PriraVik.BusinessObjects.Shipping
{
  #region Enum SEDEEIFilingType
  /// <summary>
  /// Defines Enumeration SEDEEIFilingType.
  /// </summary>
  /// <remarks>
  /// This Enum can be uses list SEDFiling_Type from PriraVikShipping StagingDAL.It can be use for many scenarios you need SEDFiling Type
  /// </remarks>
  public enum SEDEEIFilingType
  {
    /// <summary>
    /// Member FTRExemption
    /// </summary>
    #region Member FTRExemption
    [DropDownDisplay("F - FTR Exemption"), Description("FTR Exemption")]
    FTRExemption = 0,
    /// <summary>
    /// Member AESCitation
    /// </summary>
    #endregion Member FTRExemption
    #region Member AESCitation
    [DropDownDisplay("A - AES Citation"), Description("AES Citation")]
    AESCitation = 1
    #endregion Member AESCitation
  }
  #endregion
}
