/*
 * PrintItem is an empty class. TextDecorations stores four serializable flags: strikethrough,
 * underline, overline and baseline. It turns them into a WPF TextDecorationCollection on request
 * and can copy itself.
 */
using System;

namespace PriraVik.DataHelper.Printing
{
	public class PrintItem
	{

	}
}
namespace PriraVik.DataHelper.Printing
{
	[Serializable]
	public class TextDecorations
	{
		public bool Strikethrough { get; set; }
		public bool Underline { get; set; }
		public bool Overline { get; set; }
		public bool Baseline { get; set;}
		public TextDecorations()
		{
			Strikethrough = false;
			Underline = false;
			Overline = false;
			Baseline = false;
		}
		/// <summary>
		/// Builds a new collection on each read, adding WPF's matching decoration for each flag
		/// that is set; with no flag set, the collection is empty.
		/// </summary>
		public System.Windows.TextDecorationCollection FormattedDecorations
		{
			get
			{
				System.Windows.TextDecorationCollection coll = new System.Windows.TextDecorationCollection();
				if (Strikethrough)
				{
					coll.Add(System.Windows.TextDecorations.Strikethrough);
				}
				if (Underline)
				{
					coll.Add(System.Windows.TextDecorations.Underline);
				}
				if (Overline)
				{
					coll.Add(System.Windows.TextDecorations.OverLine);
				}
				if (Baseline)
				{
					coll.Add(System.Windows.TextDecorations.Baseline);
				}

				return coll;
			}
		}
		/// <summary>
		/// Copies all four flags into a new, separate instance.
		/// </summary>
		public TextDecorations Clone()
		{
			return new TextDecorations()
			{
				Underline = Underline, Strikethrough = Strikethrough, Overline = Overline, Baseline = Baseline
			};
		}
	}
}
