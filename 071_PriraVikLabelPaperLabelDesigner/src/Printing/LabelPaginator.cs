/*
 * Turns a label layout and its integration data into printable WPF pages. The constructor prepares
 * the layout once. It works out the page size in device units, drops near-invisible images and
 * replaces rich text and barcodes with rendered images. It then moves PriraVikLabel items to the
 * end of the list and fills every item with values from GetData. PageCount comes from the label
 * files and table rows in the data, and GetPage builds a PageElement for the requested index after
 * writing the page text into placeholder items. The layout passed in is changed in place, so the
 * caller's object holds the converted items afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;
using PriraVik.Label.PaperLabel;
using Point = System.Windows.Point;
using Colors = PriraVik.Label.PaperLabel.Colors;
using Table = PriraVik.Label.PaperLabel.Table;

namespace PriraVik.Label.PaperLabelDesigner.Printing
{
    /// <summary>
    /// Every page shares one prepared layout, and each GetPage call renders it again with a
    /// different page index. Item state such as page text or a table's current page therefore
    /// reflects the last page requested.
    /// </summary>
    public class LabelPaginator : DocumentPaginator
    {
        #region Private Members

        private PaperLabel.PaperLabel _layout = null;
        private IntegrationData _data = null;
        private Size _pageSize;
        /// <summary>
        /// TextItems flagged as page-number placeholders, found once in the constructor; they stay
        /// in the layout and GetPage rewrites their text for each page.
        /// </summary>
        private List<TextItem> _pageNumbers = new List<TextItem>();



        private void Log(string Method, string error, string stackTrace)
        {
        }



        #endregion

        #region Constructor
        public LabelPaginator(PaperLabel.PaperLabel layout, IntegrationData data)
        {
            _layout = layout;
            _data = data;

            List<object> priravikLabels = new List<object>();


            Size actualSize = new Size(1, 1);
            // Page size is the layout's width and height times its DPI, swapped for landscape. For
            // example, a 4 by 6 page at 96 DPI gives 384 by 576 in portrait and 576 by 384 in
            // landscape.
            if (_layout.PageSize.PageOrientation == PageOrientation.Portrait)
            {
                actualSize = new Size(layout.PageSize.Width * layout.PageSize.DPI, layout.PageSize.Height * layout.PageSize.DPI);
            }
            else
            {
                actualSize = new Size(layout.PageSize.Height * layout.PageSize.DPI, layout.PageSize.Width * layout.PageSize.DPI);
            }


            //LETS REMOVE ANY FULLY TRANSPARENT IMAGES
            List<object> removeList = new List<object>();
            // Images whose opacity is in use and below 0.05 are collected first and removed after
            // the loop, because removing from LabelItems while enumerating it would throw.
            foreach (object item in _layout.LabelItems)
            {
                if (item is ImageItem)
                {
                    ImageItem ii = (ImageItem)item;
                    if (ii.isOpacityUsed)
                    {
                        if (ii.DisplayedOpacity < 0.05)
                        {
                            removeList.Add(item);
                        }
                    }
                }
            }
            foreach (object item in removeList)
            {
                _layout.LabelItems.Remove(item);
            }
            //END IMAGE REMOVER


            for (int i = 0; i < _layout.LabelItems.Count; i++)
            {


                //FIRST: CONVERT EVERYTHING TO AN IMAGE!
                if (_layout.LabelItems[i] is RichTextItem)
                {
                    // Rich text is rendered to image bytes and swapped into the same list slot,
                    // keeping copies of its border, colours, position and rotation, and its
                    // nickname; its size becomes the item's maximum width and height. If any step
                    // throws, the RichTextItem stays in place.
                    try
                    {
                        RichTextItem rti = (RichTextItem)_layout.LabelItems[i];
                        rti.IntegrationFields = _data.IntegrationFields;
                        ImageItem imageItem = new ImageItem();
                        imageItem.Border = (Borders)rti.Border.Clone();
                        imageItem.Colors = (Colors)rti.Colors.Clone();
                        imageItem.DisplayedHeight = rti.maxHeight;
                        imageItem.DisplayedWidth = rti.maxWidth;

                        imageItem.ImageBytes = rti.GetImage();

                        imageItem.NickName = rti.NickName;
                        imageItem.Position = (Position)rti.Position.Clone();
                        imageItem.Rotation = (Rotations)rti.Rotation.Clone();

                        _layout.LabelItems[i] = imageItem;

                    }
                    catch (Exception er)
                    {
                        _ = er.Message;
                    }
                }
                else if (_layout.LabelItems[i] is Barcode)
                {
                    // The barcode text is its static text plus its field value, trimmed, and is
                    // set before the image is drawn; the image's pixel size becomes the displayed
                    // size. On failure the Barcode stays in the list and MergeIntegrationData
                    // still fills in its text later.
                    try
                    {

                        Barcode bc = (Barcode)_layout.LabelItems[i];

                        bc.IntegrationFormattedText = bc.StaticText + GetData(bc.IntegrationFieldID);
                        bc.IntegrationFormattedText = bc.IntegrationFormattedText.Trim();

                        ImageItem imageItem = new ImageItem();
                        imageItem.Border = (Borders)bc.Border.Clone();
                        imageItem.Colors = (Colors)bc.Colors.Clone();

                        //GENERATE THE IMAGE
                        using (System.Drawing.Image img = bc.GetImage())
                        {
                            imageItem.DisplayedHeight = (double)img.Height;
                            imageItem.DisplayedWidth = (double)img.Width;



                            using (MemoryStream ms = new MemoryStream())
                            {
                                img.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg); //Note: the SAVE must come first
                                // Only the encoded JPEG bytes are kept on the new item, so nothing
                                // depends on the drawing image after this block.
                                imageItem.ImageBytes = ms.ToArray();
                            }

                            img.Dispose();
                        }


                        imageItem.NickName = bc.NickName;
                        imageItem.Position = (Position)bc.Position.Clone();
                        imageItem.Rotation = (Rotations)bc.Rotation.Clone();

                        _layout.LabelItems[i] = imageItem;

                    }
                    catch (Exception er)
                    {
                        _ = er.Message.ToString();
                    }
                }
                else if (_layout.LabelItems[i] is ImageItem)
                {
                }
                else if (_layout.LabelItems[i] is PriraVikLabel)
                {
                    // Collected rather than converted; these are moved to the end of the list
                    // below.
                    priravikLabels.Add(_layout.LabelItems[i]);
                }
                else if (_layout.LabelItems[i] is Table)
                {
                    //NO operation
                }
                else if (_layout.LabelItems[i] is TextItem)
                {
                    TextItem textItem = (TextItem)_layout.LabelItems[i];
                    // Only placeholders are tracked here; every text item gets its merged text in
                    // MergeIntegrationData.
                    if (textItem.PageNumberPlaceHolder)
                    {
                        _pageNumbers.Add(textItem);
                    }
                }


            }




            //LETS SORT THE LIST AGAIN
            foreach (object item in priravikLabels)
            {
                // Removing and then appending keeps the PriraVikLabel items in their original
                // relative order but places them after every other item.
                _layout.LabelItems.Remove(item);
            }
            _layout.LabelItems.AddRange(priravikLabels);


            //NOW MERGE EVERYTHING DOWN

            foreach (object item in _layout.LabelItems)
            {
                // Runs after conversion, so items already turned into images are handled by the
                // ImageItem branch here.
                MergeIntegrationData(item);
            }

            // Set last; GetPage uses this size to measure and arrange each page.
            PageSize = actualSize;


        }
        #endregion





        public override DocumentPage GetPage(int pageNumber)
        {
            try
            {



                //LET's LOOP THROUGH AND SET THE PAGE STYLE ON EACH FIELD
                foreach (TextItem item in _pageNumbers)
                {


                    // The text uses the 1-based page number and the current PageCount, so index 1
                    // of 3 pages writes " Page 2 of 3", with a leading space, into every
                    // placeholder before the element is built.
                    item.IntegrationFormattedText = " Page " + (pageNumber + 1).ToString() + " of " + this.PageCount;

                }

                // The element gets the shared layout and the index, which it passes to
                // PriraVikLabel and Table items so they choose what to show on this page.
                PageElement element = new PageElement(_layout, pageNumber);


                if (_layout.PageSize.PageOrientation == PageOrientation.Landscape)
                {
                    // The landscape size is set again when page 0 is requested. It matches the
                    // size from the constructor and stays in _pageSize for later pages.
                    if (pageNumber == 0)
                    {
                        this.PageSize = new Size(_layout.PageSize.Height * _layout.PageSize.DPI, _layout.PageSize.Width * _layout.PageSize.DPI);
                    }
                }

                // Measure, Arrange and UpdateLayout lay the element out at the full page size; it
                // is not hosted in a window, so without these steps it would have no layout when
                // printed.
                element.Measure(this.PageSize);
                element.Arrange(new Rect(new Point(0, 0), this.PageSize));
                element.UpdateLayout();



                Rect rect = new Rect(new Point(0, 0), this.PageSize);
                // The bleed box and the content box are both the whole page.
                return new DocumentPage(element, PageSize, rect, rect);
            }
            catch (Exception er)
            {
                // On any failure the details go to Log and null is returned instead of a page.
                string method = this.GetType().ToString() + ".GetPage(int pageNumber)";
                string error = er.Message.ToString();
                string stackTrace = er.StackTrace;
                Log(method, error, stackTrace);
            }
            return null;
        }




        /// <summary>
        /// This method ADDS in any data which needs to go into the page
        /// </summary>
        /// <param name="o"></param>
        private void MergeIntegrationData(object o)
        {
            // Branches are tested in order, so an object matching an earlier type check never
            // reaches a later one. An exception stops work on that item only.
            try
            {
                if (o is Barcode)
                {
                    Barcode bc = (Barcode)o;
                    bc.IntegrationFormattedText = bc.StaticText + GetData(bc.IntegrationFieldID);
                    bc.IntegrationFormattedText = bc.IntegrationFormattedText.Trim();
                }
                else if (o is CheckItem)
                {
                    CheckItem checkItem = (CheckItem)o;
                    string data = "";
                    // An IntegrationFieldId below 0 means no field. With start "Lot", value "A7"
                    // and end "ok" the result is "Lot A7 ok"; with no field it is "Lot  ok",
                    // because only the ends of the whole string are trimmed.
                    if (checkItem.IntegrationFieldId > -1)
                    {
                        data = GetData(checkItem.IntegrationFieldId).Trim();
                    }
                    checkItem.IntegrationFormattedText = checkItem.staticTextStart.Trim() + " " + data + " " + checkItem.staticTextEnd.Trim();
                    checkItem.IntegrationFormattedText = checkItem.IntegrationFormattedText.Trim();
                }
                else if (o is PriraVikLabel)
                {
                    PriraVikLabel label = (PriraVikLabel)o;
                    // Every label file in the data is handed over and the first one is selected;
                    // PageElement later moves CurrentImageNumber to the page index.
                    label.LabelsToRender = _data.LabelFiles.ToArray();
                    label.CurrentImageNumber = 0;
                }
                else if (o is ImageItem)
                {
                    ImageItem iitem = (ImageItem)o;
                    if (iitem.ImageSourceType == ImageType.Integration)
                    {
                        // For integration images the field value is a file path; a missing file
                        // gives empty image bytes instead of an error.
                        string path = GetData(iitem.IntegrationID).Trim();
                        if (System.IO.File.Exists(path))
                        {
                            iitem.ImageBytes = System.IO.File.ReadAllBytes(path);
                        }
                        else
                        {
                            iitem.ImageBytes = new byte[] { };
                        }
                    }
                }
                else if (o is LineItem)
                {
                    //NO OPERATION
                }
                else if (o is OvalItem)
                {
                    //NO OPERATION
                }
                else if (o is PaperLabel.Rectangle)
                {
                    //NO OP.
                }
                else if (o is RichTextItem)
                {
                    RichTextItem rti = (RichTextItem)o;
                    rti.IntegrationFields = _data.IntegrationFields;
                    ImageItem imageItem = new ImageItem();
                    imageItem.Border = (Borders)rti.Border.Clone();
                    imageItem.Colors = (Colors)rti.Colors.Clone();
                    imageItem.DisplayedHeight = rti.maxHeight;
                    imageItem.DisplayedWidth = rti.maxWidth;

                    imageItem.ImageBytes = rti.GetImage();

                    imageItem.NickName = rti.NickName;
                    imageItem.Position = (Position)rti.Position.Clone();
                    imageItem.Rotation = (Rotations)rti.Rotation.Clone();

                    o = imageItem;

                }
                else if (o is Stacked)
                {
                    Stacked s = (Stacked)o;
                    foreach (StackedItem si in s.Items)
                    {
                        // Stacked items are merged recursively, so nested items get the same
                        // treatment as top-level ones.
                        MergeIntegrationData(si.Item);
                    }
                }
                else if (o is Table)
                {
                    Table t = (Table)o;
                    // Only the first TableData with a matching IntegrationID is used. Each row
                    // becomes a string array with trimmed cells, and null cells become empty
                    // strings.
                    var td = _data.TableData.Where(k => t.TableIntegrationID == k.IntegrationID).ToList();
                    if (td.Count > 0)
                    {
                        List<string[]> newData = new List<string[]>();
                        foreach (TableRowData trd in td[0].Data)
                        {
                            List<string> rd = new List<string>();
                            foreach (var item in trd.Items)
                            {
                                if (item == null)
                                {
                                    rd.Add("");
                                }
                                else
                                {
                                    rd.Add(item.ToString().Trim());
                                }
                            }
                            newData.Add(rd.ToArray());
                        }
                        t.IntegrationData = newData.ToArray();
                    }
                }
                else if (o is TextItem)
                {
                    TextItem ti = (TextItem)o;
                    string data = "";
                    // Built the same way as for CheckItem. Page-number placeholders also get this
                    // text, and GetPage overwrites it for each page.
                    if (ti.IntegrationFieldId > -1)
                    {
                        data = GetData(ti.IntegrationFieldId).Trim();
                    }
                    ti.IntegrationFormattedText = ti.staticTextStart.Trim() + " " + data + " " + ti.staticTextEnd.Trim();
                    ti.IntegrationFormattedText = ti.IntegrationFormattedText.Trim();
                }
            }
            catch (Exception er)
            {
                _ = er.Message;
            }
        }




        public override bool IsPageCountValid
        {
            // The count is computed on demand from data already present, so it is reported as
            // ready at once.
            get { return true; }
        }

        private string GetData(int id)
        {
            try
            {
                // Missing data or a missing field list yields an empty string, so items print only
                // their static text.
                if (_data == null)
                {
                    return "";
                }

                if (_data.IntegrationFields == null)
                {
                    return "";
                }

                // The first field whose FieldNumber equals id is used, and a null Value gives an
                // empty string.
                List<IntegrationField> idx = _data.IntegrationFields.Where(k => k.FieldNumber == id).ToList();
                if (idx == null)
                {
                    return "Field not populated in intg.";
                }

                if (idx.Count > 0)
                {
                    if (idx[0].Value == null)
                    {
                        return "";
                    }
                    return idx[0].Value.ToString();

                }
                // When no field has that number, this message is returned and becomes part of the
                // item's printed text.
                return "Field not populated in intg.";
            }
            catch (Exception er)
            {
                er.Message.ToString();
                return "";
            }
        }



        public override int PageCount
        {
            get
            {
                // Each label file counts as a page, and there is at least one page when there are
                // no files.
                int maxPage = _data.LabelFiles.Count;
                if (maxPage == 0)
                {
                    maxPage = 1;
                }

                if (_data.TableData.Count > 0)
                {
                    //compare pages
                    var items = ((List<object>)_layout.LabelItems).Where(m => m.GetType() == typeof(Table)).ToList();
                    // Only items whose type is exactly Table count, not subclasses. Each needs
                    // rows divided by MaxItemsPerPage, rounded up: 23 rows at 10 per page gives 2,
                    // plus 1 for the remainder, so 3 pages. The largest of these counts and the
                    // label-file count is returned.
                    foreach (object o in items)
                    {
                        Table t = (Table)o;
                        var tableDatas = _data.TableData.Where(k => k.IntegrationID == t.TableIntegrationID).ToList();
                        if (tableDatas.Count > 0)
                        {
                            int pageCount = tableDatas[0].Data.Count / t.MaxItemsPerPage;
                            if ((tableDatas[0].Data.Count % t.MaxItemsPerPage) > 0)
                            {
                                pageCount++;
                            }
                            if (pageCount > maxPage)
                            {
                                maxPage = pageCount;
                            }
                        }
                    }
                }


                return maxPage;
            }
        }

        public override Size PageSize
        {
            get
            {
                return _pageSize;
            }
            set
            {
                _pageSize = value;
            }
        }

        /// <summary>
        /// No source document is exposed; the paginator is used on its own.
        /// </summary>
        public override IDocumentPaginatorSource Source
        {
            get { return null; }
        }
    }
}
