/*
 * Keeps the designer's preferences (default printer, grid lines, page size, default font) and
 * stores them as one XML file under the settings path. XmlSerializer reaches them through the
 * IXmlSerializable members, so WriteXml and ReadXml must handle the child objects in the same
 * order. Load copies the values of a deserialized instance into this one.
 */
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using PriraVik.Label.PaperLabel;

namespace PriraVik.Label.PaperLabelDesigner
{
	public class DesignerSettings : IXmlSerializable
	{
		public const string FileName = "PickTicketDesignerSettings.xml";

		public static string FilePath
		{
			get
			{
				return PriraVik.Label.PaperLabel.Paths.SettingPath + "\\" + "PickTicketDesignerSettings.xml";
			}
		}

		public void WriteXml(XmlWriter writer)
		{
			writer.WriteAttributeString("DefaultPrinter", DefaultPrinterName);
			GridLines.WriteXml(writer);
			PageSize.WriteXml(writer);
			DefaultFont.WriteXml(writer);
		}

		public void ReadXml(XmlReader reader)
		{
			// If the element name does not match the name CleanName derives from this type,
			// nothing is read and the constructor defaults remain.
			string str = NameSpaceName.CleanName(GetType());
			if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == str)
			{
				// The printer name is an attribute, so it is read before Read moves into the child
				// elements.
				this.DefaultPrinterName = reader["DefaultPrinter"];
				reader.Read();
				this.GridLines.ReadXml(reader);
				this.PageSize.ReadXml(reader);
				reader.Read();
				this.DefaultFont.ReadXml(reader);
				reader.Read();
			}
		}

		public XmlSchema GetSchema()
		{
			return null;
		}/// <summary>
		/// Name of the Default Printer that will be used to print the label
		/// If blank then the default printer will be assumed
		/// </summary>
		public string DefaultPrinterName { get; set; }
		/// <summary>
		/// Grid Lines settings object
		/// </summary>
		public GridLines GridLines { get; set; }
		/// <summary>
		/// Page Size settings object
		/// </summary>
		public PageSize PageSize { get; set; }
		/// <summary>
		/// Default Font object that will be used when creating new label items
		/// </summary>
		public Fontz DefaultFont { get; set; }


		public DesignerSettings()
		{
			this.GridLines = new GridLines();
			this.GridLines.IsEnabled = true;
			this.PageSize = new PageSize();
			this.DefaultFont = new Fontz();
			// A new PrinterSettings refers to the system default printer, so that becomes the
			// initial choice.
			PrinterSettings printerSettings = new PrinterSettings();
			this.DefaultPrinterName = printerSettings.PrinterName;
		}

		public List<string> PrinterNames
		{
			get 
			{
				List<string> names = new List<string>();
				// Builds a fresh alphabetical copy of the installed printer names on every access.
				foreach (string names2 in PrinterSettings.InstalledPrinters)
				{
					names.Add(names2);
				}
				names.Sort();
				return names;
			}
		}

		public void Save()
		{
			XmlSerializer serializer = new XmlSerializer(typeof(DesignerSettings));
			// StreamWriter creates or overwrites the file, and the serializer calls WriteXml for
			// the content.
			using (TextWriter textWriter = new StreamWriter(DesignerSettings.FilePath))
			{
				serializer.Serialize(textWriter, this);
			}
			serializer = null;
		}

		public bool Load()
		{
			bool success = false;
			if (File.Exists(FilePath))
			{
				XmlSerializer serializer = new XmlSerializer(typeof(DesignerSettings));
				using (FileStream fs = new FileStream(FilePath, FileMode.Open))
				{
					// Deserialize builds a new instance, so its constructor defaults apply before
					// ReadXml overwrites them.
					DesignerSettings loadedSettings = (DesignerSettings)serializer.Deserialize(fs);
					this.DefaultFont = (Fontz)loadedSettings.DefaultFont.Clone();
					this.DefaultPrinterName = loadedSettings.DefaultPrinterName;
					// GridLines is updated field by field, so the existing GridLines object is
					// kept; the font and page size are replaced by the results of Clone.
					this.GridLines.IsEnabled = loadedSettings.GridLines.IsEnabled;
					this.GridLines.Size = loadedSettings.GridLines.Size;
					this.PageSize = (PageSize)loadedSettings.PageSize.Clone();
					success = true;
				}
			}
			return success;
		}
	}
}
