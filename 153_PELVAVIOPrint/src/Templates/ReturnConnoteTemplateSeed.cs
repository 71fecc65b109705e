/*
 * Builds, in memory, the layout of a two-copy return consignment note. Each label, data field,
 * rule, box, logo circle and barcode is one TemplateElement with its own fixed position, and most
 * text elements also carry a font. BuildReturnConnoteTemplateSeed is the entry point: it fills the
 * PrintTemplate it is given, calls one private builder per page region, and appends each returned
 * list to Body. Two further builders return Copy objects that hold the elements differing between
 * copy 1 and copy 2. The builders share no state, so the only order that matters is that Body and
 * the copy list are created before anything is added to them.
 */
using System.Collections.Generic;

using PELVAVIO.Shipping.BusinessObjects.Print.Template;
using PELVAVIO.Shipping.BusinessObjects.Print;
using ElementType = PELVAVIO.Shipping.BusinessObjects.Print.Template.ElementType;

namespace PELVAVIO.Print.Templates
{
    /// <summary>
    /// Has no fields. Every builder creates new lists and elements on each call, so one instance
    /// can seed any number of templates, and repeated calls give equal but separate objects.
    /// </summary>
    internal class ReturnConnoteTemplateSeed
    {
        /// <summary>
        /// Overwrites the template's name, description, document type settings, size, print
        /// direction, Body and copy settings, so anything pt held in those members is replaced
        /// rather than merged. pt must not be null, because it is dereferenced on the first line.
        /// It is passed by ref, but the method never assigns pt itself; only its members change.
        /// </summary>
        internal void BuildReturnConnoteTemplateSeed(ref PrintTemplate pt)
        {
            pt.Name = "ReturnConNote";
            pt.Description = "Consignment Note for Return PELVAVIO Shipments";
            // The template is tagged BASE with RETURNCONNOTE as its document type, and NONE in the
            // base document type slot. The three settings are written into the DocumentTypes
            // object that pt already holds, so that object has to be in place before this method
            // runs.
            pt.DocumentTypes.TemplateType = TemplateType.BASE;
            pt.DocumentTypes.DocumentType = DocumentType.RETURNCONNOTE;
            pt.DocumentTypes.BaseDocumentType = DocumentType.NONE;
            // 210 by 297 is the A4 size in millimetres. The element coordinates below are on a
            // much larger scale, with X up to 1690 and Y up to 1915, so they cannot be compared
            // directly with this pair.
            pt.Dimensions = new Dimensions { Width = 210, Height = 297 };
            pt.PrintDirection = PrintDirectionType.TopFirst;

            // A new list replaces any existing Body, so calling this method twice on the same
            // template gives one set of elements, not two.
            pt.Body = new List<TemplateElement>();

            // Each builder returns a list whose elements carry absolute coordinates, and AddRange
            // appends the lists in call order. The order of these calls therefore decides only
            // where elements sit within Body, with the logo first and the return instructions
            // last. No position depends on an earlier element.
            pt.Body.AddRange(BuildLogo());
            pt.Body.AddRange(BuildBorder());
            pt.Body.AddRange(BuildTopRightCorner());
            // Sections 1 to 4 are added first and fill the left column, where header bars span X
            // 29 to 849. Sections A to E follow in the right column, where bars span X 859 to
            // 1679. The 10-unit gap between 849 and 859 separates the two columns.
            pt.Body.AddRange(BuildCollectionAddress());
            pt.Body.AddRange(BuildReceiverAddress());
            pt.Body.AddRange(BuildGoods());
            pt.Body.AddRange(BuildServices());
            pt.Body.AddRange(BuildDeliveryAddress());
            pt.Body.AddRange(BuildDutiableDetails());
            pt.Body.AddRange(BuildInstructionsAndReference());
            pt.Body.AddRange(BuildInvoiceReceiver());
            // Everything from these two calls lies below the bordered main form, which ends at Y
            // 910. That covers the large return title at Y 1110 down to the bottom rule at Y 1915.
            pt.Body.AddRange(BuildReturnPDF417());
            pt.Body.AddRange(BuildReturnInstructions());

            // NumberOfCopies is set to 2, and exactly two Copy entries follow, with Index 1 and
            // Index 2, added in that order. Nothing in this code keeps the count and the list in
            // step, so adding or removing a copy builder means changing both by hand.
            pt.CopyDifferences = new CopyDifferences { NumberOfCopies = 2 };
            pt.CopyDifferences.Copies = new List<Copy>();
            pt.CopyDifferences.Copies.Add(BuildCopy1());
            pt.CopyDifferences.Copies.Add(BuildCopy2());
        }

        /// <summary>
        /// Returns the elements that only copy 1 carries: the invoice currency and value rows, plus
        /// two small labels in the right-hand box of section E. The invoice rows at Y 474 and 496
        /// continue the section B layout, whose tax-number row is at Y 452, in 22-unit steps. On
        /// copy 2 those two rows hold nothing.
        /// </summary>
        private Copy BuildCopy1()
        {
            // Index 1 marks these elements as the first copy's, and BuildCopy2 uses Index 2, so
            // each copy's list can be told apart.
            Copy c = new Copy { Index = 1 };

            c.Elements = new List<TemplateElement>();

            #region Invoice Value of Dutiables
            // Heading for the invoice rows, at the right column's label X of 859. It sits one
            // 22-unit row below the tax number at Y 452 and one row above the currency and value
            // row at 496.
            c.Elements.Add(new TemplateElement
            {
                Name = "litInvoiceValueTitle",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "Invoice Value of Dutiables",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 859,
                StartingPositionY = 474,
                Font = TemplateFontType.Arial_8_Regular
            });
            #endregion
            #region Invoice Currency
            // Static label for the currency. It shares Y 496 with the CURRENCY key at X 1050, so
            // the two read as one label and value pair.
            c.Elements.Add(new TemplateElement
            {
                Name = "litInvoiceCurrency",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "Currency :",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 859,
                StartingPositionY = 496,
                Font = TemplateFontType.Arial_8_Regular
            });

            // Tagged VariableText rather than StaticText, so the upper-case string CURRENCY is a
            // key, not text to print as it stands. It sits 191 units right of its label's start.
            c.Elements.Add(new TemplateElement
            {
                Name = "varInvoiceCurrency",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "CURRENCY",
                            TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 1050,
                StartingPositionY = 496,
                Font = TemplateFontType.Arial_8_Regular
            });
            #endregion
            #region Invoice Value

            // Second pair on the same Y 496 row. The row reads, left to right: currency label at
            // 859, currency key at 1050, value label at 1347 and value key at 1434.
            c.Elements.Add(new TemplateElement
            {
                Name = "litInvoiceValue",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "Value :",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 1347,
                StartingPositionY = 496,
                Font = TemplateFontType.Arial_8_Regular
            });

            // The GOODSVALUE key starts 87 units after its label at 1347, which leaves room for
            // the short "Value :" text at Arial_8_Regular.
            c.Elements.Add(new TemplateElement
            {
                Name = "varInvoiceValue",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "GOODSVALUE",
                            TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 1434,
                StartingPositionY = 496,
                Font = TemplateFontType.Arial_8_Regular
            });
            #endregion
            #region Custom's
            // Placed at X 1390, Y 817, inside section E's right box, which is drawn from X 1375 to
            // 1680 and Y 762 to 867. That is 15 units in from the box's left edge, and the label
            // uses the smaller Arial_7_Regular font.
            c.Elements.Add(new TemplateElement
            {
                Name = "litCustoms",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "CUSTOM'S",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 1390,
                StartingPositionY = 817,
                Font = TemplateFontType.Arial_7_Regular
            });
            #endregion
            #region Copy
            // Y 862 is 5 units above the right box's bottom line at 867. It is also the Y of the
            // date and time prompt in the left box, so the two boxes end on the same text row.
            c.Elements.Add(new TemplateElement
            {
                Name = "litCopy",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "COPY",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 1390,
                StartingPositionY = 862,
                Font = TemplateFontType.Arial_7_Regular
            });
            #endregion

            return c;
        }

        /// <summary>
        /// Returns copy 2's elements: two labels at exactly the coordinates copy 1 uses for its
        /// CUSTOM'S and COPY labels, so each copy shows its own pair of words in the same box. Copy
        /// 2 adds no invoice rows, so the section B rows at Y 474 and 496 stay empty on it.
        /// </summary>
        private Copy BuildCopy2()
        {
            // Index 2 pairs this list with the second copy. It must stay distinct from
            // BuildCopy1's Index 1.
            Copy c = new Copy { Index = 2 };

            c.Elements = new List<TemplateElement>();

            #region PELVAVIO Data
            // Same X 1390, Y 817 and Arial_7_Regular font as copy 1's CUSTOM'S label. Moving
            // either label without the other would make the two copies differ in layout as well as
            // in wording.
            c.Elements.Add(new TemplateElement
            {
                Name = "litPELVAVIOData",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "PELVAVIO Data",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 1390,
                StartingPositionY = 817,
                Font = TemplateFontType.Arial_7_Regular
            });
            #endregion
            #region Entry Copy
            // Matches copy 1's COPY label at X 1390, Y 862, on the bottom text row of section E's
            // right box.
            c.Elements.Add(new TemplateElement
            {
                Name = "litEntryCopy",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "Entry Copy",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 1390,
                StartingPositionY = 862,
                Font = TemplateFontType.Arial_7_Regular
            });
            #endregion

            return c;
        }

        /// <summary>
        /// Builds the instruction text under the return barcode area as separate one-line Text
        /// elements. Each element is placed at a single X and Y point, and the wording is broken
        /// into lines by hand. Lines within a paragraph are 30 units apart and paragraphs 60 apart:
        /// for example 1610, 1640 and 1670, then 1730 for the next paragraph.
        /// </summary>
        private List<TemplateElement> BuildReturnInstructions()
        {
            List<TemplateElement> l = new List<TemplateElement>();

            #region RETURN PELVAVIO INSTRUCTIONS

            // Title of the instruction block, at the left margin X 32 used throughout the return
            // part. Its Y of 1550 is 60 units above the first instruction line at 1610.
            l.Add(new TemplateElement
            {
                Name = "litReturnInstructionsTitle",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "RETURN PELVAVIO INSTRUCTIONS",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 32,
                StartingPositionY = 1550,
                Font = TemplateFontType.Arial_8_Regular
            });

            // A Line element takes its extent from the start and ending points, so Width 3 is
            // separate from the 418-unit length from X 32 to 450. It sits at Y 1552, 2 units below
            // the title's Y, and has no Values or Font.
            l.Add(new TemplateElement
            {
                Name = "lineReturnInstructionsTitle",
                ElementType = ElementType.Line,
                StartingPositionX = 32,
                StartingPositionY = 1552,
                EndingPositionX = 450,
                EndingPositionY = 1552,
                Width = 3
            });
            #endregion

            #region Return details

            // Every instruction line below carries the same Name, litReturnInstructions, so Name
            // alone cannot single out one line in this list. The lines differ only in their text
            // and Y position.
            l.Add(new TemplateElement
            {
                Name = "litReturnInstructions",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        // The wording is split across elements at fixed points, and nothing in
                        // this code wraps or measures text. Editing a sentence therefore means
                        // checking that each line still fits and rebalancing the neighbouring
                        // lines by hand.
                        Value = "We have been assigned to arrange the transport of a consignment from you.  Please prepare",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 32,
                StartingPositionY = 1610,
                Font = TemplateFontType.Arial_8_Regular
            });

            // Second line of the first paragraph, at Y 1640, 30 below the first.
            l.Add(new TemplateElement
            {
                Name = "litReturnInstructions",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "your shipment by placing the PELVAVIO label on the piece(s).  You need to contact your local PELVAVIO",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 32,
                StartingPositionY = 1640,
                Font = TemplateFontType.Arial_8_Regular
            });

            // Last line of the first paragraph, at Y 1670. The next paragraph starts 60 lower, at
            // 1730.
            l.Add(new TemplateElement
            {
                Name = "litReturnInstructions",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "to arrange collection.",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 32,
                StartingPositionY = 1670,
                Font = TemplateFontType.Arial_8_Regular
            });

            // Y 1730 leaves a 60-unit gap after 1670, twice the spacing used inside a paragraph,
            // which is what sets this text apart as a new paragraph.
            l.Add(new TemplateElement
            {
                Name = "litReturnInstructions",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "If your shipment(s) are customs controlled, you must also provide an invoice (with appropriate",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 32,
                StartingPositionY = 1730,
                Font = TemplateFontType.Arial_8_Regular
            });

            // Closes the second paragraph at Y 1760, 30 below 1730.
            l.Add(new TemplateElement
            {
                Name = "litReturnInstructions",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "number of copies for the country you are shipping to) and hand over to the PELVAVIO Driver.",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 32,
                StartingPositionY = 1760,
                Font = TemplateFontType.Arial_8_Regular
            });

            // Starts the closing paragraph at Y 1820, again 60 units after the previous
            // paragraph's last line at 1760.
            l.Add(new TemplateElement
            {
                Name = "litReturnInstructions",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "Thank you in advance for your cooperation,",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 32,
                StartingPositionY = 1820,
                Font = TemplateFontType.Arial_8_Regular
            });

            // Follows the closing line at the usual 30-unit step, at Y 1850.
            l.Add(new TemplateElement
            {
                Name = "litReturnInstructions",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "PELVAVIO",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 32,
                StartingPositionY = 1850,
                Font = TemplateFontType.Arial_8_Regular
            });

            // The terms line follows another 60-unit gap, at Y 1910, and sits 5 units above the
            // bottom rule at 1915. It is the lowest text in the template.
            l.Add(new TemplateElement
            {
                Name = "litReturnInstructions",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "Terms and Conditions apply - as per http://www.carrier.example website",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 32,
                StartingPositionY = 1910,
                Font = TemplateFontType.Arial_8_Regular
            });
            #endregion

            #region Bottom line

            // Bottom rule from X 32 to 1680 at Y 1915, 3 wide like the title underline. It is the
            // lowest element in the template and closes the return part, which has no border of
            // its own.
            l.Add(new TemplateElement
            {
                Name = "lineBottom",
                ElementType = ElementType.Line,
                StartingPositionX = 32,
                StartingPositionY = 1915,
                EndingPositionX = 1680,
                EndingPositionY = 1915,
                Width = 3
            });
            #endregion

            return l;
        }

        /// <summary>
        /// Builds the return header band: a large title, a reversed caption bar, the PDF417
        /// barcode, a dashed row and two fold labels. Together they sit from Y 1110 to 1260, plus
        /// the barcode's height, all below the bordered main form.
        /// </summary>
        private List<TemplateElement> BuildReturnPDF417()
        {
            List<TemplateElement> l = new List<TemplateElement>();

            #region RETURN
            // Arial_24_Bold is the largest font in the template; every other text uses a 7, 8 or
            // 10 point Arial. The title starts at X 60, level with the caption bar below it.
            l.Add(new TemplateElement
            {
                Name = "litReturn",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "RETURN",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 60,
                StartingPositionY = 1110,
                Font = TemplateFontType.Arial_24_Bold
            });
            #endregion

            #region Scan Barcode Area
            // A Combined element pairs a caption with a Rectangle and sets PrintReversed, the same
            // pattern every section header uses. The caption sits 3 units right of the bar's left
            // edge (63 against 60) and 2 units above its top (1150 against 1152). The bar spans X
            // 60 to 775 and is 35 high.
            l.Add(new TemplateElement
            {
                Name = "cmbScanBarcode",
                ElementType = ElementType.Combined,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "Scan this barcode PDF for PELVAVIO consignment details",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 63,
                StartingPositionY = 1150,
                PrintReversed = true,
                Font = TemplateFontType.Arial_8_Regular,
                Rectangle = new TemplateRectangle
                {
                    StartingPositionX = 60,
                    StartingPositionY = 1152,
                    Width = 715,
                    Height = 35
                }
            });
            #endregion

            #region PDF417

            // The PDF417 barcode is 700 by 250 from X 859, so it spans X 859 to 1559, right of the
            // caption bar, which ends at 775. Its single value, PDF417BARCODE, is tagged
            // VariableText, and a barcode takes no Font.
            l.Add(new TemplateElement
            {
                Name = "barcodePDF417",
                ElementType = ElementType.Barcode_PDF417,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "PDF417BARCODE",
                            TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 859,
                StartingPositionY = 1190,
                Width = 700,
                Height = 250
            });
            #endregion

            #region Dotted Line

            // Although its name suggests a line, this element is Text: groups of underscores
            // separated by spaces, printed in Arial_8_Regular from X 32 at Y 1220. Its length
            // therefore comes from the string and the font, not from an ending position as a
            // Line's would.
            l.Add(new TemplateElement
            {
                Name = "lineDottedLine",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "____  ____  ____  ____  ____  ____  ____  ____  ____  ____  ____  ____  ____  ____  ____  ____  ____  ____  ____  ____  ",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 32,
                StartingPositionY = 1220,
                Font = TemplateFontType.Arial_8_Regular
            });
            #endregion

            #region Fold Here
            // The first of two identical FOLD HERE labels. Both share this Name and Y 1260, 40
            // units below the dashed row, and sit at X 450 and 1050.
            l.Add(new TemplateElement
            {
                Name = "litFoldHere",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "FOLD HERE",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 450,
                StartingPositionY = 1260,
                Font = TemplateFontType.Arial_8_Regular
            });

            // The second fold label, 600 units to the right of the first at X 1050.
            l.Add(new TemplateElement
            {
                Name = "litFoldHere",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "FOLD HERE",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 1050,
                StartingPositionY = 1260,
                Font = TemplateFontType.Arial_8_Regular
            });
            #endregion

            return l;
        }

        /// <summary>
        /// Builds section E: its header bar, the receiver account text, two boxes drawn from four
        /// lines each, the receipt prompts inside the left box, and one info line under the boxes.
        /// </summary>
        private List<TemplateElement> BuildInvoiceReceiver()
        {
            List<TemplateElement> l = new List<TemplateElement>();

            #region Invoice Receiver

            // Same header pattern as the other right-column sections: a bar 820 wide and 35 high
            // from X 859, with its caption 3 units right of and 3 units above the bar's top-left
            // corner (862, 726 against 859, 729). The E bar's top at 729 is 59 units below D's bar
            // at 670.
            l.Add(new TemplateElement
            {
                Name = "cmbInvoiceReceiver",
                ElementType = ElementType.Combined,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "E.  Invoice Receiver (Receiver's Account Number)",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 862,
                StartingPositionY = 726,
                PrintReversed = true,
                Font = TemplateFontType.Arial_10_Regular,
                Rectangle = new TemplateRectangle
                {
                    StartingPositionX = 859,
                    StartingPositionY = 729,
                    Width = 820,
                    Height = 35
                }
            });

            // Tagged ExtendedText rather than VariableText, with a mixed-case key. The other
            // ExtendedText keys here (DangerousGoods, Payer, HarmonizedCode, ToolboxInfo and
            // LMFInfo) are mixed-case too, while every VariableText key is upper-case. Its Y 757
            // is 5 units above the boxes' top line at 762.
            l.Add(new TemplateElement
            {
                Name = "extReceiverAccountNumber",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "ReceiverAccount",
                            TextType = TextType.ExtendedText
                    }
                },
                StartingPositionX = 859,
                StartingPositionY = 757,
                Font = TemplateFontType.Arial_8_Regular
            });

            #endregion

            #region Invoice Receiver Box

            // Box 1 is four 2-wide lines meeting at the corners (859,762), (1360,762), (859,867)
            // and (1360,867), a 501 by 105 frame. Each corner value appears in two lines, so
            // moving the box means changing it in all four, or the edges stop meeting.
            l.Add(new TemplateElement
            {
                Name = "lineBox1_1H",
                ElementType = ElementType.Line,
                StartingPositionX = 859,
                StartingPositionY = 762,
                EndingPositionX = 1360,
                EndingPositionY = 762,
                Width = 2
            });

            // Bottom edge of box 1 at Y 867. The receipt prompts inside the box stop at 862, 5
            // units above it.
            l.Add(new TemplateElement
            {
                Name = "lineBox1_2H",
                ElementType = ElementType.Line,
                StartingPositionX = 859,
                StartingPositionY = 867,
                EndingPositionX = 1360,
                EndingPositionY = 867,
                Width = 2
            });

            // Left edge of box 1 at X 859, the same X as the right column's labels and section
            // bars, so the box lines up with the column's left margin.
            l.Add(new TemplateElement
            {
                Name = "lineBox1_1V",
                ElementType = ElementType.Line,
                StartingPositionX = 859,
                StartingPositionY = 762,
                EndingPositionX = 859,
                EndingPositionY = 867,
                Width = 2
            });

            // Right edge of box 1 at X 1360. Box 2 starts 15 units further right, at 1375.
            l.Add(new TemplateElement
            {
                Name = "lineBox1_2V",
                ElementType = ElementType.Line,
                StartingPositionX = 1360,
                StartingPositionY = 762,
                EndingPositionX = 1360,
                EndingPositionY = 867,
                Width = 2
            });

            // Box 2 repeats the four-line pattern from X 1375 to 1680, a 305 by 105 frame. It
            // shares box 1's Y 762 to 867, so the tops and bottoms of the two boxes line up. The
            // per-copy labels at X 1390 sit inside this box.
            l.Add(new TemplateElement
            {
                Name = "lineBox2_1H",
                ElementType = ElementType.Line,
                StartingPositionX = 1375,
                StartingPositionY = 762,
                EndingPositionX = 1680,
                EndingPositionY = 762,
                Width = 2
            });

            // Bottom edge of box 2 at Y 867, matching box 1's bottom edge.
            l.Add(new TemplateElement
            {
                Name = "lineBox2_2H",
                ElementType = ElementType.Line,
                StartingPositionX = 1375,
                StartingPositionY = 867,
                EndingPositionX = 1680,
                EndingPositionY = 867,
                Width = 2
            });

            // Left edge of box 2 at X 1375. The copy labels start 15 units to its right.
            l.Add(new TemplateElement
            {
                Name = "lineBox2_1V",
                ElementType = ElementType.Line,
                StartingPositionX = 1375,
                StartingPositionY = 762,
                EndingPositionX = 1375,
                EndingPositionY = 867,
                Width = 2
            });

            // Right edge of box 2 at X 1680, 1 unit past the section bars' right end at 1679 and
            // 10 units inside the border at 1690.
            l.Add(new TemplateElement
            {
                Name = "lineBox2_2V",
                ElementType = ElementType.Line,
                StartingPositionX = 1680,
                StartingPositionY = 762,
                EndingPositionX = 1680,
                EndingPositionY = 867,
                Width = 2
            });

            #endregion

            #region Signature and Date
            // The receipt prompts sit at X 865, 6 units inside box 1's left edge, on Y 787, 812
            // and 862, all within the box's 762 to 867 height. The 25-unit step from 787 to 812 is
            // followed by a 50-unit step to 862, so the name prompt gets two rows of space.
            l.Add(new TemplateElement
            {
                Name = "litReceivedBy",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "Received by PELVAVIO",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 865,
                StartingPositionY = 787,
                Font = TemplateFontType.Arial_8_Regular
            });


            // Static prompt only. No key is placed after it, so the name is left blank on the
            // printout.
            l.Add(new TemplateElement
            {
                Name = "litByName",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "by (Name) :",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 865,
                StartingPositionY = 812,
                Font = TemplateFontType.Arial_8_Regular
            });

            l.Add(new TemplateElement
            {
                Name = "litDateTime",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        // Underscore groups act as fill-in blanks for the date and time, all in
                        // one static string, so no value is ever placed into them.
                        Value = "Date : ____/____/____    Time : ____:____",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 865,
                StartingPositionY = 862,
                Font = TemplateFontType.Arial_8_Regular
            });

            // Carries two ExtendedText values with no StaticText spacer between them, unlike the
            // address and service fields, which put ", " or " " between their parts. It starts at
            // X 1260, Y 902, below both boxes and 8 units above the border's bottom line at 910.
            l.Add(new TemplateElement
            {
                Name = "toolboxInfo",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "ToolboxInfo",
                            TextType = TextType.ExtendedText
                    },
                    new TemplateTextValue{
                        Value = "LMFInfo",
                            TextType = TextType.ExtendedText
                    }
                },
                StartingPositionX = 1260,
                StartingPositionY = 902,
                Font = TemplateFontType.Arial_8_Regular
            });

            #endregion

            return l;
        }

        /// <summary>
        /// Builds sections C and D in the right column. Under the C header there are four
        /// special-instruction rows 22 units apart, at Y 561, 583, 605 and 627. Under the D header
        /// there is a single customer-reference row at 692.
        /// </summary>
        private List<TemplateElement> BuildInstructionsAndReference()
        {
            List<TemplateElement> l = new List<TemplateElement>();

            #region Special Instructions

            // Header for section C. Its bar top at 539 lies 67 units below the invoice row at 472
            // to 496 used by copy 1, which leaves room for those per-copy rows in section B.
            l.Add(new TemplateElement
            {
                Name = "cmbInstructions",
                ElementType = ElementType.Combined,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "C.  Special Delivery Instructions",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 862,
                StartingPositionY = 536,
                PrintReversed = true,
                Font = TemplateFontType.Arial_10_Regular,
                Rectangle = new TemplateRectangle
                {
                    StartingPositionX = 859,
                    StartingPositionY = 539,
                    Width = 820,
                    Height = 35
                }
            });

            // The four instruction rows share the Name varSpecialInstructions and differ only in
            // their LINE1 to LINE4 key and their Y. Each is a separate element, so a longer
            // instruction text is not carried onto the next row by this code.
            l.Add(new TemplateElement
            {
                Name = "varSpecialInstructions",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "SPECIALINSTRUCTIONSLINE1",
                            TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 859,
                StartingPositionY = 561,
                Font = TemplateFontType.Arial_8_Regular
            });

            // Second instruction row, 22 below the first, at Y 583.
            l.Add(new TemplateElement
            {
                Name = "varSpecialInstructions",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "SPECIALINSTRUCTIONSLINE2",
                            TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 859,
                StartingPositionY = 583,
                Font = TemplateFontType.Arial_8_Regular
            });

            // Third instruction row, at Y 605.
            l.Add(new TemplateElement
            {
                Name = "varSpecialInstructions",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "SPECIALINSTRUCTIONSLINE3",
                            TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 859,
                StartingPositionY = 605,
                Font = TemplateFontType.Arial_8_Regular
            });

            // Last instruction row, at Y 627. The next header caption, D at 667, is 40 units
            // lower.
            l.Add(new TemplateElement
            {
                Name = "varSpecialInstructions",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "SPECIALINSTRUCTIONSLINE4",
                            TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 859,
                StartingPositionY = 627,
                Font = TemplateFontType.Arial_8_Regular
            });
            #endregion

            #region References
            // The D header bar starts at Y 670, 131 units below C's bar at 539. The reference row
            // follows 25 units below the caption (692 against 667), the same first-row offset that
            // sections A, B, C, 1, 2, 3 and 4 use.
            l.Add(new TemplateElement
            {
                Name = "cmbReference",
                ElementType = ElementType.Combined,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "D.  Customer Reference",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 862,
                StartingPositionY = 667,
                PrintReversed = true,
                Font = TemplateFontType.Arial_10_Regular,
                Rectangle = new TemplateRectangle
                {
                    StartingPositionX = 859,
                    StartingPositionY = 670,
                    Width = 820,
                    Height = 35
                }
            });

            // A single upper-case key at X 859. No MaxLength is set, so no length limit is
            // declared for the reference on this element.
            l.Add(new TemplateElement
            {
                Name = "varReference",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "CUSTOMERREF",
                            TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 859,
                StartingPositionY = 692,
                Font = TemplateFontType.Arial_8_Regular
            });
            #endregion

            return l;
        }

        /// <summary>
        /// Builds section B's header and the receiver tax-number row. The invoice rows under it at
        /// Y 474 and 496 come only from copy 1, so section B has one row in Body and three on copy
        /// 1.
        /// </summary>
        private List<TemplateElement> BuildDutiableDetails()
        {
            List<TemplateElement> l = new List<TemplateElement>();

            #region Dutiable Shipment Details
            // Header bar for section B at Y 430 to 465, level with section 3's bar in the left
            // column (also at 430), so the two columns start those sections on the same line.
            l.Add(new TemplateElement
            {
                Name = "cmbShipmentDetails",
                ElementType = ElementType.Combined,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "B.  Dutiable Shipment Details",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 862,
                StartingPositionY = 427,
                PrintReversed = true,
                Font = TemplateFontType.Arial_10_Regular,
                Rectangle = new TemplateRectangle
                {
                    StartingPositionX = 859,
                    StartingPositionY = 430,
                    Width = 820,
                    Height = 35
                }
            });

            l.Add(new TemplateElement
            {
                Name = "litTaxID",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        // A long static label, so its value starts well to the right, at X 1250,
                        // 391 units past the label's X 859.
                        Value = "Receivers VAT/TVA/BTW/MWST No. :",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 859,
                StartingPositionY = 452,
                Font = TemplateFontType.Arial_8_Regular
            });

            // The key RECEIVER.VAT carries a RECEIVER prefix, like the section 2 fields, even
            // though it sits in the right column's section B.
            l.Add(new TemplateElement
            {
                Name = "varTaxID",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "RECEIVER.VAT",
                            TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 1250,
                StartingPositionY = 452,
                Font = TemplateFontType.Arial_8_Regular
            });
            #endregion

            return l;
        }

        /// <summary>
        /// Builds section A. It has the same rows as section 2, moved right: each label and value X
        /// is section 2's X plus 827 (32 to 859, 150 to 977, 488 to 1315, 669 to 1496, 185 to
        /// 1012), and the Y values are identical. The two columns therefore line up row by row from
        /// 277 to 387.
        /// </summary>
        private List<TemplateElement> BuildDeliveryAddress()
        {
            List<TemplateElement> l = new List<TemplateElement>();

            #region Delivery Address
            // Header bar for section A at Y 255 to 290, level with section 2's bar at 255. The
            // caption sits at 862, 252.
            l.Add(new TemplateElement
            {
                Name = "cmbDeliveryAddress",
                ElementType = ElementType.Combined,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "A.  Delivery Address",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 862,
                StartingPositionY = 252,
                PrintReversed = true,
                Font = TemplateFontType.Arial_10_Regular,
                Rectangle = new TemplateRectangle
                {
                    StartingPositionX = 859,
                    StartingPositionY = 255,
                    Width = 820,
                    Height = 35
                }
            });

            l.Add(new TemplateElement
            {
                Name = "litDeliveryName",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "Name :",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 859,
                StartingPositionY = 277,
                Font = TemplateFontType.Arial_8_Regular
            });

            // MaxLength 30 is set on the name and the first address line. City, postcode,
            // province, country and phone have no MaxLength here.
            l.Add(new TemplateElement
            {
                Name = "varDeliveryName",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "DELIVERY.COMPANYNAME",
                            TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 977,
                StartingPositionY = 277,
                Font = TemplateFontType.Arial_8_Regular,
                MaxLength = 30
            });

            l.Add(new TemplateElement
            {
                Name = "litDeliveryAddress",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "Address :",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 859,
                StartingPositionY = 299,
                Font = TemplateFontType.Arial_8_Regular
            });

            // First street line on the row at Y 299, 22 below the name, with the same 30 limit as
            // the name.
            l.Add(new TemplateElement
            {
                Name = "varDeliveryAddress1",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "DELIVERY.STREETADDRESS1",
                            TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 977,
                StartingPositionY = 299,
                Font = TemplateFontType.Arial_8_Regular,
                MaxLength = 30
            });

            // One element joins DELIVERY.STREETADDRESS2, a static ", " and
            // DELIVERY.STREETADDRESS3, in that order. MaxLength 60 is twice the single-line limit,
            // yet two 30-character parts plus the separator come to 30 + 2 + 30 = 62. The static
            // ", " stays in the Values list whatever the two keys hold.
            l.Add(new TemplateElement
            {
                Name = "varDeliveryAddress2And3",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "DELIVERY.STREETADDRESS2",
                            TextType = TextType.VariableText
                    },
                    new TemplateTextValue{
                        Value = ", ",
                            TextType = TextType.StaticText
                    },
                    new TemplateTextValue{
                        Value = "DELIVERY.STREETADDRESS3",
                            TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 977,
                StartingPositionY = 321,
                Font = TemplateFontType.Arial_8_Regular,
                MaxLength = 60
            });

            // City row at Y 343, the first row with two label and value pairs: city on the left
            // half of the column, postcode from X 1315.
            l.Add(new TemplateElement
            {
                Name = "litDeliveryCity",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "City :",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 859,
                StartingPositionY = 343,
                Font = TemplateFontType.Arial_8_Regular
            });

            l.Add(new TemplateElement
            {
                Name = "varDeliveryCity",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "DELIVERY.CITY",
                            TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 977,
                StartingPositionY = 343,
                Font = TemplateFontType.Arial_8_Regular
            });

            // This label and the value below reuse the Names litReceiverPostCode and
            // varReceiverPostCode from section 2, so each of those two Names appears twice in
            // Body.
            l.Add(new TemplateElement
            {
                Name = "litReceiverPostCode",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "Postal/Zip Code :",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 1315,
                StartingPositionY = 343,
                Font = TemplateFontType.Arial_8_Regular
            });

            // Value X 1496 is 181 units after the postcode label at 1315, the same gap as between
            // section 2's 488 and 669.
            l.Add(new TemplateElement
            {
                Name = "varReceiverPostCode",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "DELIVERY.POSTCODE",
                            TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 1496,
                StartingPositionY = 343,
                Font = TemplateFontType.Arial_8_Regular
            });

            // Province row at Y 365, paired with the location pair at X 1315 and 1496.
            l.Add(new TemplateElement
            {
                Name = "litDeliveryProvince",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "Province :",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 859,
                StartingPositionY = 365,
                Font = TemplateFontType.Arial_8_Regular
            });

            l.Add(new TemplateElement
            {
                Name = "varDeliveryProvince",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "DELIVERY.PROVINCE",
                            TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 977,
                StartingPositionY = 365,
                Font = TemplateFontType.Arial_8_Regular
            });

            l.Add(new TemplateElement
            {
                Name = "litDeliveryCountry",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        // The label reads Location while its value key is DELIVERY.COUNTRY.
                        Value = "Location :",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 1315,
                StartingPositionY = 365,
                Font = TemplateFontType.Arial_8_Regular
            });

            l.Add(new TemplateElement
            {
                Name = "varDeliveryCountry",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "DELIVERY.COUNTRY",
                            TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 1496,
                StartingPositionY = 365,
                Font = TemplateFontType.Arial_8_Regular
            });

            // Contact row at Y 387, the last row of section A. It ends 40 units above the section
            // B header caption at 427.
            l.Add(new TemplateElement
            {
                Name = "litDeliveryContactName",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "Contact Name :",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 859,
                StartingPositionY = 387,
                Font = TemplateFontType.Arial_8_Regular
            });

            // The value starts at 1012, 35 units further right than the column's other values at
            // 977, which leaves room for the longer Contact Name label. Its MaxLength of 25 is
            // shorter than the name's 30.
            l.Add(new TemplateElement
            {
                Name = "varDeliveryContactName",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "DELIVERY.CONTACTNAME",
                            TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 1012,
                StartingPositionY = 387,
                Font = TemplateFontType.Arial_8_Regular,
                MaxLength = 25
            });

            // Phone pair on the contact row, at the same X 1315 and 1496 used by postcode and
            // location.
            l.Add(new TemplateElement
            {
                Name = "litDeliveryPhone",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "Tel No :",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 1315,
                StartingPositionY = 387,
                Font = TemplateFontType.Arial_8_Regular
            });

            l.Add(new TemplateElement
            {
                Name = "varDeliveryPhone",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "DELIVERY.CONTACTTELEPHONE",
                            TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 1496,
                StartingPositionY = 387,
                Font = TemplateFontType.Arial_8_Regular
            });
            #endregion

            return l;
        }

        /// <summary>
        /// Builds section 4 in the left column: the service line, up to five option rows, dangerous
        /// goods and payer fields at X 550, the sender signature prompt and two liability lines.
        /// The liability lines come last and reach to Y 902, just above the border's bottom line at
        /// 910.
        /// </summary>
        private List<TemplateElement> BuildServices()
        {
            List<TemplateElement> l = new List<TemplateElement>();

            #region Services

            // Header bar for section 4 at Y 627, from X 29 and 820 wide, so it ends at 849. That
            // leaves the 10-unit gap before the right column's 859.
            l.Add(new TemplateElement
            {
                Name = "cmbServices",
                ElementType = ElementType.Combined,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "4.  Services",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 32,
                StartingPositionY = 624,
                PrintReversed = true,
                Font = TemplateFontType.Arial_10_Regular,
                Rectangle = new TemplateRectangle
                {
                    StartingPositionX = 29,
                    StartingPositionY = 627,
                    Width = 820,
                    Height = 35
                }
            });

            // Service row at Y 649, 25 below the caption at 624, the usual first-row offset.
            l.Add(new TemplateElement
            {
                Name = "litService",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "Service :",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 32,
                StartingPositionY = 649,
                Font = TemplateFontType.Arial_8_Regular
            });

            // Five values build one line: DIVISION, a space, PRODUCTCODE, a space and
            // SERVICEDESCRIPTION. The two static single spaces are the only separators and stay in
            // the list whatever the three keys hold. There is no MaxLength, so the joined line has
            // no declared limit.
            l.Add(new TemplateElement
            {
                Name = "varService",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "DIVISION",
                            TextType = TextType.VariableText
                    },
                    new TemplateTextValue{
                        Value = " ",
                            TextType = TextType.StaticText
                    },
                    new TemplateTextValue{
                        Value = "PRODUCTCODE",
                            TextType = TextType.VariableText
                    },
                    new TemplateTextValue{
                        Value = " ",
                            TextType = TextType.StaticText
                    },
                    new TemplateTextValue{
                        Value = "SERVICEDESCRIPTION",
                            TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 130,
                StartingPositionY = 649,
                Font = TemplateFontType.Arial_8_Regular
            });

            // Options label at X 32, Y 671. The option keys all start at X 130 and stack downward
            // from this row.
            l.Add(new TemplateElement
            {
                Name = "litOption",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "Options :",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 32,
                StartingPositionY = 671,
                Font = TemplateFontType.Arial_8_Regular
            });

            // Option rows are 22 apart at X 130: OPTION1 at 671, OPTION2 at 693 and OPTION3 at
            // 715. Row 737 holds no option, only Payer at X 550, and OPTION4 and OPTION5 follow at
            // 759 and 781.
            l.Add(new TemplateElement
            {
                Name = "varOption1",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "OPTION1",
                            TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 130,
                StartingPositionY = 671,
                Font = TemplateFontType.Arial_8_Regular
            });

            // Shares the OPTION1 row at Y 671 but starts at X 550, 420 units right of the option
            // values. An option value longer than that gap would run into it.
            l.Add(new TemplateElement
            {
                Name = "extDangerousGoods",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "DangerousGoods",
                            TextType = TextType.ExtendedText
                    }
                },
                StartingPositionX = 550,
                StartingPositionY = 671,
                Font = TemplateFontType.Arial_8_Regular
            });

            // Second option, at Y 693, one row below OPTION1.
            l.Add(new TemplateElement
            {
                Name = "varOption2",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "OPTION2",
                            TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 130,
                StartingPositionY = 693,
                Font = TemplateFontType.Arial_8_Regular
            });

            // Third option, at Y 715. The next option row, 737, is left to the payer field.
            l.Add(new TemplateElement
            {
                Name = "varOption3",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "OPTION3",
                            TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 130,
                StartingPositionY = 715,
                Font = TemplateFontType.Arial_8_Regular
            });

            // Sits on row 737 at X 550, the row that none of the OPTION keys use, so the option
            // list skips from 715 to 759 around it.
            l.Add(new TemplateElement
            {
                Name = "extPayer",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "Payer",
                            TextType = TextType.ExtendedText
                    }
                },
                StartingPositionX = 550,
                StartingPositionY = 737,
                Font = TemplateFontType.Arial_8_Regular
            });

            // Fourth option, at Y 759, after the skipped 737 row.
            l.Add(new TemplateElement
            {
                Name = "varOption4",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "OPTION4",
                            TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 130,
                StartingPositionY = 759,
                Font = TemplateFontType.Arial_8_Regular
            });

            // Fifth and last option, at Y 781. The next element, the signature prompt, is 81 units
            // lower at 862.
            l.Add(new TemplateElement
            {
                Name = "varOption5",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "OPTION5",
                            TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 130,
                StartingPositionY = 781,
                Font = TemplateFontType.Arial_8_Regular
            });

            // Signature and date blanks are underscores inside one static string at Y 862. From
            // here the step to the liability lines drops from the usual 22 to 20 (882, 902), so
            // everything fits above the border at 910.
            l.Add(new TemplateElement
            {
                Name = "litSenderSignatureAndDate",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "Sender's Signature :   _____________________________  Date :  ________________",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 32,
                StartingPositionY = 862,
                Font = TemplateFontType.Arial_8_Regular
            });

            // Each liability line is one long static string starting at X 32, with no MaxLength or
            // ending position, so its printed length comes from the text and the font alone. It is
            // the only Body text in the bordered form that starts in the left column and is not
            // confined to a column's width by any setting.
            l.Add(new TemplateElement
            {
                Name = "litLiability1",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "LIABILITY FOR LOSS, DAMAGE, AND DELAY IS LIMITED BY THE CMR CONVENTION OR THE WARSAW CONVENTION WHICHEVER IS APPLICABLE.  THE SENDER AGREES THAT THE GENERAL CONDITIONS, WHICH CAN BE VIEWED AT",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 32,
                StartingPositionY = 882,
                Font = TemplateFontType.Arial_8_Regular
            });

            // Second liability line at Y 902, 20 below the first. Its text continues the sentence
            // the first line ends with.
            l.Add(new TemplateElement
            {
                Name = "litLiability2",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "http://my.carrier.example/footer/terms.do, ARE APPLICABLE AND GOVERN THIS CONTRACT.  IF NO SERVICE OR BILLING OPTIONS ARE SELECTED THE FASTEST AVAILABLE SERVICE WILL BE CHARGED TO THE SENDER.",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 32,
                StartingPositionY = 902,
                Font = TemplateFontType.Arial_8_Regular
            });

            #endregion

            return l;
        }

        /// <summary>
        /// Builds section 3: the header, description label and GOODSDESC1 value, the harmonized
        /// code row, and one row with packages, weight and volume. Rows 496 to 540 stay empty in
        /// this column between the description at 474 and the harmonized code at 562.
        /// </summary>
        private List<TemplateElement> BuildGoods()
        {
            List<TemplateElement> l = new List<TemplateElement>();

            #region Goods

            // Header bar for section 3 at Y 430 to 465. It is level with section B's bar on the
            // right, and 140 units below section 2's bar at 255.
            l.Add(new TemplateElement
            {
                Name = "cmbGoods",
                ElementType = ElementType.Combined,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "3.  Goods",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 32,
                StartingPositionY = 427,
                PrintReversed = true,
                Font = TemplateFontType.Arial_10_Regular,
                Rectangle = new TemplateRectangle
                {
                    StartingPositionX = 29,
                    StartingPositionY = 430,
                    Width = 820,
                    Height = 35
                }
            });

            l.Add(new TemplateElement
            {
                Name = "litDescriptionOfGoods",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "General Description :",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 32,
                StartingPositionY = 452,
                Font = TemplateFontType.Arial_8_Regular
            });

            // The description value sits under its label at X 32 instead of beside it, so it has
            // the column's full width from 32. It is the only description key placed.
            l.Add(new TemplateElement
            {
                Name = "varDescriptionOfGoods",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "GOODSDESC1",
                            TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 32,
                StartingPositionY = 474,
                Font = TemplateFontType.Arial_8_Regular
            });

            // Harmonized code row at Y 562, 88 units (four 22-unit rows) below the description
            // value.
            l.Add(new TemplateElement
            {
                Name = "litHarmonizedCode",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "Harmonized Tariff Code :",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 32,
                StartingPositionY = 562,
                Font = TemplateFontType.Arial_8_Regular
            });

            // ExtendedText with a mixed-case key, placed at X 300 after the long label, rather
            // than at the 150 value column the address sections use.
            l.Add(new TemplateElement
            {
                Name = "extHarmonizedCode",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "HarmonizedCode",
                            TextType = TextType.ExtendedText
                    }
                },
                StartingPositionX = 300,
                StartingPositionY = 562,
                Font = TemplateFontType.Arial_8_Regular
            });

            //Total Packages
            l.Add(new TemplateElement
            {
                Name = "litTotalPackages",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "Total Packages :",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 32,
                StartingPositionY = 584,
                Font = TemplateFontType.Arial_8_Regular
            });

            // Three label and value pairs share Y 584: packages (label 32, value 250), weight
            // (label 300, value 450) and volume (label 550, value 710). The packages value has
            // only 50 units before the weight label starts.
            l.Add(new TemplateElement
            {
                Name = "varPieceTotalPieces",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "TOTALITEMS",
                            TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 250,
                StartingPositionY = 584,
                Font = TemplateFontType.Arial_8_Regular
            });

            //weight
            l.Add(new TemplateElement
            {
                Name = "litWeight",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "Total Weight :",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 300,
                StartingPositionY = 584,
                Font = TemplateFontType.Arial_8_Regular
            });

            // The weight value starts at X 450, 150 units after its label.
            l.Add(new TemplateElement
            {
                Name = "varTotalWeight",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "TOTALWEIGHT",
                            TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 450,
                StartingPositionY = 584,
                Font = TemplateFontType.Arial_8_Regular
            });

            //volume
            l.Add(new TemplateElement
            {
                Name = "litTotalVolume",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "Total Volume :",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 550,
                StartingPositionY = 584,
                Font = TemplateFontType.Arial_8_Regular
            });

            // The volume value starts at X 710, 160 units after its label and 139 units short of
            // the column's right end at 849.
            l.Add(new TemplateElement
            {
                Name = "varTotalVolume",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "TOTALVOLUME",
                            TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 710,
                StartingPositionY = 584,
                Font = TemplateFontType.Arial_8_Regular
            });

            #endregion

            return l;
        }

        /// <summary>
        /// Builds section 2 in the left column with the row layout that sections 1 and A also use.
        /// The header caption is at 252 and the rows at 277, 299, 321, 343, 365 and 387, 22 apart.
        /// Labels sit at X 32 and 488, values at X 150 and 669.
        /// </summary>
        private List<TemplateElement> BuildReceiverAddress()
        {
            List<TemplateElement> l = new List<TemplateElement>();
            #region Receiver Address
            // Header for section 2. Its bar at Y 255 begins 43 units below the last row of section
            // 1 at 212.
            l.Add(new TemplateElement
            {
                Name = "cmbReceiverAddress",
                ElementType = ElementType.Combined,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "2.  To (Receiver Address)",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 32,
                StartingPositionY = 252,
                PrintReversed = true,
                Font = TemplateFontType.Arial_10_Regular,
                Rectangle = new TemplateRectangle
                {
                    StartingPositionX = 29,
                    StartingPositionY = 255,
                    Width = 820,
                    Height = 35
                }
            });

            l.Add(new TemplateElement
            {
                Name = "litReceiverName",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "Name :",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 32,
                StartingPositionY = 277,
                Font = TemplateFontType.Arial_8_Regular
            });

            // The name value at X 150 has MaxLength 30, like the first street line below it.
            l.Add(new TemplateElement
            {
                Name = "varReceiverName",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "RECEIVER.COMPANYNAME",
                            TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 150,
                StartingPositionY = 277,
                Font = TemplateFontType.Arial_8_Regular,
                MaxLength = 30
            });

            l.Add(new TemplateElement
            {
                Name = "litReceiverAddress",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "Address :",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 32,
                StartingPositionY = 299,
                Font = TemplateFontType.Arial_8_Regular
            });

            l.Add(new TemplateElement
            {
                Name = "varReceiverAddress1",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "RECEIVER.STREETADDRESS1",
                            TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 150,
                StartingPositionY = 299,
                Font = TemplateFontType.Arial_8_Regular,
                MaxLength = 30
            });

            // Joins RECEIVER.STREETADDRESS2, ", " and RECEIVER.STREETADDRESS3 on the row at Y 321,
            // with MaxLength 60. The three parts are the same as in section A's joined address
            // element, with keys prefixed RECEIVER instead of DELIVERY.
            l.Add(new TemplateElement
            {
                Name = "varReceiverAddress2And3",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "RECEIVER.STREETADDRESS2",
                            TextType = TextType.VariableText
                    },
                    new TemplateTextValue{
                        Value = ", ",
                            TextType = TextType.StaticText
                    },
                    new TemplateTextValue{
                        Value = "RECEIVER.STREETADDRESS3",
                            TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 150,
                StartingPositionY = 321,
                Font = TemplateFontType.Arial_8_Regular,
                MaxLength = 60
            });

            l.Add(new TemplateElement
            {
                Name = "litReceiverCity",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "City :",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 32,
                StartingPositionY = 343,
                Font = TemplateFontType.Arial_8_Regular
            });

            l.Add(new TemplateElement
            {
                Name = "varReceiverCity",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "RECEIVER.CITY",
                            TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 150,
                StartingPositionY = 343,
                Font = TemplateFontType.Arial_8_Regular
            });

            // Second label column at X 488 for the city row. Section A places its matching label
            // at 1315, 827 further right.
            l.Add(new TemplateElement
            {
                Name = "litReceiverPostCode",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "Postal/Zip Code :",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 488,
                StartingPositionY = 343,
                Font = TemplateFontType.Arial_8_Regular
            });

            // Postcode value at X 669, 181 units after its label.
            l.Add(new TemplateElement
            {
                Name = "varReceiverPostCode",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "RECEIVER.POSTCODE",
                            TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 669,
                StartingPositionY = 343,
                Font = TemplateFontType.Arial_8_Regular
            });

            // Province row at Y 365, paired with the location pair at 488 and 669.
            l.Add(new TemplateElement
            {
                Name = "litReceiverProvince",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "Province :",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 32,
                StartingPositionY = 365,
                Font = TemplateFontType.Arial_8_Regular
            });

            l.Add(new TemplateElement
            {
                Name = "varReceiverProvince",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "RECEIVER.PROVINCE",
                            TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 150,
                StartingPositionY = 365,
                Font = TemplateFontType.Arial_8_Regular
            });

            l.Add(new TemplateElement
            {
                Name = "litReceiverCountry",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "Location :",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 488,
                StartingPositionY = 365,
                Font = TemplateFontType.Arial_8_Regular
            });

            // The country key sits under a Location label, the same pairing as sections A and 1.
            l.Add(new TemplateElement
            {
                Name = "varReceiverCountry",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "RECEIVER.COUNTRY",
                            TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 669,
                StartingPositionY = 365,
                Font = TemplateFontType.Arial_8_Regular
            });

            l.Add(new TemplateElement
            {
                Name = "litReceiverContactName",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "Contact Name :",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 32,
                StartingPositionY = 387,
                Font = TemplateFontType.Arial_8_Regular
            });

            // The contact value starts at X 185, 35 right of the usual 150, after the longer
            // label. It has MaxLength 25.
            l.Add(new TemplateElement
            {
                Name = "varReceiverContactName",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "RECEIVER.CONTACTNAME",
                            TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 185,
                StartingPositionY = 387,
                Font = TemplateFontType.Arial_8_Regular,
                MaxLength = 25
            });

            l.Add(new TemplateElement
            {
                Name = "litReceiverPhone",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "Tel No :",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 488,
                StartingPositionY = 387,
                Font = TemplateFontType.Arial_8_Regular
            });

            // Phone value at X 669 on the last row, Y 387, of section 2.
            l.Add(new TemplateElement
            {
                Name = "varReceiverPhone",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "RECEIVER.CONTACTTELEPHONE",
                            TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 669,
                StartingPositionY = 387,
                Font = TemplateFontType.Arial_8_Regular
            });

            #endregion

            return l;
        }

        /// <summary>
        /// Builds section 1 at the top of the left column. It has one more row than sections 2 and
        /// A, the sender account at Y 80, so its rows run from 80 to 212 in 22-unit steps.
        /// </summary>
        private List<TemplateElement> BuildCollectionAddress()
        {
            List<TemplateElement> l = new List<TemplateElement>();
            #region Collection Address

            // Header bar at Y 58 to 93, the highest section bar. It lies 43 units inside the
            // border's top line at 15, and its caption is at 32, 55.
            l.Add(new TemplateElement
            {
                Name = "cmbCollectionAddress",
                ElementType = ElementType.Combined,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "1.  From (Collection Address)",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 32,
                StartingPositionY = 55,
                PrintReversed = true,
                Font = TemplateFontType.Arial_10_Regular,
                Rectangle = new TemplateRectangle
                {
                    StartingPositionX = 29,
                    StartingPositionY = 58,
                    Width = 820,
                    Height = 35
                }
            });

            l.Add(new TemplateElement
            {
                Name = "litSenderAccount",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "Sender's Account No :",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 32,
                StartingPositionY = 80,
                Font = TemplateFontType.Arial_8_Regular
            });

            // The account value starts at X 270 after the long account label. Its key uses the
            // SENDER prefix, while every other value in this section uses COLLECTION.
            l.Add(new TemplateElement
            {
                Name = "varSenderAccount",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "SENDER.ACCOUNT",
                            TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 270,
                StartingPositionY = 80,
                Font = TemplateFontType.Arial_8_Regular
            });

            l.Add(new TemplateElement
            {
                Name = "litCollectionName",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "Name :",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 32,
                StartingPositionY = 102,
                Font = TemplateFontType.Arial_8_Regular
            });

            // Elements in this section are named with Sender while their keys use the COLLECTION
            // prefix. The name row at Y 102 has MaxLength 30.
            l.Add(new TemplateElement
            {
                Name = "varSenderName",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "COLLECTION.COMPANYNAME",
                            TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 150,
                StartingPositionY = 102,
                Font = TemplateFontType.Arial_8_Regular,
                MaxLength = 30
            });

            l.Add(new TemplateElement
            {
                Name = "litCollectionAddress",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "Address :",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 32,
                StartingPositionY = 124,
                Font = TemplateFontType.Arial_8_Regular
            });

            // First street line at Y 124, with MaxLength 30 like the name.
            l.Add(new TemplateElement
            {
                Name = "varSenderAddress1",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "COLLECTION.STREETADDRESS1",
                            TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 150,
                StartingPositionY = 124,
                Font = TemplateFontType.Arial_8_Regular,
                MaxLength = 30
            });

            // Despite its name, this element joins COLLECTION.STREETADDRESS2, ", " and
            // COLLECTION.STREETADDRESS3, the same three-part pattern with MaxLength 60 that
            // sections 2 and A use.
            l.Add(new TemplateElement
            {
                Name = "varSenderAddress2",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "COLLECTION.STREETADDRESS2",
                            TextType = TextType.VariableText
                    },
                    new TemplateTextValue{
                        Value = ", ",
                            TextType = TextType.StaticText
                    },
                    new TemplateTextValue{
                        Value = "COLLECTION.STREETADDRESS3",
                            TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 150,
                StartingPositionY = 146,
                Font = TemplateFontType.Arial_8_Regular,
                MaxLength = 60
            });

            // City row at Y 168, with the postcode pair at X 488 and 669 on the same row.
            l.Add(new TemplateElement
            {
                Name = "litFromCity",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "City :",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 32,
                StartingPositionY = 168,
                Font = TemplateFontType.Arial_8_Regular
            });

            l.Add(new TemplateElement
            {
                Name = "varSenderCity",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "COLLECTION.CITY",
                            TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 150,
                StartingPositionY = 168,
                Font = TemplateFontType.Arial_8_Regular
            });

            l.Add(new TemplateElement
            {
                Name = "litSenderPostCode",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "Postal/Zip Code :",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 488,
                StartingPositionY = 168,
                Font = TemplateFontType.Arial_8_Regular
            });

            l.Add(new TemplateElement
            {
                Name = "varSenderPostCode",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "COLLECTION.POSTCODE",
                            TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 669,
                StartingPositionY = 168,
                Font = TemplateFontType.Arial_8_Regular
            });

            // Province row at Y 190, with the location pair beside it.
            l.Add(new TemplateElement
            {
                Name = "litSenderProvince",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "Province :",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 32,
                StartingPositionY = 190,
                Font = TemplateFontType.Arial_8_Regular
            });

            l.Add(new TemplateElement
            {
                Name = "varSenderProvince",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "COLLECTION.PROVINCE",
                            TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 150,
                StartingPositionY = 190,
                Font = TemplateFontType.Arial_8_Regular
            });

            l.Add(new TemplateElement
            {
                Name = "litSenderCountry",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "Location :",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 488,
                StartingPositionY = 190,
                Font = TemplateFontType.Arial_8_Regular
            });

            l.Add(new TemplateElement
            {
                Name = "varSenderCountry",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "COLLECTION.COUNTRY",
                            TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 669,
                StartingPositionY = 190,
                Font = TemplateFontType.Arial_8_Regular
            });

            // Last row of section 1, at Y 212. The contact value is at X 185 with MaxLength 25,
            // matching the other two address sections.
            l.Add(new TemplateElement
            {
                Name = "litSenderContactName",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "Contact Name :",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 32,
                StartingPositionY = 212,
                Font = TemplateFontType.Arial_8_Regular
            });

            l.Add(new TemplateElement
            {
                Name = "varSenderContactName",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "COLLECTION.CONTACTNAME",
                            TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 185,
                StartingPositionY = 212,
                Font = TemplateFontType.Arial_8_Regular,
                MaxLength=25
            });

            l.Add(new TemplateElement
            {
                Name = "litSenderPhone",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "Tel No :",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 488,
                StartingPositionY = 212,
                Font = TemplateFontType.Arial_8_Regular
            });

            l.Add(new TemplateElement
            {
                Name = "varSenderPhone",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "COLLECTION.CONTACTTELEPHONE",
                            TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 669,
                StartingPositionY = 212,
                Font = TemplateFontType.Arial_8_Regular
            });

            #endregion

            return l;
        }

        /// <summary>
        /// Builds the framed box at the top of the right column, from X 860 to 1678 and Y 100 to
        /// 220. It holds a Code 39 barcode of the consignment number, the number itself and a
        /// two-line prompt to quote it.
        /// </summary>
        private List<TemplateElement> BuildTopRightCorner()
        {
            List<TemplateElement> l = new List<TemplateElement>();
            #region Top Right Corner
            // The frame is four 2-wide lines sharing corners (860,100), (1678,100), (860,220) and
            // (1678,220), an 818 by 120 box. Changing a corner means editing the two lines that
            // meet there.
            l.Add(new TemplateElement
            {
                Name = "line3H",
                ElementType = ElementType.Line,
                StartingPositionX = 860,
                StartingPositionY = 100,
                EndingPositionX = 1678,
                EndingPositionY = 100,
                Width = 2
            });

            l.Add(new TemplateElement
            {
                Name = "line4H",
                ElementType = ElementType.Line,
                StartingPositionX = 860,
                StartingPositionY = 220,
                EndingPositionX = 1678,
                EndingPositionY = 220,
                Width = 2
            });

            l.Add(new TemplateElement
            {
                Name = "line3V",
                ElementType = ElementType.Line,
                StartingPositionX = 860,
                StartingPositionY = 100,
                EndingPositionX = 860,
                EndingPositionY = 220,
                Width = 2
            });

            // Right edge of the frame at X 1678, 12 units inside the border's right line at 1690.
            l.Add(new TemplateElement
            {
                Name = "line4V",
                ElementType = ElementType.Line,
                StartingPositionX = 1678,
                StartingPositionY = 100,
                EndingPositionX = 1678,
                EndingPositionY = 220,
                Width = 2
            });

            // Two-line prompt at X 1415, on Y 145 and 175, 30 apart, in the part of the frame to
            // the right of the barcode.
            l.Add(new TemplateElement
            {
                Name = "litQuote1",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "Please quote this Number",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 1415,
                StartingPositionY = 145,
                Font = TemplateFontType.Arial_8_Regular
            });

            l.Add(new TemplateElement
            {
                Name = "litQuote2",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "if you have an enquiry.",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 1415,
                StartingPositionY = 175,
                Font = TemplateFontType.Arial_8_Regular
            });

            // The same CONNUMBER key feeds this text and the barcode below, so the printed number
            // and the barcode come from one key. Changing the key means changing it in both
            // elements.
            l.Add(new TemplateElement
            {
                Name = "varQuoteConNumber",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "CONNUMBER",
                            TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 1450,
                StartingPositionY = 210,
                Font = TemplateFontType.Arial_10_Regular
            });

            // The Code 39 barcode spans X 900 to 1350 (450 wide), ending 65 units before the
            // prompt text at 1415. Its 100 height is less than the frame's 120-unit span from Y
            // 100 to 220, and its Y of 210 matches the number text beside it.
            l.Add(new TemplateElement
            {
                Name = "barcode39",
                ElementType = ElementType.Barcode_39,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "CONNUMBER",
                            TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 900,
                StartingPositionY = 210,
                Width = 450,
                Height = 100
            });

            #endregion

            return l;
        }

        /// <summary>
        /// Builds a mark from three 65 by 65 ellipses at X 1115, 1179 and 1243, all at Y 89. They
        /// are placed 64 units apart, so neighbouring ellipses overlap by one unit. Each is
        /// followed by a one-letter static text at the same Y in Arial_7_Regular.
        /// </summary>
        private List<TemplateElement> BuildLogo()
        {
            List<TemplateElement> l = new List<TemplateElement>();

            #region Logo
            l.Add(new TemplateElement
            {
                Name = "ellT1",
                ElementType = ElementType.Ellipse,
                StartingPositionX = 1115,
                StartingPositionY = 89,
                Width = 65,
                Height = 65
            });

            // The letter is offset 17 units right of its ellipse's X (1132 against 1115). The
            // second letter uses 13 and the third 17.
            l.Add(new TemplateElement
            {
                Name = "litT1",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "T",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 1132,
                StartingPositionY = 89,
                Font = TemplateFontType.Arial_7_Regular
            });

            // Second ellipse at X 1179, 64 units after the first, so its left edge lies 1 unit
            // inside the first's right edge at 1180.
            l.Add(new TemplateElement
            {
                Name = "ellT2",
                ElementType = ElementType.Ellipse,
                StartingPositionX = 1179,
                StartingPositionY = 89,
                Width = 65,
                Height = 65
            });

            l.Add(new TemplateElement
            {
                Name = "litT2",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "N",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 1192,
                StartingPositionY = 89,
                Font = TemplateFontType.Arial_7_Regular
            });

            // Third ellipse at X 1243, so the mark spans X 1115 to 1308.
            l.Add(new TemplateElement
            {
                Name = "ellT3",
                ElementType = ElementType.Ellipse,
                StartingPositionX = 1243,
                StartingPositionY = 89,
                Width = 65,
                Height = 65
            });

            l.Add(new TemplateElement
            {
                Name = "litT3",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue{
                        Value = "T",
                            TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 1260,
                StartingPositionY = 89,
                Font = TemplateFontType.Arial_7_Regular
            });
            #endregion

            return l;
        }

        /// <summary>
        /// Draws the outer frame of the main form with four 5-wide lines meeting at (15,15),
        /// (1690,15), (15,910) and (1690,910). Every section bar lies inside it, between X 29 and
        /// 1679, while the return part below Y 910 lies outside it.
        /// </summary>
        private List<TemplateElement> BuildBorder()
        {
            List<TemplateElement> l = new List<TemplateElement>();

            #region Border

            l.Add(new TemplateElement
            {
                Name = "line1H",
                ElementType = ElementType.Line,
                StartingPositionX = 15,
                StartingPositionY = 15,
                EndingPositionX = 1690,
                EndingPositionY = 15,
                Width = 5
            });

            // Bottom border line at Y 910. The liability line and the info line at 902 are the
            // last Body text above it.
            l.Add(new TemplateElement
            {
                Name = "line2H",
                ElementType = ElementType.Line,
                StartingPositionX = 15,
                StartingPositionY = 910,
                EndingPositionX = 1690,
                EndingPositionY = 910,
                Width = 5
            });

            // Left border at X 15, 14 units left of the left column's bars at 29.
            l.Add(new TemplateElement
            {
                Name = "line1v",
                ElementType = ElementType.Line,
                StartingPositionX = 15,
                StartingPositionY = 15,
                EndingPositionX = 15,
                EndingPositionY = 910,
                Width = 5
            });

            // Right border at X 1690, 10 units past section E's right box at 1680 and 12 past the
            // top frame at 1678.
            l.Add(new TemplateElement
            {
                Name = "line2V",
                ElementType = ElementType.Line,
                StartingPositionX = 1690,
                StartingPositionY = 15,
                EndingPositionX = 1690,
                EndingPositionY = 910,
                Width = 5
            });

            #endregion

            return l;
        }
    }

}
