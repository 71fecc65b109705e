/*
 * Enumerates export exemption selections: NONE = 0, described as "Select", then seventeen members
 * whose FSMSEnumValue and Description carry the same exemption text, and finally NO_LICSENSE,
 * pinned to 18 and carrying neither attribute.
 */
using System.ComponentModel;

using PriraVik.BusinessObjects.UserProfile;

namespace PriraVik.BusinessObjects.Shipping
{
	public enum FTRExemptionTypes
	{
		[Description("Select")]
		NONE = 0,
		/// <summary>
		/// Values run on implicitly from NONE, so NO_EEI_30_02 is 1 and NO_EEI_30_40d is 17.
		/// </summary>
		[FSMSEnumValue("NO EEI 30.02(d)")]
		[Description("NO EEI 30.02(d)")]
		NO_EEI_30_02,
		[FSMSEnumValue("NO EEI 30.36")]
		[Description("NO EEI 30.36")]
		NO_EEI_30_36,
		[FSMSEnumValue("NO EEI 30.37(a)")]
		[Description("NO EEI 30.37(a)")]
		NO_EEI_30_37a,
		[FSMSEnumValue("NO EEI 30.37(b)")]
		[Description("NO EEI 30.37(b)")]
		NO_EEI_30_37b,
		[FSMSEnumValue("NO EEI 30.37(f)")]
		[Description("NO EEI 30.37(f)")]
		NO_EEI_30_37f,
		[FSMSEnumValue("NO EEI 30.37(g)")]
		[Description("NO EEI 30.37(g)")]
		NO_EEI_30_37g,
		[FSMSEnumValue("NO EEI 30.37(h)")]
		[Description("NO EEI 30.37(h)")]
		NO_EEI_30_37h,
		[FSMSEnumValue("NO EEI 30.37(i)")]
		[Description("NO EEI 30.37(i)")]
		NO_EEI_30_37i,
		[FSMSEnumValue("NO EEI 30.37(j)")]
		[Description("NO EEI 30.37(j)")]
		NO_EEI_30_37j,
		[FSMSEnumValue("NO EEI 30.37(k)")]
		[Description("NO EEI 30.37(k)")]
		NO_EEI_30_37k,
		[FSMSEnumValue("NO EEI 30.37(l)")]
		[Description("NO EEI 30.37(l)")]
		NO_EEI_30_37l,
		[FSMSEnumValue("NO EEI 30.37(p)")]
		[Description("NO EEI 30.37(p)")]
		NO_EEI_30_37p,
		[FSMSEnumValue("NO EEI 30.39")]
		[Description("NO EEI 30.39")]
		NO_EEI_30_39,
		[FSMSEnumValue("NO EEI 30.40(a)")]
		[Description("NO EEI 30.40(a)")]
		NO_EEI_30_40a,
		[FSMSEnumValue("NO EEI 30.40(b)")]
		[Description("NO EEI 30.40(b)")]
		NO_EEI_30_40b,
		[FSMSEnumValue("NO EEI 30.40(c)")]
		[Description("NO EEI 30.40(c)")]
		NO_EEI_30_40c,
		/// <summary>
		/// NO_EEI_30_40d is 17, so the pinned NO_LICSENSE = 18 directly follows it; a member added
		/// after NO_EEI_30_40d would also get 18 and become an alias of NO_LICSENSE.
		/// </summary>
		[FSMSEnumValue("NO EEI 30.40(d)")]
		[Description("NO EEI 30.40(d)")]
		NO_EEI_30_40d,
        // Names that the shipping SQL provider (027) uses; no member of this enum stands for them yet.
        NO_LICSENSE = 18,
    }
}
