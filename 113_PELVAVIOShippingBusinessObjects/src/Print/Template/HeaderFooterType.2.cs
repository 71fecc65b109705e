/*
 * Controls on which pages of a document a header or footer prints. None takes 0 and the rest take
 * 1 to 5 in declaration order, each with its page rule given in its Description text.
 */
using System.ComponentModel;

namespace PELVAVIO.Shipping.BusinessObjects.Print.Template
{
    [System.Serializable]
    public enum HeaderFooterType
    {
        None,
        [Description("Prints on every page of the document")]
        AllPages,
        [Description("Only prints on the first page of the document")]
        FirstPageOnly,
        [Description("Only prints on the last page of the document")]
        LastPageOnly,
        [Description("Only prints on the even numbered pages of the document")]
        EvenPagesOnly,
        [Description("Only prints on the odd numbered pages of the document")]
        OddPagesOnly
    }
}
