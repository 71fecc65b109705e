/*
 * Fills a print template with the fixed layout of a two-copy consignment note: page metadata, one
 * list of body elements shared by both copies, and a short list of extra elements for each copy.
 * BuildConNoteTemplateSeed is the only non-private method. It replaces the template's Body and
 * CopyDifferences and fills them from the private builders. Each builder returns a new list of
 * TemplateElement objects for one region of the sheet. Elements are static text, variable-text and
 * extended-text keys, plain lines, combined header bars and one Code 39 barcode, each placed by
 * absolute coordinates. The class holds no fields, so every call builds fresh objects and nothing
 * is shared between calls.
 */
using System.Collections.Generic;
using PELVAVIO.Shipping.BusinessObjects.Print.Template;
using PELVAVIO.Shipping.BusinessObjects.Print;
using ElementType = PELVAVIO.Shipping.BusinessObjects.Print.Template.ElementType;


namespace PELVAVIO.Print.Templates
{
    /// <summary>
    /// The sheet is split into a left column and a right column. The left column runs from about x
    /// 29 to 850 and holds sections numbered 1 to 4. The right column runs from about x 859 to 1680
    /// and holds the top-right number box and sections lettered A to E. The frame from BuildBorder
    /// encloses both.
    /// </summary>
    class ConsignmentNoteTemplateSeed
    {
        #region Template Metods

        /// <summary>
        /// Overwrites the name, description, document types, size, print direction, body and copy
        /// differences of the template passed in. pt and pt.DocumentTypes are used without being
        /// created here, so both must already exist. pt is never reassigned, so the caller keeps
        /// the same object, now filled.
        /// </summary>
        internal void BuildConNoteTemplateSeed(ref PrintTemplate pt)
        {
            // Name and description are fixed strings, so repeated calls on different templates
            // give them identical values.
            pt.Name = "ConNote";
            pt.Description = "A Consignment Note is a Receipt of Goods";
            // Marks this as a base template whose own document type and base document type are
            // both the consignment note.
            pt.DocumentTypes.TemplateType = TemplateType.BASE;
            pt.DocumentTypes.DocumentType = DocumentType.CONNOTE;
            pt.DocumentTypes.BaseDocumentType = DocumentType.CONNOTE;
            // 210 by 297 is the A4 sheet size in millimetres. Element coordinates below reach 1693
            // across and 1200 down, so they do not share these units.
            pt.Dimensions = new Dimensions() { Width = 210, Height = 297 };
            pt.PrintDirection = PrintDirectionType.None;
            // A new list replaces any existing Body, so elements already on the template are
            // dropped rather than merged with these.
            pt.Body = new List<TemplateElement>();
            // Regions are appended in a fixed order: the border, then the top-right box, then the
            // left column from top to bottom (sections 1 to 4), then the right column from top to
            // bottom (A to E). Each element carries its own coordinates, so this order only sets
            // its index within Body.
            pt.Body.AddRange(BuildBorder());
            pt.Body.AddRange(BuildTopRightCorner());
            pt.Body.AddRange(BuildCollectionAddress());
            pt.Body.AddRange(BuildReceiverAddress());
            pt.Body.AddRange(BuildGoods());           
            pt.Body.AddRange(BuildServices());
            pt.Body.AddRange(BuildDeliveryAddress());
            pt.Body.AddRange(BuildDutiableDetails());
            pt.Body.AddRange(BuildInstructionsAndReference());
            pt.Body.AddRange(BuildInvoiceReceiver());
            // The object initializer sets only NumberOfCopies, so the Copies list has to be
            // created on the next line before any Copy can be added. The two copies added below,
            // with indexes 1 and 2, match the count of 2.
            pt.CopyDifferences = new CopyDifferences() { NumberOfCopies = 2 };
            pt.CopyDifferences.Copies = new List<Copy>();
            // Copy 1 holds the invoice value rows for section B and a CUSTOM'S label. Copy 2 holds
            // only a RECEIVER'S label at the same spot. Neither list is added to Body.
            pt.CopyDifferences.Copies.Add(BuildCopy1());
            pt.CopyDifferences.Copies.Add(BuildCopy2());
        }

        /// <summary>
        /// Builds the elements for copy 1. A title and a currency/value row go at y 675 and 705, in
        /// the space under section B's tax number row at 615. A large label goes inside the
        /// right-hand box of section E, at the same coordinates BuildCopy2 uses for its own label.
        /// </summary>
        private Copy BuildCopy1()
        {
            Copy c = new Copy() { Index = 1 };
            c.Elements = new List<TemplateElement>();
            // The title at 675 and the next row at 705 keep section B's 30-unit row spacing (615,
            // 645, 675, 705). The 645 row stays empty.
            c.Elements.Add(new TemplateElement()
            {
                Name = "litInvoiceValueTitle",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "Invoice Value of Dutiables",
                        TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 859,
                StartingPositionY = 675,
                Font = TemplateFontType.Arial_7_Regular
            });

            // The currency label starts at 859, the left edge of the right column. It shares y 705
            // with three more pieces further right, giving four items on one line.
            c.Elements.Add(new TemplateElement()
            {
                Name = "litInvoiceCurrency",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "Currency :",
                        TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 859,
                StartingPositionY = 705,
                Font = TemplateFontType.Arial_7_Regular
            });

            // CURRENCY is a VariableText key, not literal text. Its value starts at 1050, about
            // 190 units right of its label at 859.
            c.Elements.Add(new TemplateElement()
            {
                Name = "varInvoiceCurrency",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "CURRENCY",
                        TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 1050,
                StartingPositionY = 705,
                Font = TemplateFontType.Arial_6_Regular
            });
            // The second label on the row starts at 1347, leaving room after the currency value
            // that begins at 1050.
            c.Elements.Add(new TemplateElement()
            {
                Name = "litInvoiceValue",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "Value :",
                        TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 1347,
                StartingPositionY = 705,
                Font = TemplateFontType.Arial_7_Regular
            });
            // The GOODSVALUE key starts 87 units after its Value label (1434 - 1347).
            c.Elements.Add(new TemplateElement()
            {
                Name = "varInvoiceValue",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "GOODSVALUE",
                        TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 1434,
                StartingPositionY = 705,
                Font = TemplateFontType.Arial_6_Regular
            });
            // Uses the 10-point font inside section E's right box, which spans x 1375 to 1680 and
            // y 980 to 1170. The shared COPY text sits below it at 1450,1130.
            c.Elements.Add(new TemplateElement()
            {
                Name = "litCustoms",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "CUSTOM'S",
                        TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 1385,
                StartingPositionY = 1070,
                Font = TemplateFontType.Arial_10_Regular
            });

            return c;
        }
        /// <summary>
        /// Copy 2 adds one element only: a RECEIVER'S label with the same coordinates and font that
        /// copy 1 uses for CUSTOM'S. It carries none of the invoice value rows.
        /// </summary>
        private Copy BuildCopy2()
        {
            Copy c = new Copy() { Index = 2 };
            c.Elements = new List<TemplateElement>();
            c.Elements.Add(new TemplateElement()
            {
                Name = "litReceivers",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "RECEIVER'S",
                        TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 1385,
                StartingPositionY = 1070,
                Font = TemplateFontType.Arial_10_Regular
            });

            return c;
        }

        /// <summary>
        /// Builds section A in the right column. A header bar sits at 345, followed by rows every
        /// 30 units from 375 to 525. Labels are at x 859 and 1315 and values at 977 and 1496.
        /// Unlike the matching receiver and collection blocks, several values here set MaxLength:
        /// 30 for the name and first street line, 60 for the second and third street lines on one
        /// row, and 25 for the contact name.
        /// </summary>
        private List<TemplateElement> BuildDeliveryAddress()
        {
            List<TemplateElement> l = new List<TemplateElement>();
            // In a Combined header, the text is placed 3 units right of and 3 units above the
            // rectangle's corner (862,342 against 859,345). The 820 by 44 rectangle spans the
            // column. Every section header in this file uses the same offsets and size, and only
            // these headers set PrintReversed.
            l.Add(new TemplateElement()
            {
                Name = "cmbDeliveryAddress",
                ElementType = ElementType.Combined,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "A.  Delivery Address",
                        TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 862,
                StartingPositionY = 342,
                PrintReversed = true,
                Font = TemplateFontType.Arial_10_Regular,
                Rectangle = new TemplateRectangle()
                {
                    StartingPositionX = 859,
                    StartingPositionY = 345,
                    Width = 820,
                    Height = 44
                }
            });
            // Each label shares a Y with its value. Labels use the 7-point font and values the
            // 6-point one, a pattern most rows in the file follow.
            l.Add(new TemplateElement()
            {
                Name = "litDeliveryName",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "Name :",
                        TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 859,
                StartingPositionY = 375,
                Font = TemplateFontType.Arial_7_Regular
            });
            // The value column at 977 starts 118 units after the label column at 859. The first
            // row sits 30 units below the header rectangle's top (345 + 30 = 375).
            l.Add(new TemplateElement()
            {
                Name = "varDeliveryName",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "DELIVERY.COMPANYNAME",
                        TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 977,
                StartingPositionY = 375,
                Font = TemplateFontType.Arial_6_Regular,
                MaxLength = 30
            });
            // The address label covers two rows, 405 and 435. The second row has no label of its
            // own.
            l.Add(new TemplateElement()
            {
                Name = "litDeliveryAddress",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "Address :",
                        TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 859,
                StartingPositionY = 405,
                Font = TemplateFontType.Arial_7_Regular
            });
            l.Add(new TemplateElement()
            {
                Name = "varDeliveryAddress1",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "DELIVERY.STREETADDRESS1",
                        TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 977,
                StartingPositionY = 405,
                Font = TemplateFontType.Arial_6_Regular,
                MaxLength = 30
            });
            // Holds the second and third street lines on one row: key, static ", ", key, in that
            // order. Its MaxLength of 60 is twice the 30 used by the single-line fields above.
            l.Add(new TemplateElement()
            {
                Name = "varDeliveryAddress2And3",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "DELIVERY.STREETADDRESS2",
                        TextType = TextType.VariableText
                    },
                    new TemplateTextValue()
                    {
                        Value = ", ",
                        TextType = TextType.StaticText
                    },
                    new TemplateTextValue()
                    {
                        Value = "DELIVERY.STREETADDRESS3",
                        TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 977,
                StartingPositionY = 435,
                Font = TemplateFontType.Arial_6_Regular,
                MaxLength = 60
            });
            // From this row on, each row carries two label/value pairs. The left pair is at
            // 859/977 and the right pair at 1315/1496.
            l.Add(new TemplateElement()
            {
                Name = "litDeliveryCity",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "City :",
                        TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 859,
                StartingPositionY = 465,
                Font = TemplateFontType.Arial_7_Regular
            });
            l.Add(new TemplateElement()
            {
                Name = "varDeliveryCity",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "DELIVERY.CITY",
                        TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 977,
                StartingPositionY = 465,
                Font = TemplateFontType.Arial_6_Regular
            });
            // The right-hand pair sits level with the city at 465. Its value at 1496 is 181 units
            // after the long Postal/Zip Code label at 1315.
            l.Add(new TemplateElement()
            {
                Name = "litReceiverPostCode",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "Postal/Zip Code :",
                        TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 1315,
                StartingPositionY = 465,
                Font = TemplateFontType.Arial_7_Regular
            });
            l.Add(new TemplateElement()
            {
                Name = "varReceiverPostCode",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "DELIVERY.POSTCODE",
                        TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 1496,
                StartingPositionY = 465,
                Font = TemplateFontType.Arial_6_Regular
            });
            l.Add(new TemplateElement()
            {
                Name = "litDeliveryProvince",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "Province :",
                        TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 859,
                StartingPositionY = 495,
                Font = TemplateFontType.Arial_7_Regular
            });
            l.Add(new TemplateElement()
            {
                Name = "varDeliveryProvince",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "DELIVERY.PROVINCE",
                        TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 977,
                StartingPositionY = 495,
                Font = TemplateFontType.Arial_6_Regular
            });
            // Labelled Location, but its value on the same row comes from the DELIVERY.COUNTRY
            // key.
            l.Add(new TemplateElement()
            {
                Name = "litDeliveryCountry",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "Location :",
                        TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 1315,
                StartingPositionY = 495,
                Font = TemplateFontType.Arial_7_Regular
            });
            l.Add(new TemplateElement()
            {
                Name = "varDeliveryCountry",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "DELIVERY.COUNTRY",
                        TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 1496,
                StartingPositionY = 495,
                Font = TemplateFontType.Arial_6_Regular
            });
            l.Add(new TemplateElement()
            {
                Name = "litDeliveryContactName",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "Contact Name :",
                        TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 859,
                StartingPositionY = 525,
                Font = TemplateFontType.Arial_7_Regular
            });
            // The value starts at 1012 rather than 977, after the longer Contact Name label. Its
            // MaxLength of 25 is the tightest in the block.
            l.Add(new TemplateElement()
            {
                Name = "varDeliveryContactName",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "DELIVERY.CONTACTNAME",
                        TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 1012,
                StartingPositionY = 525,
                Font = TemplateFontType.Arial_6_Regular,
                MaxLength = 25
            });
            l.Add(new TemplateElement()
            {
                Name = "litDeliveryPhone",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "Tel No :",
                        TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 1315,
                StartingPositionY = 525,
                Font = TemplateFontType.Arial_7_Regular
            });
            // The last row of section A is at 525. The section B header follows at 585.
            l.Add(new TemplateElement()
            {
                Name = "varDeliveryPhone",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "DELIVERY.CONTACTTELEPHONE",
                        TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 1496,
                StartingPositionY = 525,
                Font = TemplateFontType.Arial_6_Regular
            });

            return l;
        }
        /// <summary>
        /// Builds section E at the foot of the right column. A header sits at 945 and an
        /// extended-text account line at 975. Below them are two outlined boxes, each drawn from
        /// four separate 3-wide lines and spanning y 980 to 1170. The left box (x 862 to 1360)
        /// holds the receipt wording and a blank date and time line. The right box (x 1375 to 1680)
        /// holds the COPY wording, with the per-copy label from BuildCopy1 or BuildCopy2 at
        /// 1385,1070 above it. A last extended-text line sits at 1190, between the boxes and the
        /// bottom border at 1200.
        /// </summary>
        private List<TemplateElement> BuildInvoiceReceiver()
        {
            List<TemplateElement> l = new List<TemplateElement>();
            l.Add(new TemplateElement()
            {
                Name = "cmbInvoiceReceiver",
                ElementType = ElementType.Combined,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "E.  Invoice Receiver (Receiver's Account Number)",
                        TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 862,
                StartingPositionY = 942,
                PrintReversed = true,
                Font = TemplateFontType.Arial_10_Regular,
                Rectangle = new TemplateRectangle()
                {
                    StartingPositionX = 859,
                    StartingPositionY = 945,
                    Width = 820,
                    Height = 44
                }
            });
            // ReceiverAccount uses the ExtendedText type rather than VariableText, so it is
            // resolved as a separate kind of key from the DELIVERY and RECEIVER fields. It sits on
            // the first row under the header (945 + 30).
            l.Add(new TemplateElement()
            {
                Name = "extReceiverAccountNumber",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "ReceiverAccount",
                        TextType = TextType.ExtendedText
                    }
                },
                StartingPositionX = 859,
                StartingPositionY = 975,
                Font = TemplateFontType.Arial_6_Regular
            });
            // The left box is four Line elements: horizontals at 980 and 1170 and verticals at x
            // 862 and 1360. All share end points, so the edges meet at the corners.
            l.Add(new TemplateElement()
            {
                Name = "lineBox1_1H",
                ElementType = ElementType.Line,
                StartingPositionX = 862,
                StartingPositionY = 980,
                EndingPositionX = 1360,
                EndingPositionY = 980,
                Width = 3
            });
            // The bottom edge at 1170 matches the end Y of both verticals below.
            l.Add(new TemplateElement()
            {
                Name = "lineBox1_2H",
                ElementType = ElementType.Line,
                StartingPositionX = 862,
                StartingPositionY = 1170,
                EndingPositionX = 1360,
                EndingPositionY = 1170,
                Width = 3
            });
            // The left edge at 862 lines up with the header text's x rather than the rectangle's
            // 859.
            l.Add(new TemplateElement()
            {
                Name = "lineBox1_1V",
                ElementType = ElementType.Line,
                StartingPositionX = 862,
                StartingPositionY = 980,
                EndingPositionX = 862,
                EndingPositionY = 1170,
                Width = 3
            });
            l.Add(new TemplateElement()
            {
                Name = "lineBox1_2V",
                ElementType = ElementType.Line,
                StartingPositionX = 1360,
                StartingPositionY = 980,
                EndingPositionX = 1360,
                EndingPositionY = 1170,
                Width = 3
            });
            // The right box starts 15 units after the left box ends (1375 against 1360). It ends
            // at 1680, 10 units inside the right border line at 1690.
            l.Add(new TemplateElement()
            {
                Name = "lineBox2_1H",
                ElementType = ElementType.Line,
                StartingPositionX = 1375,
                StartingPositionY = 980,
                EndingPositionX = 1680,
                EndingPositionY = 980,
                Width = 3
            });
            l.Add(new TemplateElement()
            {
                Name = "lineBox2_2H",
                ElementType = ElementType.Line,
                StartingPositionX = 1375,
                StartingPositionY = 1170,
                EndingPositionX = 1680,
                EndingPositionY = 1170,
                Width = 3
            });
            // Its left vertical at 1375 also marks the x range used by the copy label and the
            // keep-for-reference text.
            l.Add(new TemplateElement()
            {
                Name = "lineBox2_1V",
                ElementType = ElementType.Line,
                StartingPositionX = 1375,
                StartingPositionY = 980,
                EndingPositionX = 1375,
                EndingPositionY = 1170,
                Width = 3
            });
            l.Add(new TemplateElement()
            {
                Name = "lineBox2_2V",
                ElementType = ElementType.Line,
                StartingPositionX = 1680,
                StartingPositionY = 980,
                EndingPositionX = 1680,
                EndingPositionY = 1170,
                Width = 3
            });
            // The receipt wording starts 30 units below the box top (980 + 30 = 1010). The name
            // line follows 30 units lower at 1040.
            l.Add(new TemplateElement()
            {
                Name = "litReceivedBy",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "Received by PELVAVIO",
                        TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 865,
                StartingPositionY = 1010,
                Font = TemplateFontType.Arial_6_Regular
            });
            l.Add(new TemplateElement()
            {
                Name = "litByName",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "by (Name) :",
                        TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 865,
                StartingPositionY = 1040,
                Font = TemplateFontType.Arial_6_Regular
            });
            // Runs of underscores leave the date and time blank. y 1165 puts the line just above
            // the box bottom at 1170, leaving a large empty area between 1040 and 1165.
            l.Add(new TemplateElement()
            {
                Name = "litDateTime",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "Date : ____/____/____    Time : ____:____",
                        TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 865,
                StartingPositionY = 1165,
                Font = TemplateFontType.Arial_6_Regular
            });
            // COPY uses the 10-point font at 1450,1130. It sits under the per-copy label at
            // 1385,1070, which is added only through the copy lists.
            l.Add(new TemplateElement()
            {
                Name = "litCopy",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "COPY",
                        TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 1450,
                StartingPositionY = 1130,
                Font = TemplateFontType.Arial_10_Regular
            });
            // Starts at 1385 like the per-copy label, and at y 1165 like the date line in the left
            // box.
            l.Add(new TemplateElement()
            {
                Name = "litKeep",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "Please Keep For Reference",
                        TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 1385,
                StartingPositionY = 1165,
                Font = TemplateFontType.Arial_6_Regular
            });
            // Holds two ExtendedText keys in one element, in the 4-point font, the smallest used
            // here. y 1190 is below both boxes and above the bottom border at 1200.
            l.Add(new TemplateElement()
            {
                Name = "toolboxInfo",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "ToolboxInfo",
                        TextType = TextType.ExtendedText
                    },
                    new TemplateTextValue()
                    {
                        Value = "LMFInfo",
                        TextType = TextType.ExtendedText
                    }
                },
                StartingPositionX = 865,
                StartingPositionY = 1190,
                Font = TemplateFontType.Arial_4_Regular
            });

            return l;
        }

        /// <summary>
        /// Builds sections C and D in the right column. Each is a header bar with one value row 30
        /// units under it (795 and 885). There are no label texts, so the header wording is the
        /// only caption for each value.
        /// </summary>
        private List<TemplateElement> BuildInstructionsAndReference()
        {
            List<TemplateElement> l = new List<TemplateElement>();
            l.Add(new TemplateElement()
            {
                Name = "cmbInstructions",
                ElementType = ElementType.Combined,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "C.  Special Delivery Instructions",
                        TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 862,
                StartingPositionY = 762,
                PrintReversed = true,
                Font = TemplateFontType.Arial_10_Regular,
                Rectangle = new TemplateRectangle()
                {
                    StartingPositionX = 859,
                    StartingPositionY = 765,
                    Width = 820,
                    Height = 44
                }
            });
            // The DELIVERYINST value row sits at the header rectangle's top plus 30 (765 + 30).
            l.Add(new TemplateElement()
            {
                Name = "varSpecialInstructions",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "DELIVERYINST",
                        TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 859,
                StartingPositionY = 795,
                Font = TemplateFontType.Arial_6_Regular
            });
            // Section D's header starts 90 units below section C's (855 - 765), leaving two empty
            // rows after the instructions value.
            l.Add(new TemplateElement()
            {
                Name = "cmbReference",
                ElementType = ElementType.Combined,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "D.  Customer Reference",
                        TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 862,
                StartingPositionY = 852,
                PrintReversed = true,
                Font = TemplateFontType.Arial_10_Regular,
                Rectangle = new TemplateRectangle()
                {
                    StartingPositionX = 859,
                    StartingPositionY = 855,
                    Width = 820,
                    Height = 44
                }
            });
            // The CUSTOMERREF value row sits at 885. Section E's header follows at 945.
            l.Add(new TemplateElement()
            {
                Name = "varReference",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "CUSTOMERREF",
                        TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 859,
                StartingPositionY = 885,
                Font = TemplateFontType.Arial_6_Regular
            });

            return l;
        }
        /// <summary>
        /// Builds section B in the right column: a header at 585 and one tax number row at 615. The
        /// invoice value rows at 675 and 705 are added only in BuildCopy1, so this shared list
        /// stops at 615.
        /// </summary>
        private List<TemplateElement> BuildDutiableDetails()
        {
            List<TemplateElement> l = new List<TemplateElement>();
            l.Add(new TemplateElement()
            {
                Name = "cmbShipmentDetails",
                ElementType = ElementType.Combined,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "B.  Dutiable Shipment Details",
                        TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 862,
                StartingPositionY = 582,
                PrintReversed = true,
                Font = TemplateFontType.Arial_10_Regular,
                Rectangle = new TemplateRectangle()
                {
                    StartingPositionX = 859,
                    StartingPositionY = 585,
                    Width = 820,
                    Height = 44
                }
            });
            // The tax number label is the longest on the row, which pushes its value further right
            // than in other right-column rows.
            l.Add(new TemplateElement()
            {
                Name = "litTaxID",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "Receivers VAT/TVA/BTW/MWST No. :",
                        TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 859,
                StartingPositionY = 615,
                Font = TemplateFontType.Arial_7_Regular
            });
            // The value starts at 1200 rather than the usual 977 value column, leaving room for
            // the long label at 859.
            l.Add(new TemplateElement()
            {
                Name = "varTaxID",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "RECEIVER.VAT",
                        TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 1200,
                StartingPositionY = 615,
                Font = TemplateFontType.Arial_6_Regular
            });

            return l;
        }
        /// <summary>
        /// Builds section 4, the tallest block in the left column. A header sits at 795. Service
        /// and option rows follow every 30 units from 825 to 975, then insurance at 1005, then the
        /// signature and shipment date at 1095. Four liability lines come last, at 20-unit steps
        /// from 1130 to 1190 in the 4-point font. Two ExtendedText items, dangerous goods and
        /// payer, sit at x 550 beside the first and third option rows.
        /// </summary>
        private List<TemplateElement> BuildServices()
        {
            List<TemplateElement> l = new List<TemplateElement>();
            l.Add(new TemplateElement()
            {
                Name = "cmbServices",
                ElementType = ElementType.Combined,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "4.  Services",
                        TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 32,
                StartingPositionY = 792,
                PrintReversed = true,
                Font = TemplateFontType.Arial_10_Regular,
                Rectangle = new TemplateRectangle()
                {
                    StartingPositionX = 29,
                    StartingPositionY = 795,
                    Width = 820,
                    Height = 44
                }
            });
            // The Service label is at 32 and its value at 130. The same x pair is used by the
            // Options label and every option row below.
            l.Add(new TemplateElement()
            {
                Name = "litService",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "Service :",
                        TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 32,
                StartingPositionY = 825,
                Font = TemplateFontType.Arial_7_Regular
            });
            // One row built from five pieces in order: the DIVISION key, a space, the PRODUCTCODE
            // key, a space, and the SERVICEDESCRIPTION key. The single static spaces keep the
            // three keys apart.
            l.Add(new TemplateElement()
            {
                Name = "varService",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "DIVISION",
                        TextType = TextType.VariableText
                    },
                    new TemplateTextValue()
                    {
                        Value = " ",
                        TextType = TextType.StaticText
                    },
                    new TemplateTextValue()
                    {
                        Value = "PRODUCTCODE",
                        TextType = TextType.VariableText
                    },
                    new TemplateTextValue()
                    {
                        Value = " ",
                        TextType = TextType.StaticText
                    },
                    new TemplateTextValue()
                    {
                        Value = "SERVICEDESCRIPTION",
                        TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 130,
                StartingPositionY = 825,
                Font = TemplateFontType.Arial_6_Regular
            });
            // The Options label appears only on the first option row. The other four option values
            // have no label beside them.
            l.Add(new TemplateElement()
            {
                Name = "litOption",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "Options :",
                        TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 32,
                StartingPositionY = 855,
                Font = TemplateFontType.Arial_7_Regular
            });
            // Options are five separate keyed rows at x 130, with y values 855, 885, 915, 945 and
            // 975.
            l.Add(new TemplateElement()
            {
                Name = "varOption1",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "OPTION1",
                        TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 130,
                StartingPositionY = 855,
                Font = TemplateFontType.Arial_6_Regular
            });
            // This extended text at 550 shares the first option row. It uses the 7-point label
            // font rather than the 6-point value font.
            l.Add(new TemplateElement()
            {
                Name = "extDangerousGoods",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "DangerousGoods",
                        TextType = TextType.ExtendedText
                    }
                },
                StartingPositionX = 550,
                StartingPositionY = 855,
                Font = TemplateFontType.Arial_7_Regular
            });
            // Second option row at 855 + 30 = 885. Nothing else shares this row.
            l.Add(new TemplateElement()
            {
                Name = "varOption2",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "OPTION2",
                        TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 130,
                StartingPositionY = 885,
                Font = TemplateFontType.Arial_6_Regular
            });
            l.Add(new TemplateElement()
            {
                Name = "varOption3",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "OPTION3",
                        TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 130,
                StartingPositionY = 915,
                Font = TemplateFontType.Arial_6_Regular
            });
            // Payer shares the third option row at 915, at the same x 550 and font as the
            // dangerous goods item above.
            l.Add(new TemplateElement()
            {
                Name = "extPayer",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "Payer",
                        TextType = TextType.ExtendedText
                    }
                },
                StartingPositionX = 550,
                StartingPositionY = 915,
                Font = TemplateFontType.Arial_7_Regular
            });
            // The fourth and fifth option rows at 945 and 975 are the last rows before insurance.
            l.Add(new TemplateElement()
            {
                Name = "varOption4",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "OPTION4",
                        TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 130,
                StartingPositionY = 945,
                Font = TemplateFontType.Arial_6_Regular
            });
            l.Add(new TemplateElement()
            {
                Name = "varOption5",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "OPTION5",
                        TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 130,
                StartingPositionY = 975,
                Font = TemplateFontType.Arial_6_Regular
            });
            // The insurance row at 1005 follows the last option row (975 + 30). Its currency value
            // is at 250, after the long label, and its value pair is at 550/637.
            l.Add(new TemplateElement()
            {
                Name = "litInsuranceCurrency",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "Insurance Currency :",
                        TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 32,
                StartingPositionY = 1005,
                Font = TemplateFontType.Arial_7_Regular
            });
            l.Add(new TemplateElement()
            {
                Name = "varInsuranceCurrency",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "INSURANCECURRENCY",
                        TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 250,
                StartingPositionY = 1005,
                Font = TemplateFontType.Arial_6_Regular
            });
            l.Add(new TemplateElement()
            {
                Name = "litInsuranceValue",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "Value :",
                        TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 550,
                StartingPositionY = 1005,
                Font = TemplateFontType.Arial_7_Regular
            });
            l.Add(new TemplateElement()
            {
                Name = "varInsuranceValue",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "INSURANCEVALUE",
                        TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 637,
                StartingPositionY = 1005,
                Font = TemplateFontType.Arial_6_Regular
            });
            // The signature row at 1095 leaves two empty rows after insurance (1035 and 1065).
            // Underscores leave the signature blank.
            l.Add(new TemplateElement()
            {
                Name = "litSenderSignature",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "Sender's Signature :   _____________________________",
                        TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 32,
                StartingPositionY = 1095,
                Font = TemplateFontType.Arial_7_Regular
            });
            // The Date label at 600 shares the signature row. Its value follows at 669.
            l.Add(new TemplateElement()
            {
                Name = "litDate",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "Date :",
                        TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 600,
                StartingPositionY = 1095,
                Font = TemplateFontType.Arial_7_Regular
            });
            // Prints the SHIPMENTDATE key after the Date label on the signature row.
            l.Add(new TemplateElement()
            {
                Name = "varPickupDate",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "SHIPMENTDATE",
                        TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 669,
                StartingPositionY = 1095,
                Font = TemplateFontType.Arial_6_Regular
            });            
            // The fine print is split over four elements 20 units apart rather than the usual 30,
            // in line with the smaller 4-point font. The second and third elements form one
            // sentence split across two lines, so their Y order has to be kept.
            l.Add(new TemplateElement()
            {
                Name = "litLiability1",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "PELVAVIO'S LIABILITY FOR LOSS, DAMAGE AND DELAY IS LIMITED BY THE CMR CONVENTION OR THE WARSAW CONVENTION, WHICHEVER IS APPLICABLE.",
                        TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 32,
                StartingPositionY = 1130,
                Font = TemplateFontType.Arial_4_Regular
            });
            // The text ends with a comma because the sentence continues in the next element at
            // 1170.
            l.Add(new TemplateElement()
            {
                Name = "litLiability2",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "THE SENDER AGREES THAT THE GENERAL CONDITIONS, ACCESSIBLE VIA HTTPS://WWW.CARRIER.EXAMPLE/EXPRESS/EN_GB/SITE/TERMS-CONDITIONS.HTML,",
                        TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 32,
                StartingPositionY = 1150,
                Font = TemplateFontType.Arial_4_Regular
            });
            // Starts with a space because it continues the sentence from the element above.
            l.Add(new TemplateElement()
            {
                Name = "litLiability3",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = " ARE ACCEPTABLE AND GOVERN THIS CONTRACT.",
                        TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 32,
                StartingPositionY = 1170,
                Font = TemplateFontType.Arial_4_Regular
            });
            // The last fine-print line at 1190 is 10 units above the bottom border at 1200.
            l.Add(new TemplateElement()
            {
                Name = "litLiability4",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "IF NO SERVICE OR BILLING OPTION IS SELECTED THEN THE FASTEST AVAILABLE SERVICE WILL BE CHARGED TO THE SENDER.",
                        TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 32,
                StartingPositionY = 1190,
                Font = TemplateFontType.Arial_4_Regular
            });

            return l;
        }

        /// <summary>
        /// Builds section 3 in the left column. A header sits at 585. The description label is at
        /// 615, with its value on its own line beneath at 645, both at x 32. The harmonized code
        /// row is at 705. A totals row at 735 holds three label/value pairs at x 32/250, 300/450
        /// and 550/710. The row at 675 is left empty.
        /// </summary>
        private List<TemplateElement> BuildGoods()
        {
            List<TemplateElement> l = new List<TemplateElement>();
            l.Add(new TemplateElement()
            {
                Name = "cmbGoods",
                ElementType = ElementType.Combined,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "3.  Goods",
                        TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 32,
                StartingPositionY = 582,
                PrintReversed = true,
                Font = TemplateFontType.Arial_10_Regular,
                Rectangle = new TemplateRectangle()
                {
                    StartingPositionX = 29,
                    StartingPositionY = 585,
                    Width = 820,
                    Height = 44
                }
            });
            l.Add(new TemplateElement()
            {
                Name = "litDescriptionOfGoods",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "General Description :",
                        TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 32,
                StartingPositionY = 615,
                Font = TemplateFontType.Arial_7_Regular
            });
            // The value is placed under its label at the same x 32, rather than beside it as in
            // other rows.
            l.Add(new TemplateElement()
            {
                Name = "varDescriptionOfGoods",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "GOODSDESC1",
                        TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 32,
                StartingPositionY = 645,
                Font = TemplateFontType.Arial_6_Regular
            });
            // The harmonized code row follows the description value by 60 units (705 - 645),
            // skipping the 675 row.
            l.Add(new TemplateElement()
            {
                Name = "litHarmonizedCode",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {

                    new TemplateTextValue()
                    {
                        Value = "Harmonized Tariff Code :",
                        TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 32,
                StartingPositionY = 705,
                Font = TemplateFontType.Arial_7_Regular
            });
            // Uses an ExtendedText key for the tariff code, unlike the VariableText keys of the
            // other goods rows. Its value starts at 300.
            l.Add(new TemplateElement()
            {
                Name = "extHarmonizedCode",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "HarmonizedCode",
                        TextType = TextType.ExtendedText
                    }
                },
                StartingPositionX = 300,
                StartingPositionY = 705,
                Font = TemplateFontType.Arial_6_Regular
            });
            // Count, weight and volume share y 735. Each value sits between its own label and the
            // next label: 250 before 300, and 450 before 550.
            l.Add(new TemplateElement()
            {
                Name = "litTotalPackages",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "Total Packages :",
                        TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 32,
                StartingPositionY = 735,
                Font = TemplateFontType.Arial_7_Regular
            });
            l.Add(new TemplateElement()
            {
                Name = "varPieceTotalPieces",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "TOTALITEMS",
                        TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 250,
                StartingPositionY = 735,
                Font = TemplateFontType.Arial_6_Regular
            });
            l.Add(new TemplateElement()
            {
                Name = "litWeight",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "Total Weight :",
                        TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 300,
                StartingPositionY = 735,
                Font = TemplateFontType.Arial_7_Regular
            });
            // The weight value at 450 ends before the volume label at 550 begins.
            l.Add(new TemplateElement()
            {
                Name = "varTotalWeight",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "TOTALWEIGHT",
                        TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 450,
                StartingPositionY = 735,
                Font = TemplateFontType.Arial_6_Regular
            });
            l.Add(new TemplateElement()
            {
                Name = "litTotalVolume",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "Total Volume :",
                        TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 550,
                StartingPositionY = 735,
                Font = TemplateFontType.Arial_7_Regular
            });
            // The volume value at 710 is the last item on the row, in a column whose header
            // rectangle ends at 29 + 820 = 849.
            l.Add(new TemplateElement()
            {
                Name = "varTotalVolume",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "TOTALVOLUME",
                        TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 710,
                StartingPositionY = 735,
                Font = TemplateFontType.Arial_6_Regular
            });

            return l;
        }
        /// <summary>
        /// Builds section 2 in the left column, on the same row grid as section 1. A header sits at
        /// 345, followed by rows from 375 to 525 in steps of 30. Labels are at 32 and 488 and
        /// values at 220 and 669. Every value comes from a RECEIVER key, and none sets MaxLength,
        /// unlike the delivery block in section A.
        /// </summary>
        private List<TemplateElement> BuildReceiverAddress()
        {
            List<TemplateElement> l = new List<TemplateElement>();
            l.Add(new TemplateElement()
            {
                Name = "cmbReceiverAddress",
                ElementType = ElementType.Combined,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "2.  To (Receiver Address)",
                        TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 32,
                StartingPositionY = 342,
                PrintReversed = true,
                Font = TemplateFontType.Arial_10_Regular,
                Rectangle = new TemplateRectangle()
                {
                    StartingPositionX = 29,
                    StartingPositionY = 345,
                    Width = 820,
                    Height = 44
                }
            });
            l.Add(new TemplateElement()
            {
                Name = "litReceiverName",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "Name :",
                        TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 32,
                StartingPositionY = 375,
                Font = TemplateFontType.Arial_7_Regular
            });
            // The receiver name value at 220 starts 188 units after the label at 32. The same
            // value x is used for every left-hand value in this block.
            l.Add(new TemplateElement()
            {
                Name = "varDeliveryName",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "RECEIVER.COMPANYNAME",
                        TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 220,
                StartingPositionY = 375,
                Font = TemplateFontType.Arial_6_Regular
            });
            l.Add(new TemplateElement()
            {
                Name = "litReceiverAddress",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "Address :",
                        TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 32,
                StartingPositionY = 405,
                Font = TemplateFontType.Arial_7_Regular
            });
            l.Add(new TemplateElement()
            {
                Name = "varDeliveryAddress1",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "RECEIVER.STREETADDRESS1",
                        TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 220,
                StartingPositionY = 405,
                Font = TemplateFontType.Arial_6_Regular
            });
            // Holds the second and third street lines on one row: key, static ", ", key, in the
            // same pattern as the other address blocks.
            l.Add(new TemplateElement()
            {
                Name = "varDeliveryAddress2",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "RECEIVER.STREETADDRESS2",
                        TextType = TextType.VariableText
                    },
                    new TemplateTextValue()
                    {
                        Value = ", ",
                        TextType = TextType.StaticText
                    },
                    new TemplateTextValue()
                    {
                        Value = "RECEIVER.STREETADDRESS3",
                        TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 220,
                StartingPositionY = 435,
                Font = TemplateFontType.Arial_6_Regular
            });
            // From the city row on, each row carries two label/value pairs: 32/220 on the left and
            // 488/669 on the right.
            l.Add(new TemplateElement()
            {
                Name = "litToCity",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "City :",
                        TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 32,
                StartingPositionY = 465,
                Font = TemplateFontType.Arial_7_Regular
            });
            l.Add(new TemplateElement()
            {
                Name = "varToCity",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "RECEIVER.CITY",
                        TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 220,
                StartingPositionY = 465,
                Font = TemplateFontType.Arial_6_Regular
            });
            l.Add(new TemplateElement()
            {
                Name = "litReceiverPostCode",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "Postal/Zip Code :",
                        TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 488,
                StartingPositionY = 465,
                Font = TemplateFontType.Arial_7_Regular
            });
            l.Add(new TemplateElement()
            {
                Name = "varReceiverPostCode",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "RECEIVER.POSTCODE",
                        TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 669,
                StartingPositionY = 465,
                Font = TemplateFontType.Arial_6_Regular
            });
            l.Add(new TemplateElement()
            {
                Name = "litToProvince",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "Province :",
                        TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 32,
                StartingPositionY = 495,
                Font = TemplateFontType.Arial_7_Regular
            });
            l.Add(new TemplateElement()
            {
                Name = "varToProvince",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "RECEIVER.PROVINCE",
                        TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 220,
                StartingPositionY = 495,
                Font = TemplateFontType.Arial_6_Regular
            });
            // Labelled Location, but its value on the same row comes from the RECEIVER.COUNTRY
            // key.
            l.Add(new TemplateElement()
            {
                Name = "litReceiverCountry",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "Location :",
                        TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 488,
                StartingPositionY = 495,
                Font = TemplateFontType.Arial_7_Regular
            });
            l.Add(new TemplateElement()
            {
                Name = "varReceiverCountry",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "RECEIVER.COUNTRY",
                        TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 669,
                StartingPositionY = 495,
                Font = TemplateFontType.Arial_6_Regular
            });
            l.Add(new TemplateElement()
            {
                Name = "litToContactName",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "Contact Name :",
                        TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 32,
                StartingPositionY = 525,
                Font = TemplateFontType.Arial_7_Regular
            });
            l.Add(new TemplateElement()
            {
                Name = "varToContactName",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "RECEIVER.CONTACTNAME",
                        TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 220,
                StartingPositionY = 525,
                Font = TemplateFontType.Arial_6_Regular
            });
            l.Add(new TemplateElement()
            {
                Name = "litToPhone",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "Tel No :",
                        TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 488,
                StartingPositionY = 525,
                Font = TemplateFontType.Arial_7_Regular
            });
            // The last receiver row is at 525. The goods header follows at 585.
            l.Add(new TemplateElement()
            {
                Name = "varToPhone",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "RECEIVER.CONTACTTELEPHONE",
                        TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 669,
                StartingPositionY = 525,
                Font = TemplateFontType.Arial_6_Regular
            });

            return l;
        }
        /// <summary>
        /// Builds section 1 at the top of the left column. A header sits at 73, followed by seven
        /// rows from 105 to 285 every 30 units. The first row is the sender account. The rest
        /// follow the same label/value grid as section 2, with values from COLLECTION keys.
        /// </summary>
        private List<TemplateElement> BuildCollectionAddress()
        {
            List<TemplateElement> l = new List<TemplateElement>();
            // The header text at y 70 is the highest section text on the page, 55 units below the
            // top border line at 15.
            l.Add(new TemplateElement()
            {
                Name = "cmbCollectionAddress",
                ElementType = ElementType.Combined,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "1.  From (Collection Address)",
                        TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 32,
                StartingPositionY = 70,
                PrintReversed = true,
                Font = TemplateFontType.Arial_10_Regular,
                Rectangle = new TemplateRectangle()
                {
                    StartingPositionX = 29,
                    StartingPositionY = 73,
                    Width = 820,
                    Height = 44
                }
            });
            l.Add(new TemplateElement()
            {
                Name = "litSenderAccount",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "Sender's Account No :",
                        TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 32,
                StartingPositionY = 105,
                Font = TemplateFontType.Arial_7_Regular
            });
            // The account value comes from the SENDER.ACCOUNT key rather than a COLLECTION key. It
            // starts at 270, further right than the 220 value column, after the longer account
            // label.
            l.Add(new TemplateElement()
            {
                Name = "varSenderAccount",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "SENDER.ACCOUNT",
                        TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 270,
                StartingPositionY = 105,
                Font = TemplateFontType.Arial_6_Regular
            });
            l.Add(new TemplateElement()
            {
                Name = "litCollectionName",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "Name :",
                        TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 32,
                StartingPositionY = 135,
                Font = TemplateFontType.Arial_7_Regular
            });
            l.Add(new TemplateElement()
            {
                Name = "varSenderName",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "COLLECTION.COMPANYNAME",
                        TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 220,
                StartingPositionY = 135,
                Font = TemplateFontType.Arial_6_Regular
            });
            l.Add(new TemplateElement()
            {
                Name = "litCollectionAddress",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "Address :",
                        TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 32,
                StartingPositionY = 165,
                Font = TemplateFontType.Arial_7_Regular
            });
            l.Add(new TemplateElement()
            {
                Name = "varSenderAddress1",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "COLLECTION.STREETADDRESS1",
                        TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 220,
                StartingPositionY = 165,
                Font = TemplateFontType.Arial_6_Regular
            });
            // Holds the second and third street lines on one row at 195: key, static ", ", key.
            // The Address label on the row above has no partner on this row.
            l.Add(new TemplateElement()
            {
                Name = "varSenderAddress2",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "COLLECTION.STREETADDRESS2",
                        TextType = TextType.VariableText
                    },
                    new TemplateTextValue()
                    {
                        Value = ", ",
                        TextType = TextType.StaticText
                    },
                    new TemplateTextValue()
                    {
                        Value = "COLLECTION.STREETADDRESS3",
                        TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 220,
                StartingPositionY = 195,
                Font = TemplateFontType.Arial_6_Regular
            });
            l.Add(new TemplateElement()
            {
                Name = "litFromCity",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "City :",
                        TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 32,
                StartingPositionY = 225,
                Font = TemplateFontType.Arial_7_Regular
            });
            l.Add(new TemplateElement()
            {
                Name = "varSenderCity",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "COLLECTION.CITY",
                        TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 220,
                StartingPositionY = 225,
                Font = TemplateFontType.Arial_6_Regular
            });
            // The right-hand pair on the city row sits at 488/669, the same x values section 2
            // uses.
            l.Add(new TemplateElement()
            {
                Name = "litSenderPostCode",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "Postal/Zip Code :",
                        TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 488,
                StartingPositionY = 225,
                Font = TemplateFontType.Arial_7_Regular
            });
            l.Add(new TemplateElement()
            {
                Name = "varSenderPostCode",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "COLLECTION.POSTCODE",
                        TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 669,
                StartingPositionY = 225,
                Font = TemplateFontType.Arial_6_Regular
            });
            l.Add(new TemplateElement()
            {
                Name = "litSenderProvince",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "Province :",
                        TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 32,
                StartingPositionY = 255,
                Font = TemplateFontType.Arial_7_Regular
            });
            l.Add(new TemplateElement()
            {
                Name = "varSenderProvince",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "COLLECTION.PROVINCE",
                        TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 220,
                StartingPositionY = 255,
                Font = TemplateFontType.Arial_6_Regular
            });
            l.Add(new TemplateElement()
            {
                Name = "litSenderCountry",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "Location :",
                        TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 488,
                StartingPositionY = 255,
                Font = TemplateFontType.Arial_7_Regular
            });
            l.Add(new TemplateElement()
            {
                Name = "varSenderCountry",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "COLLECTION.COUNTRY",
                        TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 669,
                StartingPositionY = 255,
                Font = TemplateFontType.Arial_6_Regular
            });
            l.Add(new TemplateElement()
            {
                Name = "litSenderContactName",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "Contact Name :",
                        TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 32,
                StartingPositionY = 285,
                Font = TemplateFontType.Arial_7_Regular
            });
            l.Add(new TemplateElement()
            {
                Name = "varSenderContactName",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "COLLECTION.CONTACTNAME",
                        TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 220,
                StartingPositionY = 285,
                Font = TemplateFontType.Arial_6_Regular
            });
            l.Add(new TemplateElement()
            {
                Name = "litSenderPhone",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "Tel No :",
                        TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 488,
                StartingPositionY = 285,
                Font = TemplateFontType.Arial_7_Regular
            });
            // The last row at 285 ends the block 2 units above the top-right box's bottom edge at
            // 287, on the right side of the page.
            l.Add(new TemplateElement()
            {
                Name = "varSenderPhone",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "COLLECTION.CONTACTTELEPHONE",
                        TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 669,
                StartingPositionY = 285,
                Font = TemplateFontType.Arial_6_Regular
            });

            return l;
        }
        /// <summary>
        /// Builds the right-hand block above section A. It has an outline of six 3-wide lines, a
        /// brand text, enquiry wording, and the consignment number twice as text and once as a Code
        /// 39 barcode. The outline is notched. The top edge runs only from 859 to 1436, drops at x
        /// 1435 to y 150, then runs right to 1673. As a result, the brand text at 1475,130 sits
        /// above the notch, outside the outline. The bottom edge at 287 closes the shape across its
        /// full width.
        /// </summary>
        private List<TemplateElement> BuildTopRightCorner()
        {
            List<TemplateElement> l = new List<TemplateElement>();
          

            // The brand text at y 130 is above the notch edge at 150 and right of the notch
            // vertical at 1435.
            l.Add(new TemplateElement()
            {
                Name = "litPELVAVIO",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "PELVAVIO",
                        TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 1475,
                StartingPositionY = 130,
                Font = TemplateFontType.Arial_10_Regular
            });
            // The top edge at y 29 is 14 units inside the page border at 15. It stops at 1436, one
            // unit past the notch vertical at 1435.
            l.Add(new TemplateElement()
            {
                Name = "line3H",
                ElementType = ElementType.Line,
                StartingPositionX = 859,
                StartingPositionY = 29,
                EndingPositionX = 1436,
                EndingPositionY = 29,
                Width = 3
            });
            // The notch's lower edge at y 150 runs from 1434 to 1673. It overlaps the notch
            // vertical at 1435 and the right vertical at 1671.
            l.Add(new TemplateElement()
            {
                Name = "line4H",
                ElementType = ElementType.Line,
                StartingPositionX = 1434,
                StartingPositionY = 150,
                EndingPositionX = 1673,
                EndingPositionY = 150,
                Width = 3
            });
            // The bottom edge at 287 spans the whole block from 859 to 1673. It is the only
            // horizontal that reaches both sides.
            l.Add(new TemplateElement()
            {
                Name = "line5H",
                ElementType = ElementType.Line,
                StartingPositionX = 859,
                StartingPositionY = 287,
                EndingPositionX = 1673,
                EndingPositionY = 287,
                Width = 3
            });
            // The left edge at 861 runs the full height from 29 to 287.
            l.Add(new TemplateElement()
            {
                Name = "line3V",
                ElementType = ElementType.Line,
                StartingPositionX = 861,
                StartingPositionY = 29,
                EndingPositionX = 861,
                EndingPositionY = 287,
                Width = 3
            });
            // The notch vertical at 1435 runs only from 29 to 150, joining the top edge to the
            // notch's lower edge.
            l.Add(new TemplateElement()
            {
                Name = "line4V",
                ElementType = ElementType.Line,
                StartingPositionX = 1435,
                StartingPositionY = 29,
                EndingPositionX = 1435,
                EndingPositionY = 150,
                Width = 3
            });
            // The right edge at 1671 starts at the notch height of 150, not at 29, which leaves
            // the notch open above it.
            l.Add(new TemplateElement()
            {
                Name = "line5V",
                ElementType = ElementType.Line,
                StartingPositionX = 1671,
                StartingPositionY = 150,
                EndingPositionX = 1671,
                EndingPositionY = 287,
                Width = 3
            });
            // The enquiry wording takes two lines (200 and 230) above the starred number at 265,
            // all starting at 1415.
            l.Add(new TemplateElement()
            {
                Name = "litQuote1",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "Please quote this Number",
                        TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 1415,
                StartingPositionY = 200,
                Font = TemplateFontType.Arial_6_Regular
            });
            l.Add(new TemplateElement()
            {
                Name = "litQuote2",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "if you have an enquiry.",
                        TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 1415,
                StartingPositionY = 230,
                Font = TemplateFontType.Arial_6_Regular
            });
            // The asterisks around CONNUMBER are separate static pieces. They mirror the asterisk
            // start and stop character used by Code 39.
            l.Add(new TemplateElement()
            {
                Name = "varQuoteConNumber",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "*",
                        TextType = TextType.StaticText
                    },
                    new TemplateTextValue()
                    {
                        Value = "CONNUMBER",
                        TextType = TextType.VariableText
                    },
                    new TemplateTextValue()
                    {
                        Value = "*",
                        TextType = TextType.StaticText
                    }
                },
                StartingPositionX = 1415,
                StartingPositionY = 265,
                Font = TemplateFontType.Arial_10_Regular
            });
            // The barcode element sets Width and Height instead of a Font. CONNUMBER is its only
            // value. It starts at 880, inside the outline's left part.
            l.Add(new TemplateElement()
            {
                Name = "barcode39",
                ElementType = ElementType.Barcode_39,
                Values = new List<TemplateTextValue>()
                {
                    new TemplateTextValue()
                    {
                        Value = "CONNUMBER",
                        TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 880,
                StartingPositionY = 205,
                Width = 500,
                Height = 150
            });

            // A plain-text copy of the number in the 10-point font at 1000,275, inside the
            // outline's left part, alongside the barcode.
            l.Add(new TemplateElement()
            {
                Name = "barcode39",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                {
                        new TemplateTextValue()
                    {
                        Value = "CONNUMBER",
                        TextType = TextType.VariableText
                    }
                },
                StartingPositionX = 1000,
                StartingPositionY = 275,
                Font = TemplateFontType.Arial_10_Regular
            });

            return l;
        }
        /// <summary>
        /// Builds the page frame from four 8-wide lines. The horizontals sit at y 15 and 1200 and
        /// run from x 11 to 1693. The verticals sit at x 15 and 1690 and run from 15 to 1200. The
        /// horizontals extend past the verticals' centre lines at both ends (11 before 15, 1693
        /// after 1690).
        /// </summary>
        private List<TemplateElement> BuildBorder()
        {
            List<TemplateElement> l = new List<TemplateElement>();
            l.Add(new TemplateElement()
            {
                Name = "line1H",
                ElementType = ElementType.Line,
                StartingPositionX = 11,
                StartingPositionY = 15,
                EndingPositionX = 1693,
                EndingPositionY = 15,
                Width = 8
            });
            // The bottom line at 1200 is the lowest Y used on the page. The fine print at 1190 and
            // the extended-text line at 1190 sit just above it.
            l.Add(new TemplateElement()
            {
                Name = "line2H",
                ElementType = ElementType.Line,
                StartingPositionX = 11,
                StartingPositionY = 1200,
                EndingPositionX = 1693,
                EndingPositionY = 1200,
                Width = 8
            });
            // The left border at 15 lies 14 units left of the section rectangles, which start at
            // 29.
            l.Add(new TemplateElement()
            {
                Name = "line1v",
                ElementType = ElementType.Line,
                StartingPositionX = 15,
                StartingPositionY = 15,
                EndingPositionX = 15,
                EndingPositionY = 1200,
                Width = 8
            });
            // The right border at 1690 lies 10 units right of the right-column rectangles, which
            // end at 859 + 820 = 1679, and of section E's right box edge at 1680.
            l.Add(new TemplateElement()
            {
                Name = "line2V",
                ElementType = ElementType.Line,
                StartingPositionX = 1690,
                StartingPositionY = 15,
                EndingPositionX = 1690,
                EndingPositionY = 1200,
                Width = 8
            });
            return l;
        }

        #endregion        
    }
}
