/*
 * Holds column settings with an optional maximum width and a translation mapping; each new
 * instance gets a fresh GUID string as its ID.
 */
using System;
using PriraVik.DataHelper.Translation;

namespace PriraVik.DataHelper.Printing
{
	[Serializable]
	public class PrintColumn
	{
		public string ID { get; set; }
		public int? MaxColumnWidth { get; set; }
		public TranslationMapping Mapping { get; set; }
		public PrintColumn()
		{
			this.MaxColumnWidth = null;
			this.Mapping = new TranslationMapping();
			this.ID = System.Guid.NewGuid().ToString();
		}
	}
}
