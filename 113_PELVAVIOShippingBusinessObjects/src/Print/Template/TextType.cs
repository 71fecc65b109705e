/*
 * Kinds of template text, from static through variable and extended; None is 0.
 */
using System;

namespace PELVAVIO.Shipping.BusinessObjects.Print.Template
{
		[Serializable]
		public enum TextType
		{
			None,			
			StaticText,
			VariableText,			
			ExtendedText,
            VariableAtttribute			
		}
}
