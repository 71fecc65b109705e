/*
 * Window that shows an XPS file: setting FileName opens it read-only and shows its fixed document
 * sequence in doc, while a missing path leaves the view unchanged.
 */
using System.IO;
using System.Windows;

namespace PriraVik.Label.PaperLabelPrinter
{
	public partial class XPSViewer : Window
	{
		public string FileName
		{
			set
			{
				if (File.Exists(value))
				{
					System.Windows.Xps.Packaging.XpsDocument xpsDocument = new System.Windows.Xps.Packaging.XpsDocument(value, FileAccess.Read);
					doc.Document = xpsDocument.GetFixedDocumentSequence();
				}
			}
		}

		public XPSViewer()
		{
			InitializeComponent();
		}
	}
}
