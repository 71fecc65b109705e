/*
 * Six languages whose Description pairs two codes around a tilde, matching the member name; en_gb
 * is value 0, and so the default.
 */
using System.ComponentModel;

namespace PELVAVIO.Shipping.EDI.Models
{
    public enum Language
    {
        [Description("en ~ gb")]
        en_gb,

        [Description("es ~ es")]
        es_es,

        [Description("it ~ it")]
        it_it,

        [Description("pt ~ pt")]
        pt_pt,

        [Description("de ~ de")]
        de_de,

        [Description("fr ~ fr")]
        fr_fr

    }
}
