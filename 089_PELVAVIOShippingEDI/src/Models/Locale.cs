/*
 * Lists 46 locales, each with a Description of two codes joined by " ~ ", the same codes as the
 * member name split at the underscore. Members take implicit values 0 to 45 by declaration order,
 * so inserting one shifts every later value.
 */
using System.ComponentModel;

namespace PELVAVIO.Shipping.EDI.Models
{
    /// <summary>
    /// Shares member names such as en_gb with Language but not their values: en_gb is 7 here and 0
    /// there, so converting between the two enums has to go by name, not by casting the number.
    /// </summary>
    public enum Locale
    {
        [Description("bg ~ bg")]
        bg_bg,

        [Description("cs ~ cz")]
        cs_cz,

        [Description("da ~ dk")]
        da_dk,

        [Description("de ~ at")]
        de_at,

        [Description("de ~ ch")]
        de_ch,

        [Description("de ~ de")]
        de_de,

        [Description("el ~ gr")]
        el_gr,

        [Description("en ~ gb")]
        en_gb,

        [Description("es ~ ar")]
        es_ar,

        [Description("es ~ cl")]
        es_cl,

        [Description("es ~ es")]
        es_es,

        [Description("et ~ ee")]
        et_ee,

        [Description("fi ~ fi")]
        fi_fi,

        [Description("fr ~ be")]
        fr_be,

        [Description("fr ~ ch")]
        fr_ch,

        [Description("fr ~ fr")]
        fr_fr,

        [Description("fr ~ lu")]
        fr_lu,

        [Description("hu ~ hu")]
        hu_hu,

        [Description("in ~ id")]
        in_id,

        [Description("it ~ ch")]
        it_ch,

        [Description("it ~ it")]
        it_it,

        [Description("iw ~ il")]
        iw_il,

        [Description("ja ~ jp")]
        ja_jp,

        [Description("ko ~ kr")]
        ko_kr,

        [Description("lt ~ lt")]
        lt_lt,

        [Description("lv ~ lv")]
        lv_lv,

        [Description("nl ~ be")]
        nl_be,

        [Description("nl ~ nl")]
        nl_nl,

        [Description("no ~ no")]
        no_no,

        [Description("pl ~ pl")]
        pl_pl,

        [Description("pt ~ pt")]
        pt_pt,

        /// <summary>
        /// Declared after pt_pt, so pt_pt is 30 and pt_br 31; apart from this pair the list is
        /// ordered by description.
        /// </summary>
        [Description("pt ~ br")]
        pt_br,

        [Description("ro ~ ro")]
        ro_ro,

        [Description("ru ~ ru")]
        ru_ru,

        [Description("ru ~ ua")]
        ru_ua,

        [Description("sk ~ sk")]
        sk_sk,

        [Description("sl ~ si")]
        sl_si,

        [Description("sv ~ se")]
        sv_se,

        [Description("th ~ th")]
        th_th,

        [Description("tl ~ ph")]
        tl_ph,

        [Description("tr ~ tr")]
        tr_tr,

        [Description("uk ~ ua")]
        uk_ua,

        [Description("vi ~ vn")]
        vi_vn,

        [Description("zh ~ cn")]
        zh_cn,

        [Description("zh ~ hk")]
        zh_hk,

        /// <summary>
        /// Last member, value 45.
        /// </summary>
        [Description("zh ~ tw")]
        zh_tw
    }
}
