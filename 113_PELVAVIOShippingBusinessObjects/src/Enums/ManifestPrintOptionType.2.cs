/*
 * Manifest print choice of None (0), Optional (1) or Mandatory (2), with display text in
 * Description attributes.
 */
using System.ComponentModel;

namespace PELVAVIO.Shipping.BusinessObjects.Enums
{
    public enum ManifestPrintOptionType
    {
        [Description("Do not print")]None = 0,
        [Description("Optional")]Optional = 1,
        [Description("Mandatory")]Mandatory = 2
    }
}
