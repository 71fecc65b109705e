/*
 * Which consignment note copies apply; All is the last value, 3.
 */
using System;

namespace PELVAVIO.Shipping.BusinessObjects.Print.Template
{
    [Serializable]
    public enum ConnoteCopyType
    {
			None,
			Data_Entry,
			Customs_Controlled,
			All
    }
}
