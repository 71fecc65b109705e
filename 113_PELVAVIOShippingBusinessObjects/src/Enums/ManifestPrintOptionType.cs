/*
 * Manifest print choice: None, 0, is the default, then Optional 1 and Mandatory 2, each with
 * Description text.
 */
using System.ComponentModel;

namespace PELVAVIO.Shipping.BusinessObjects.Enums
{
    public enum ManifestPrintOptionType
    {
        [Description("Do not print")]
        None = 0,
        [Description("Optional")]
        Optional = 1,
        [Description("Mandatory")]
        Mandatory = 2
    }
}
