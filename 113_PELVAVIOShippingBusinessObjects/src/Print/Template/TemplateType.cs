/*
 * Template kinds: NONE at 0, then BASE and EXTENDED.
 */
using System;

namespace PELVAVIO.Shipping.BusinessObjects.Print.Template
{
		[Serializable]
		public enum TemplateType
		{
			NONE,
			BASE,
			EXTENDED
		}
}
