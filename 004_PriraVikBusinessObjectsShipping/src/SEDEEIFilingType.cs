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
    AESCitation = 1,
    #endregion Member AESCitation
    // Added for the web services labels (033), which file a deemed export apart.
    [DropDownDisplay("D - Deemed Export"), Description("Deemed Export")]
    DEEMED_EXPORT = 2
  }
  #endregion
}
