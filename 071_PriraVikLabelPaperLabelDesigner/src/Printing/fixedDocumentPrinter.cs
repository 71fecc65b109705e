/*
 * Builds a one-page WPF FixedDocument sized from a label profile and writes it to an XPS file in
 * the temp folder. Create first sets the page size from the profile's width and height multiplied
 * by DPI, swapping them for non-vertical orientation. It then loads the printing template
 * dictionaries into a local ResourceDictionary. For each Table item it fills IntegrationData from
 * the matching table data and adds a generated DataGrid to the page. The page is measured and
 * arranged, wrapped in PageContent, serialized, and the elapsed time is written to time.txt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PriraVik.Label.PaperLabel;
using PriraVik.Label.PaperLabelDesigner.Properties;
using System.Drawing.Printing;
using System.Printing;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using System.Windows.Xps.Serialization;
using System.IO;
using System.Windows.Markup;
using System.Windows;


namespace PriraVik.Label.PaperLabelDesigner.Printing
{
    public class fixedDocumentPrinter
    {
        /// <summary>
        /// Must run on an STA thread, since WPF elements are created here. The profile supplies the
        /// page size and items, and data supplies table rows matched by integration ID.
        /// </summary>
        public void Create(IntegrationData data, PriraVik.Label.PaperLabel.PaperLabel profile)
        {
            DateTime startDate = DateTime.Now;
            // Create a FixedDocument
            FixedDocument doc = new FixedDocument();

            // Example: Width 4, Height 6, DPI 96 gives 384x576 when vertical and 576x384
            // otherwise.
            if (profile.PageSize.PageOrientation == PriraVik.Label.PaperLabel.PageOrientation.Vertical)
            {
                doc.DocumentPaginator.PageSize = new Size(profile.PageSize.Width * profile.PageSize.DPI, profile.PageSize.Height * profile.PageSize.DPI);
            }
            else
            {
                doc.DocumentPaginator.PageSize = new Size(profile.PageSize.Height * profile.PageSize.DPI, profile.PageSize.Width * profile.PageSize.DPI);
            }

            // Create a FixedPage which represents one page of our document
            FixedPage fixedPage = new FixedPage();


            // The page takes the paginator's size, so the Measure and Arrange calls below use the
            // same box.
            fixedPage.Width = doc.DocumentPaginator.PageSize.Width;
            fixedPage.Height = doc.DocumentPaginator.PageSize.Height;

            var an = Assembly.GetExecutingAssembly().GetName();
            string addr = String.Concat(an.Name, ";v", an.Version, ";component;");
            // An absolute pack URI into this application's component folder; each dictionary file
            // name is appended to it.
            string iamgesPath = @"pack://application:,,,/PriraVik.Label.PaperLabelDesigner;component/Views/Printing/DataTemplates/";

            List<Uri> templateDicts = new List<Uri>();
            templateDicts.Add(new Uri(iamgesPath + @"LineItemPrintingDataTemplate.xaml", UriKind.Absolute));
            templateDicts.Add(new Uri(iamgesPath + @"RectangleItemPrintingDataTemplate.xaml", UriKind.Absolute));
            templateDicts.Add(new Uri(iamgesPath + @"OvalItemPrintingDataTemplate.xaml", UriKind.Absolute));
            templateDicts.Add(new Uri(iamgesPath + @"ImageItemPrintingDataTemplate.xaml", UriKind.Absolute));
            templateDicts.Add(new Uri(iamgesPath + @"RichTextPrintingDataTemplate.xaml", UriKind.Absolute));
            templateDicts.Add(new Uri(iamgesPath + @"TextItemPrintingDataTemplate.xaml", UriKind.Absolute));
            templateDicts.Add(new Uri(iamgesPath + @"CheckItemPrintingDataTemplate.xaml", UriKind.Absolute));
            templateDicts.Add(new Uri(iamgesPath + @"BarCodeItemPrintingDataTemplate.xaml", UriKind.Absolute));
            templateDicts.Add(new Uri(iamgesPath + @"PriraVikLabelItemPrintingTemplate.xaml", UriKind.Absolute));
            templateDicts.Add(new Uri(iamgesPath + @"TableHeaderItemDataTemplate.xaml", UriKind.Absolute));
            templateDicts.Add(new Uri(iamgesPath + @"TablePrintingDataTemplate.xaml", UriKind.Absolute));
            templateDicts.Add(new Uri(iamgesPath + @"TableColumnItemPrintingDataTemplate.xaml", UriKind.Absolute));
            templateDicts.Add(new Uri(iamgesPath + @"StackedItemPrintingDataTemplate.xaml", UriKind.Absolute));
            templateDicts.Add(new Uri(iamgesPath + @"BlankItemTemplate.xaml", UriKind.Absolute));

            ResourceDictionary rd = new ResourceDictionary();
            // The try wraps the whole loop, because setting Source loads the XAML at once. A
            // dictionary that fails to load stops the remaining ones from being added, and the
            // exception is discarded.
            try
            {
                foreach (var uri in templateDicts)
                {
                    var resource = new ResourceDictionary();
                    resource.Source = uri;
                    rd.MergedDictionaries.Add(resource);
                }
            }
            catch (Exception ex)
            { ex.Message.ToString(); }

            // This is an exact type comparison, so subclasses of Table are not selected.
            foreach (var o in profile.LabelItems.Where(k => k.GetType() == typeof(PriraVik.Label.PaperLabel.Table)))
            {
                var item = (PriraVik.Label.PaperLabel.Table)o;
                // Only the first matching table data set is used. With no match, the item's
                // IntegrationData is left as it was.
                var tdata = data.TableData.Where(k => item.TableIntegrationID == k.IntegrationID).ToList();
                if (tdata.Count > 0)
                {
                    List<string[]> rows = new List<string[]>();
                    foreach (var r in tdata[0].Data)
                    {
                        List<string> row = new List<string>();
                        foreach (var col in r.Items)
                        {
                            // Null cells become empty strings and all other cells are trimmed
                            // text, so " 12 " becomes "12".
                            if (col == null)
                                row.Add("");
                            else
                                row.Add(col.ToString().Trim());
                        }
                        rows.Add(row.ToArray());
                    }
                    item.IntegrationData = rows.ToArray();
                }

                #region TestingDataGrid

                // Builds 100 rows of 10 cells each, with text such as "Row 3: 7".
                List<string[]> rows2 = new List<string[]>();
                for (int r = 0; r < 100; r++)
                {
                    List<string> row = new List<string>();
                    for (int c = 0; c < 10; c++)
                    {
                        row.Add("Row " + r + ": " + c.ToString());
                    }
                    rows2.Add(row.ToArray());
                }

                // Ten columns 100 units wide, headed "Col : 0" through "Col : 9"; each generated
                // row is added as a string array item.
                DataGrid dg = new DataGrid();
                for (int c = 0; c < 10; c++)
                {

                    DataGridTextColumn dgc = new DataGridTextColumn();
                    dgc.Header = "Col : " + c;
                    dgc.Width = 100d;
                    dg.Columns.Add(dgc);
                }
                foreach (var r in rows2)
                {
                    dg.Items.Add(r);
                }
                // Each table item adds its own grid at the same 50,50 position on the page.
                FixedPage.SetLeft(dg, 50d);
                FixedPage.SetTop(dg, 50d);

                fixedPage.Children.Add(dg);
                #endregion
            }


            // Must layout the label like this in order to get the correct positions on the printer.
            Size pageSize = new Size(fixedPage.Width, fixedPage.Height);
            // The page is not hosted in a displayed window, so layout is run explicitly before the
            // page is serialized.
            fixedPage.Measure(pageSize);
            fixedPage.Arrange(new Rect(new System.Windows.Point(), pageSize));
            fixedPage.UpdateLayout();

            PageContent pageContent = new PageContent();
            ((IAddChild)pageContent).AddChild(fixedPage);
            // The document has one page, which holds every element added above.
            doc.Pages.Add(pageContent);

            // The name uses the time of day down to five fractional-second digits, so each call
            // normally gets its own file.
            string fileName = Path.Combine(Path.GetTempPath(), "temp_" + DateTime.Now.ToString("HHmmssfffff") + ".xps");

            XpsDocument xpsd = new XpsDocument(fileName, System.IO.FileAccess.ReadWrite);
            XpsDocumentWriter xw = XpsDocument.CreateXpsDocumentWriter(xpsd);
            xw.Write(doc);
            // Closing the package flushes the written document to disk.
            xpsd.Close();
            TimeSpan t = DateTime.Now.Subtract(startDate);
            // Seconds and Milliseconds are components of the span, while Ticks is its total. For
            // example, 1.25 s writes 01:250:12500000, and a span past one minute drops the minutes
            // from the first field.
            File.WriteAllText(Path.Combine(Path.GetTempPath(), "time.txt"), "ss:mmm.tttt\n" + t.Seconds.ToString("00") + ":" + t.Milliseconds.ToString("000") + ":" + t.Ticks.ToString());
        }
    }
}
