/*
 * Measures and formats text for the printing code. FormatText turns a string and a Fontz into a
 * WPF FormattedText. GetText and ColumnLength estimate how wide a column must be from its longest
 * cell, using a run of W's as that many wide characters.
 */
using System;
using System.Linq;
using System.Windows.Media;
using System.Windows;
using System.Data;
namespace PriraVik.DataHelper.Printing
{   
	public static class Text
	{
		public static FormattedText FormatText(string sText, Fontz f)
		{
			
			SolidColorBrush color = new SolidColorBrush(f.Color);
			// Leading and trailing spaces are trimmed, so they are never drawn and never count
			// toward the measured width.
			sText = sText.Trim();
			FormattedText text = new FormattedText(
									sText, 
									System.Globalization.CultureInfo.CurrentCulture,
									FlowDirection.LeftToRight, 
									f.typeface, 
									f.size, 
									f.Brush);
			text.SetTextDecorations(f.Decorations.FormattedDecorations);
			return text;
		}
		public static string GetText(string ColumnName, DataTable dt)
		{
			
			// Length starts at 5, so a column is sized as at least five W's. Dates use the same
			// formats PageElement prints, and other values use their trimmed ToString. Example: a
			// longest value Hello world gives 11 W's.
			if (dt.Columns.Contains(ColumnName))
			{
				int length = 5;
				foreach (DataRow row in dt.Rows)
				{
					string cellText = "";
					object o = row[ColumnName];
					if (o is DateTime)
					{
						DateTime d = (DateTime)o;
						if (d.Hour == 0 & d.Minute == 0)
						{
							cellText = d.ToString("MM.dd.yyyy");
						}
						else
						{
							cellText = d.ToString("MM.dd.yyyy HH:mm");
						}
					}
					else
					{
						cellText = o.ToString().Trim();
					}

					if (cellText.Length > length)
					{
						length = cellText.Length;
					}

				}
				string s = "";
				for (int i = 0; i < length; i++)
				{
					s += "W";
				}
				return s;
			}
			// An unknown column gives seven W's.
			return "WWWWWWW";
		}
		public static double ColumnLength(string ColumnName, DataTable dt, Fontz f)
		{

			if (dt.Columns.Contains(ColumnName))
			{
				int length = 5;
				foreach (DataRow row in dt.Rows)
				{
					string cellText = "";
					object o = row[ColumnName];
					if (o is DateTime)
					{
						DateTime d = (DateTime)o;
						if (d.Hour == 0 & d.Minute == 0)
						{
							cellText = d.ToString("MM.dd.yyyy");
						}
						else
						{
							cellText = d.ToString("MM.dd.yyyy HH:mm");
						}
					}
					else
					{
						cellText = o.ToString().Trim();
					}

					if (cellText.Length > length)
					{
						length = cellText.Length;
					}

				}
				string s = "";
				for (int i = 0; i < length; i++)
				{
					s += "W";
				}
				FormattedText text = FormatText(s, f);
				return text.Width;
			}
			// An unknown column is sized as six W's in the given font.
			return Text.FormatText("WWWWWW", f).Width;
		}
	}
}
