/*
 * Kinds of printable shipping document.
 */
using System;

namespace PELVAVIO.Shipping.BusinessObjects.Print
{
		[Serializable]
		public enum DocumentType
		{
			/// <summary>
			/// Values are positional, so inserting a member shifts the number of every later one.
			/// </summary>
			NONE,
			LABELS,
			LAROSELABEL,
			ADDRESSLABEL,
			ERRORLABEL,
			ERRORDOCUMENT,
			CONNOTE,
			SUMMARYMANIFEST,
			DETAILEDMANIFEST,
			PDFMANIFEST,
			INVOICE,
			RETURNLABEL,
			MEDPAKLABEL,
			RETURNCONNOTE,
			MEDPAKCONNOTE,
			ACSDRYICE,
			CCI
		}
}
