/*
 * Builds, in code, a fixed print template for one sheet that holds two label copies and a receipt.
 * BuildRalriniaLabelTemplateSeed is the only entry point and fills the caller's PrintTemplate. It
 * first registers the reusable grid from BuildRegion, then appends the return label, the courier
 * copy and the receipt to Body, in that order. Every other method creates and returns a fresh list
 * of TemplateElement objects from literal coordinates, fonts and text parts, and no state is
 * shared between calls. StaticText parts hold wording, while VariableText parts hold dotted data
 * keys such as sender.name, and several keys repeat across sections.
 */
using System.Collections.Generic;
using PELVAVIO.Shipping.BusinessObjects.Print;
using PELVAVIO.Shipping.BusinessObjects.Print.Template;
using ElementType = PELVAVIO.Shipping.BusinessObjects.Print.Template.ElementType;

namespace PELVAVIO.Print.Templates
{
    /// <summary>
    /// Seeds the fixed layout for the RalriNia form. The sheet holds three stacked parts. The return
    /// label and the courier copy each place the shared "RalriNiaAirwayBill" region at a different Y
    /// offset. The receipt is drawn directly in page coordinates below them.
    /// </summary>
    class RalriniaLabelTemplateSeed
    {
        /// <summary>
        /// Fills the passed template in place; pt itself is never reassigned, so it is the caller's
        /// object that changes. Both pt and pt.DocumentTypes must already exist, because
        /// DocumentTypes is written through rather than replaced, and a null in either throws
        /// NullReferenceException. Regions and Body are replaced by new lists instead of being
        /// appended to, so running this twice on the same template rebuilds the same content rather
        /// than doubling it.
        /// </summary>
        internal void BuildRalriniaLabelTemplateSeed(ref PrintTemplate pt)
        {
            pt.Name = "RalriniaLabel";
            pt.Description = "PELVAVIO Ralrinia Label";
            // These three settings describe the template as a base template for its document type.
            // No base document type is set, so it does not build on another template.
            pt.DocumentTypes.TemplateType = TemplateType.BASE;
            pt.DocumentTypes.DocumentType = DocumentType.LAROSELABEL;
            pt.DocumentTypes.BaseDocumentType = DocumentType.NONE;
            // 210 by 297 is the A4 sheet size when read as millimetres. Element coordinates in
            // this file go up to about 1600 on X and 2370 on Y, so they are not given in the same
            // numbers as these dimensions.
            pt.Dimensions = new Dimensions() { Width = 210d, Height = 297d };
            pt.PrintDirection = PrintDirectionType.None;
            // Only one region is registered, and BuildRegion names it RalriNiaAirwayBill. The
            // Region elements added by BuildReturnLabel and BuildCourierLabel refer to it through
            // RegionName, so the three strings must stay identical for those elements to connect
            // to this grid.
            pt.Regions = new List<Region>() { BuildRegion() };

            // A new Body list is needed before the AddRange calls below. Without it they would
            // either fail on a null list or add to whatever the template already held.
            pt.Body = new List<TemplateElement>();

            // Sections are appended in the order they sit down the page: the return copy covers
            // about page Y 110 to 1080, the courier copy about 1130 to 2100, and the receipt about
            // 2250 to 2370. This order only sets the order of Body, because every position comes
            // from the literals inside each builder.
            pt.Body.AddRange(BuildReturnLabel());
            pt.Body.AddRange(BuildCourierLabel());
            pt.Body.AddRange(BuildReceipt());
        }

        /// <summary>
        /// Assembles the receipt strip below the courier copy. Unlike the two labels it places no
        /// Region element, so all coordinates here and in its helpers are page positions that do
        /// not move if a region offset changes. Two rotated captions, COPY at X 95 and SHIPPERS at
        /// X 65, sit side by side to the left of the receipt's left edge at X 140. Both start at Y
        /// 2370, the same Y as the signature row built by BuildReceiptBottom.
        /// </summary>
        private List<TemplateElement> BuildReceipt()
        {
            var result = new List<TemplateElement>();

            result.Add(new TemplateElement()
            {
                Name = "litReceiptCopy",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "COPY",
                                TextType = TextType.StaticText
                            }
                        },
                StartingPositionX = 95,
                StartingPositionY = 2370,
                Font = TemplateFontType.Arial_7_Bold,
                RotationType = RotationType.TwoHundredSeventyDegrees,
            });

            // Second rotated caption, 30 to the left of COPY at the same Y. Both use 270-degree
            // rotation, so changing one rotation without the other breaks their side-by-side
            // pairing.
            result.Add(new TemplateElement()
            {
                Name = "litReceiptShipper",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "SHIPPERS",
                                TextType = TextType.StaticText
                            }
                        },
                StartingPositionX = 65,
                StartingPositionY = 2370,
                Font = TemplateFontType.Arial_7_Bold,
                RotationType = RotationType.TwoHundredSeventyDegrees,
            });

            // Lines are added before text, then the rows from top to bottom. Receipt rows sit at Y
            // 2250, 2290, 2320 and 2370. The rules at 2255 and 2330 separate the heading, the two
            // data rows and the signature row.
            result.AddRange(BuildReceiptLines());
            result.AddRange(BuildReceiptTop());
            result.AddRange(BuildReceiptMiddle());
            result.AddRange(BuildReceiptBottom());

            return result;
        }

        /// <summary>
        /// Builds two rows of label and value pairs. Each row has a bold 7-point label at X 160
        /// with its value at X 250, and a second label at X 815 with its value at X 1210. The row
        /// at Y 2290 pairs sender with consignment number; the row at Y 2320 pairs receiver with
        /// customer reference. Both rows lie between the rules at 2255 and 2330.
        /// </summary>
        private List<TemplateElement> BuildReceiptMiddle()
        {
            var result = new List<TemplateElement>();

            result.Add(new TemplateElement()
            {
                Name = "litReceiptFrom",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "From:",
                                TextType = TextType.StaticText
                            }
                        },
                StartingPositionX = 160,
                StartingPositionY = 2290,
                Font = TemplateFontType.Arial_7_Bold,
            });

            // sender.name is also printed in the region's collection block with the same MaxLength
            // of 30. Both copies of the sender name therefore carry the same length setting.
            result.Add(new TemplateElement()
            {
                Name = "varReceiptFrom",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "sender.name",
                                TextType = TextType.VariableText
                            }
                        },
                StartingPositionX = 250,
                StartingPositionY = 2290,
                Font = TemplateFontType.Arial_10_Regular,
                MaxLength = 30
            });

            // The label starts at X 815, the same X as the courier copy's vertical divider. This
            // gives the receipt its second column at the same X as the courier copy's.
            result.Add(new TemplateElement()
            {
                Name = "litReceiptConNumber",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "Consignment Note Number:",
                                TextType = TextType.StaticText
                            }
                        },
                StartingPositionX = 815,
                StartingPositionY = 2290,
                Font = TemplateFontType.Arial_7_Bold,
            });

            // consignmentNumber is the same key the region encodes in its Code 39 barcode and
            // prints beneath it. The number on the receipt therefore comes from the same data as
            // the barcode on both labels.
            result.Add(new TemplateElement()
            {
                Name = "varReceiptConNumber",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "consignmentNumber",
                                TextType = TextType.VariableText
                            }
                        },
                StartingPositionX = 1210,
                StartingPositionY = 2290,
                Font = TemplateFontType.Arial_10_Regular,
                MaxLength = 30
            });

            // Second row, 30 below the first, sharing the same label X of 160 and value X of 250.
            result.Add(new TemplateElement()
            {
                Name = "litReceiptTo",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "To:",
                                TextType = TextType.StaticText
                            }
                        },
                StartingPositionX = 160,
                StartingPositionY = 2320,
                Font = TemplateFontType.Arial_7_Bold,
            });

            // Unlike varReceiptFrom, this value sets no MaxLength, while the region's receiver
            // name field uses 30.
            result.Add(new TemplateElement()
            {
                Name = "varReceiptTo",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "delivery.name",
                                TextType = TextType.VariableText
                            }
                        },
                StartingPositionX = 250,
                StartingPositionY = 2320,
                Font = TemplateFontType.Arial_10_Regular,
            });

            // This label is built from two static parts, Customer Reference and a colon. The other
            // receipt labels such as From: and To: keep their colon inside a single value.
            result.Add(new TemplateElement()
            {
                Name = "litReceiptCustomerRef",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "Customer Reference",
                                TextType = TextType.StaticText
                            },
                            new TemplateTextValue()
                            {
                                Value = ":",
                                TextType = TextType.StaticText
                            }
                        },
                StartingPositionX = 815,
                StartingPositionY = 2320,
                Font = TemplateFontType.Arial_7_Bold,
            });

            // customerReference is also shown in the region at local Y 245, where MaxLength is 24.
            // This receipt copy sets no MaxLength.
            result.Add(new TemplateElement()
            {
                Name = "varReceiptCustomerRef",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "customerReference",
                                TextType = TextType.VariableText
                            }
                        },
                StartingPositionX = 1210,
                StartingPositionY = 2320,
                Font = TemplateFontType.Arial_10_Regular,
            });


            return result;
        }

        /// <summary>
        /// Heading row at Y 2250. The title sits at X 160 in 10-point bold. At X 810 an element
        /// carries two ExtendedText parts, ToolboxInfo then LMFInfo, the same pair that BuildRegion
        /// places at the region's top right. The rule at Y 2255 from BuildReceiptLines runs five
        /// below this row.
        /// </summary>
        private List<TemplateElement> BuildReceiptTop()
        {
            var result = new List<TemplateElement>();

            result.Add(new TemplateElement()
            {
                Name = "litReceipt",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "Investigator Receipt",
                                TextType = TextType.StaticText
                            }
                        },
                StartingPositionX = 160,
                StartingPositionY = 2250,
                Font = TemplateFontType.Arial_10_Bold
            });

            // Same name and the same ExtendedText pair as the toolboxInfo element in BuildRegion.
            // Here it sits directly in Body at page position (810, 2250), apart from the copy that
            // comes with each region instance.
            result.Add(new TemplateElement()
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
                StartingPositionX = 810,
                StartingPositionY = 2250,
                Font = TemplateFontType.Arial_7_Regular,
            });

            return result;
        }

        /// <summary>
        /// Signature row at Y 2370 with four bold 7-point labels at X 160, 660, 965 and 1110 and no
        /// data values. The names litDate, litTime and litSenderSignature are also used by elements
        /// in BuildReturnLabelBottom and BuildCourierLabelBottom, so on this sheet an element name
        /// alone does not identify one printed item.
        /// </summary>
        private List<TemplateElement> BuildReceiptBottom()
        {
            var result = new List<TemplateElement>();

            result.Add(new TemplateElement()
            {
                Name = "litCollectedBy",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "Collected by PELVAVIO (Signature)",
                                TextType = TextType.StaticText
                            }
                        },
                StartingPositionX = 160,
                StartingPositionY = 2370,
                Font = TemplateFontType.Arial_7_Bold,
            });

            // Date at X 660 and Time at X 965 split the row between the collection signature on
            // the left and the sender signature at X 1110.
            result.Add(new TemplateElement()
            {
                Name = "litDate",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "Date",
                                TextType = TextType.StaticText
                            }
                        },
                StartingPositionX = 660,
                StartingPositionY = 2370,
                Font = TemplateFontType.Arial_7_Bold,
            });

            result.Add(new TemplateElement()
            {
                Name = "litTime",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "Time",
                                TextType = TextType.StaticText
                            }
                        },
                StartingPositionX = 965,
                StartingPositionY = 2370,
                Font = TemplateFontType.Arial_7_Bold,
            });

            // Uses the same name as the courier copy's sender signature label, but the wording has
            // no colon and the position differs.
            result.Add(new TemplateElement()
            {
                Name = "litSenderSignature",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "Sender Signature",
                                TextType = TextType.StaticText
                            }
                        },
                StartingPositionX = 1110,
                StartingPositionY = 2370,
                Font = TemplateFontType.Arial_7_Bold,
            });

            return result;
        }

        /// <summary>
        /// Two width-4 horizontal rules spanning X 140 to 1540. That is the same span as a region
        /// frame once the region's X offset of 140 is added to its 0 to 1400 lines, so the
        /// receipt's edges line up with the labels above.
        /// </summary>
        private List<TemplateElement> BuildReceiptLines()
        {
            var result = new List<TemplateElement>();

            result.Add(new TemplateElement()
            {
                Name = "lineReceipt1H",
                ElementType = ElementType.Line,
                StartingPositionX = 140,
                StartingPositionY = 2255,
                EndingPositionX = 1540,
                EndingPositionY = 2255,
                Width = 4
            });

            // The second rule at 2330 sits 10 below the receiver row at 2320 and 40 above the
            // signature row at 2370.
            result.Add(new TemplateElement()
            {
                Name = "lineReceipt2H",
                ElementType = ElementType.Line,
                StartingPositionX = 140,
                StartingPositionY = 2330,
                EndingPositionX = 1540,
                EndingPositionY = 2330,
                Width = 4
            });

            return result;
        }

        /// <summary>
        /// Places the shared region at (140, 110) and adds the parts only the return copy has. With
        /// 110 added to the region's local Y values, its full-width rule at local 780 lands at 890
        /// and its bottom edge at 970 lands at 1080. That is exactly the span of
        /// lineReturnLabelMiddle. The bottom text between Y 930 and 1050 fills the band below 780,
        /// which the region leaves without text.
        /// </summary>
        private List<TemplateElement> BuildReturnLabel()
        {
            var result = new List<TemplateElement>();

            // The only element in this section that brings in the region, and its RegionName must
            // equal the Name set in BuildRegion. Changing 110 moves the whole grid, but not this
            // label's other elements, which are fixed page positions and would then no longer line
            // up with the grid's lower band.
            result.Add(new TemplateElement()
            {
                Name = "varReturnLabelRegion",
                ElementType = ElementType.Region,
                StartingPositionX = 140,
                StartingPositionY = 110,
                RegionName = "RalriNiaAirwayBill"
            });

            // Rotated caption at X 95, left of the frame's left edge at page X 140. Its Y of 850
            // lies inside this copy's span of 110 to 1080.
            result.Add(new TemplateElement()
            {
                Name = "litReturnAWB",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "RETURN AWB LABEL TO STICK ON SHIPMENT",
                                TextType = TextType.StaticText
                            }
                        },
                StartingPositionX = 95,
                StartingPositionY = 850,
                Font = TemplateFontType.Arial_7_Bold,
                RotationType = RotationType.TwoHundredSeventyDegrees,
            });

            // Same order as the other sections: lines first, then bottom text.
            result.AddRange(BuildReturnLabelLines());
            result.AddRange(BuildReturnLabelBottom());

            return result;
        }

        /// <summary>
        /// Fills the lower band of the return copy. A Date label sits at X 160, left of the divider
        /// at X 990. The carriage terms take five 7-point lines at X 1010, stepping 30 from Y 930
        /// to 1050. The sentence is split by hand across separate elements, so rewording it means
        /// sharing the text out again over litTerms1 to litTerms5 and keeping each line within the
        /// space right of the divider.
        /// </summary>
        private List<TemplateElement> BuildReturnLabelBottom()
        {
            var result = new List<TemplateElement>();

            // This Date label uses 10-point bold, while the other Date labels on the sheet use
            // 7-point bold.
            result.Add(new TemplateElement()
            {
                Name = "litDate",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "Date",
                                TextType = TextType.StaticText
                            }
                        },
                StartingPositionX = 160,
                StartingPositionY = 940,
                Font = TemplateFontType.Arial_10_Bold,
            });

            // First of the five term lines. Each line is its own element with its own fixed Y, so
            // nothing flows text from one line to the next.
            result.Add(new TemplateElement()
            {
                Name = "litTerms1",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "Carriage of this consignment is subject to our",
                                TextType = TextType.StaticText
                            }
                        },
                StartingPositionX = 1010,
                StartingPositionY = 930,
                Font = TemplateFontType.Arial_7_Regular,
            });

            result.Add(new TemplateElement()
            {
                Name = "litTerms2",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "standard Terms & Conditions of carriage, a",
                                TextType = TextType.StaticText
                            }
                        },
                StartingPositionX = 1010,
                StartingPositionY = 960,
                Font = TemplateFontType.Arial_7_Regular,
            });

            result.Add(new TemplateElement()
            {
                Name = "litTerms3",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "copy of which has been provided to you.  They",
                                TextType = TextType.StaticText
                            }
                        },
                StartingPositionX = 1010,
                StartingPositionY = 990,
                Font = TemplateFontType.Arial_7_Regular,
            });

            result.Add(new TemplateElement()
            {
                Name = "litTerms4",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "limit our liability in accordance with the",
                                TextType = TextType.StaticText
                            }
                        },
                StartingPositionX = 1010,
                StartingPositionY = 1020,
                Font = TemplateFontType.Arial_7_Regular,
            });

            result.Add(new TemplateElement()
            {
                Name = "litTerms5",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                // The last term line at 1050 sits 30 above the band's bottom at
                                // page Y 1080. A sixth line at the same step would land exactly on
                                // the frame's bottom edge.
                                Value = "Warsaw Convention 1929 and the CMR 1956.",
                                TextType = TextType.StaticText
                            }
                        },
                StartingPositionX = 1010,
                StartingPositionY = 1050,
                Font = TemplateFontType.Arial_7_Regular,
            });

            return result;
        }

        /// <summary>
        /// A single vertical divider at page X 990, which is the region's line4V at local 850 plus
        /// the 140 offset. It continues that column edge down through the lower band from Y 890 to
        /// 1080, both frame rules read with the 110 Y offset.
        /// </summary>
        private List<TemplateElement> BuildReturnLabelLines()
        {
            var result = new List<TemplateElement>();

            result.Add(new TemplateElement()
            {
                Name = "lineReturnLabelMiddle",
                ElementType = ElementType.Line,
                StartingPositionX = 990,
                StartingPositionY = 890,
                EndingPositionX = 990,
                EndingPositionY = 1080,
                Width = 2
            });
            return result;
        }

        /// <summary>
        /// Places the same region at (140, 1130), 1020 below the return copy, and adds the courier
        /// copy's own captions and lower band. With the offset, the region's rule at local 780
        /// falls at 1910 and its bottom at 970 falls at 2100, so the courier band runs from 1910 to
        /// 2100. That is where BuildCourierLabelBottom and BuildCourierLabelLines place their
        /// content.
        /// </summary>
        private List<TemplateElement> BuildCourierLabel()
        {
            var result = new List<TemplateElement>();

            // Second reference to the region; it differs from the return copy only in Y. The
            // region is 970 tall, so the return copy ends at 1080 and this one begins 50 lower.
            // Any change to the region's height has to be matched by moving this Y and the
            // receipt's fixed positions, or the parts will overlap or drift apart.
            result.Add(new TemplateElement()
            {
                Name = "varCourierLabelRegion",
                ElementType = ElementType.Region,
                StartingPositionX = 140,
                StartingPositionY = 1130,
                RegionName = "RalriNiaAirwayBill"
            });

            // Rotated caption at X 95, matching the return copy's caption X. Its Y of 1850 falls
            // inside this copy's span of 1130 to 2100.
            result.Add(new TemplateElement()
            {
                Name = "litCourierCopy",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "PELVAVIO DATA ENTRY COPY FOR PELVAVIO COURIER",
                                TextType = TextType.StaticText
                            }
                        },
                StartingPositionX = 95,
                StartingPositionY = 1850,
                Font = TemplateFontType.Arial_7_Bold,
                RotationType = RotationType.TwoHundredSeventyDegrees,
            });

            // Printed unrotated at X 1600, beyond the frame's right edge at page X 1540. Its Y of
            // 1450 lies inside the courier region's span of 1130 to 2100.
            result.Add(new TemplateElement()
            {
                Name = "litCourierDoNotAtttach",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "DO NOT ATTACH TO SHIPMENT",
                                TextType = TextType.StaticText
                            }
                        },
                StartingPositionX = 1600,
                StartingPositionY = 1450,
                Font = TemplateFontType.Arial_7_Bold,
                RotationType = RotationType.ZeroDegrees,
            });

            // Lines first, then text, as in the return label.
            result.AddRange(BuildCourierLabelLines());
            result.AddRange(BuildCourierLabelBottom());

            return result;
        }

        /// <summary>
        /// Fills the courier band in two columns split at X 815 by lineCourierLabelMiddle. The left
        /// column at X 160 holds signature, received-by, name, date and time labels at Y 1960,
        /// 2005, 2050 and 2090. The right column at X 825 stacks the dutiable shipment block every
        /// 25 units from 1995 to 2095. Only the tax ID, currency and customs value are data keys;
        /// everything else is static text.
        /// </summary>
        private List<TemplateElement> BuildCourierLabelBottom()
        {
            var result = new List<TemplateElement>();

            // Sits at Y 1960, just above lineCourierLabel1H at 1970, on the same row as the Date:
            // label at X 825.
            result.Add(new TemplateElement()
            {
                Name = "litSenderSignature",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "Sender Signature:",
                                TextType = TextType.StaticText
                            }
                        },
                StartingPositionX = 160,
                StartingPositionY = 1960,
                Font = TemplateFontType.Arial_7_Bold,
            });

            // This Date: is on the signature row at (825, 1960). A second litDate further down
            // this same list, at (160, 2090), belongs to the received-by block.
            result.Add(new TemplateElement()
            {
                Name = "litDate",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "Date:",
                                TextType = TextType.StaticText
                            }
                        },
                StartingPositionX = 825,
                StartingPositionY = 1960,
                Font = TemplateFontType.Arial_7_Bold,
            });

            // Rows below the 1970 rule step by 45, 45 and 40: 2005, 2050 and 2090.
            result.Add(new TemplateElement()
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
                StartingPositionX = 160,
                StartingPositionY = 2005,
                Font = TemplateFontType.Arial_7_Bold,
            });

            result.Add(new TemplateElement()
            {
                Name = "litReceivedName",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "Name:",
                                TextType = TextType.StaticText
                            }
                        },
                StartingPositionX = 160,
                StartingPositionY = 2050,
                Font = TemplateFontType.Arial_7_Bold,
            });

            // Second litDate in this list, beside Time: at X 510 on the same row, at the foot of
            // the received-by block.
            result.Add(new TemplateElement()
            {
                Name = "litDate",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "Date:",
                                TextType = TextType.StaticText
                            }
                        },
                StartingPositionX = 160,
                StartingPositionY = 2090,
                Font = TemplateFontType.Arial_7_Bold,
            });

            result.Add(new TemplateElement()
            {
                Name = "litTime",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "Time:",
                                TextType = TextType.StaticText
                            }
                        },
                StartingPositionX = 510,
                StartingPositionY = 2090,
                Font = TemplateFontType.Arial_7_Bold,
            });

            // The right column starts at X 825, 10 to the right of the divider at 815. Rows step
            // by 25, tighter than the left column, so five rows fit between 1995 and 2095.
            result.Add(new TemplateElement()
            {
                Name = "litDutiables1",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "Dutiable Shipment Details",
                                TextType = TextType.StaticText
                            }
                        },
                StartingPositionX = 825,
                StartingPositionY = 1995,
                Font = TemplateFontType.Arial_7_Bold,
            });

            result.Add(new TemplateElement()
            {
                Name = "litDutiables2",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "(complete where appropriate)",
                                TextType = TextType.StaticText
                            }
                        },
                StartingPositionX = 825,
                StartingPositionY = 2020,
                Font = TemplateFontType.Arial_7_Regular,
            });

            // Mixes a static label and a VariableText key in one element. The three trailing
            // spaces in the static part are all that separate the label from the tax ID among this
            // element's values.
            result.Add(new TemplateElement()
            {
                Name = "litDutiables3",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "Receivers VAT/TVA/BTW/MWST No.   ",
                                TextType = TextType.StaticText
                            },
                            new TemplateTextValue()
                            {
                                Value = "deliveryContact.taxID",
                                TextType = TextType.VariableText
                            }
                        },
                StartingPositionX = 825,
                StartingPositionY = 2045,
                Font = TemplateFontType.Arial_7_Regular,
            });

            result.Add(new TemplateElement()
            {
                Name = "litDutiables4",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "Invoice Value of dutiable",
                                TextType = TextType.StaticText
                            }
                        },
                StartingPositionX = 825,
                StartingPositionY = 2070,
                Font = TemplateFontType.Arial_7_Regular,
            });

            // currency and customsValue are the same keys the region prints in its options block
            // at local Y 770. On the courier copy both values therefore appear twice, once in the
            // grid and once here.
            result.Add(new TemplateElement()
            {
                Name = "litDutiablesCurrency",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "Currency:",
                                TextType = TextType.StaticText
                            }
                        },
                StartingPositionX = 825,
                StartingPositionY = 2095,
                Font = TemplateFontType.Arial_7_Bold,
            });

            // The value follows its label at X 940, and the Value: label follows at X 1060, so all
            // four currency and value elements share the row at Y 2095.
            result.Add(new TemplateElement()
            {
                Name = "varDutiablesCurrency",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "currency",
                                TextType = TextType.VariableText
                            }
                        },
                StartingPositionX = 940,
                StartingPositionY = 2095,
                Font = TemplateFontType.Arial_7_Regular,
            });

            result.Add(new TemplateElement()
            {
                Name = "litDutiablesValue",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "Value:",
                                TextType = TextType.StaticText
                            }
                        },
                StartingPositionX = 1060,
                StartingPositionY = 2095,
                Font = TemplateFontType.Arial_7_Bold,
            });

            // The last row at 2095 sits 5 above the band's bottom edge at page Y 2100.
            result.Add(new TemplateElement()
            {
                Name = "varDutiablesValue",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "customsValue",
                                TextType = TextType.VariableText
                            }
                        },
                StartingPositionX = 1140,
                StartingPositionY = 2095,
                Font = TemplateFontType.Arial_7_Regular,
            });

            return result;
        }

        /// <summary>
        /// The vertical divider at page X 815 is the region's line3V at local 675 plus 140. It runs
        /// from 1970 to the region's bottom at page 2100.
        /// </summary>
        private List<TemplateElement> BuildCourierLabelLines()
        {
            var result = new List<TemplateElement>();

            result.Add(new TemplateElement()
            {
                Name = "lineCourierLabelMiddle",
                ElementType = ElementType.Line,
                StartingPositionX = 815,
                StartingPositionY = 1970,
                EndingPositionX = 815,
                EndingPositionY = 2100,
                Width = 2
            });

            // This rule at Y 1970 spans X 140 to 1540, the full frame width. The vertical divider
            // starts on it, so the two meet at X 815.
            result.Add(new TemplateElement()
            {
                Name = "lineCourierLabel1H",
                ElementType = ElementType.Line,
                StartingPositionX = 140,
                StartingPositionY = 1970,
                EndingPositionX = 1540,
                EndingPositionY = 1970,
                Width = 2
            });
            return result;
        }

        /// <summary>
        /// Builds the grid shared by both labels, in coordinates relative to where a Region element
        /// places it. The frame is 1400 wide and 970 tall. A full-width rule at Y 780 separates the
        /// content area from a lower band with no text. Vertical lines at X 675 and 850 split the
        /// content area into a left address column, a narrow middle strip and a right shipment
        /// column.
        /// </summary>
        private Region BuildRegion()
        {
            var result = new Region();

            // Must match the RegionName in both Region elements in Body, otherwise those elements
            // do not refer to this grid.
            result.Name = "RalriNiaAirwayBill";
            result.RegionType = RegionType.None;
            result.Elements = new List<TemplateElement>();

            // The helpers only return lists, so this sequence sets the order of Elements: grid
            // lines first, then sender, receiver, service, the two barcodes, customer reference,
            // goods, instructions and options, and last the toolboxInfo element.
            result.Elements.AddRange(BuildRegionLines());
            result.Elements.AddRange(BuildRegionCollection());
            result.Elements.AddRange(BuildRegionReceiver());
            result.Elements.AddRange(BuildRegionService());
            result.Elements.AddRange(BuildRegionPDF417Barcode());
            result.Elements.AddRange(BuildRegionCode39Barcode());
            result.Elements.AddRange(BuildRegionCustomerRef());
            result.Elements.AddRange(BuildRegionDescriptionOfGoods());
            result.Elements.AddRange(BuildRegionSpecialDeliveryInstructions());
            result.Elements.AddRange(BuildRegionOptions());

            // Added at local (1430, 100), right of the frame's edge at 1400, so each region
            // instance places it outside its box. With the 140 X offset that is page X 1570 on
            // both copies. The same ExtendedText pair appears again on the receipt.
            result.Elements.Add(new TemplateElement()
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
                StartingPositionX = 1430,
                StartingPositionY = 100,
                Font = TemplateFontType.Arial_7_Regular,
                RotationType = RotationType.ZeroDegrees
            });

            return result;
        }

        /// <summary>
        /// Two rows in the right column, at local Y 720 and 770, below line10H at 680 and just
        /// above the full rule at 780. The first row holds Saturday delivery with a small box and
        /// insurance; the second holds currency and customs value. Labels sit at X 870 and 1150,
        /// with values at 1115 or 1030 and at 1300.
        /// </summary>
        private List<TemplateElement> BuildRegionOptions()
        {
            var result = new List<TemplateElement>();

            result.Add(new TemplateElement()
            {
                Name = "litRegionSaturdayDelivery",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "Saturday Delivery",
                                TextType = TextType.StaticText
                            }
                        },
                StartingPositionX = 870,
                StartingPositionY = 720,
                Font = TemplateFontType.Arial_7_Bold
            });

            // The saturdayDelivery value is placed at (1115, 720), 5 inside the left side of the
            // square drawn below and at that square's bottom Y. Moving the value without the four
            // box lines, or the box without the value, separates them.
            result.Add(new TemplateElement()
            {
                Name = "varRegionSaturdayDelivery",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "saturdayDelivery",
                                TextType = TextType.VariableText
                            }
                        },
                StartingPositionX = 1115,
                StartingPositionY = 720,
                Font = TemplateFontType.Arial_10_Regular
            });

            // lineSatDevTop, Left, Right and Bottom draw a 30 by 30 square from (1110, 690) to
            // (1140, 720). Top and left use width 2; right and bottom use width 4.
            result.Add(new TemplateElement()
            {
                Name = "lineSatDevTop",
                ElementType = ElementType.Line,
                StartingPositionX = 1110,
                StartingPositionY = 690,
                EndingPositionX = 1140,
                EndingPositionY = 690,
                Width = 2
            });

            result.Add(new TemplateElement()
            {
                Name = "lineSatDevLeft",
                ElementType = ElementType.Line,
                StartingPositionX = 1110,
                StartingPositionY = 690,
                EndingPositionX = 1110,
                EndingPositionY = 720,
                Width = 2
            });

            result.Add(new TemplateElement()
            {
                Name = "lineSatDevRight",
                ElementType = ElementType.Line,
                StartingPositionX = 1140,
                StartingPositionY = 690,
                EndingPositionX = 1140,
                EndingPositionY = 720,
                Width = 4
            });

            result.Add(new TemplateElement()
            {
                Name = "lineSatDevBottom",
                ElementType = ElementType.Line,
                StartingPositionX = 1110,
                StartingPositionY = 720,
                EndingPositionX = 1140,
                EndingPositionY = 720,
                Width = 4
            });

            // Insurance starts at X 1150, 10 right of the box's right side at 1140, on the same Y
            // of 720.
            result.Add(new TemplateElement()
            {
                Name = "litRegionInsurance",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "Insurance:",
                                TextType = TextType.StaticText
                            }
                        },
                StartingPositionX = 1150,
                StartingPositionY = 720,
                Font = TemplateFontType.Arial_7_Bold
            });

            result.Add(new TemplateElement()
            {
                Name = "varRegionInsurance",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "insurance",
                                TextType = TextType.VariableText
                            }
                        },
                StartingPositionX = 1300,
                StartingPositionY = 720,
                Font = TemplateFontType.Arial_10_Regular
            });

            // Second row: the currency value starts at X 1030, left of where the Saturday value
            // sits on the row above. The Value: label and value reuse the insurance X positions of
            // 1150 and 1300.
            result.Add(new TemplateElement()
            {
                Name = "litRegionCurrency",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "Currency:",
                                TextType = TextType.StaticText
                            }
                        },
                StartingPositionX = 870,
                StartingPositionY = 770,
                Font = TemplateFontType.Arial_7_Bold
            });

            result.Add(new TemplateElement()
            {
                Name = "varRegionCurrency",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "currency",
                                TextType = TextType.VariableText
                            }
                        },
                StartingPositionX = 1030,
                StartingPositionY = 770,
                Font = TemplateFontType.Arial_10_Regular
            });

            result.Add(new TemplateElement()
            {
                Name = "litRegionValue",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "Value:",
                                TextType = TextType.StaticText
                            }
                        },
                StartingPositionX = 1150,
                StartingPositionY = 770,
                Font = TemplateFontType.Arial_7_Bold,
            });

            // customsValue also appears in the courier copy's dutiable block.
            result.Add(new TemplateElement()
            {
                Name = "varRegionValue",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "customsValue",
                                TextType = TextType.VariableText
                            }
                        },
                StartingPositionX = 1300,
                StartingPositionY = 770,
                Font = TemplateFontType.Arial_10_Regular
            });

            return result;
        }

        /// <summary>
        /// Header at local (870, 540), followed by five italic 7-point lines, instructionsLine1 to
        /// instructionsLine5, stepping 25 from Y 570 to 670. The block sits between line9H at 500
        /// and line10H at 680. A sixth line at the same step would land at 695, below line10H.
        /// </summary>
        private List<TemplateElement> BuildRegionSpecialDeliveryInstructions()
        {
            var result = new List<TemplateElement>();

            result.Add(new TemplateElement()
            {
                Name = "litSpecialInstructions",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "Special Delivery Instructions:",
                                TextType = TextType.StaticText
                            }
                        },
                StartingPositionX = 870,
                StartingPositionY = 540,
                Font = TemplateFontType.Arial_7_Bold
            });

            result.Add(new TemplateElement()
            {
                Name = "varSpecialInstructions1",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "instructionsLine1",
                                TextType = TextType.VariableText
                            }
                        },
                StartingPositionX = 870,
                StartingPositionY = 570,
                Font = TemplateFontType.Arial_7_Italic
            });

            result.Add(new TemplateElement()
            {
                Name = "varSpecialInstructions2",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "instructionsLine2",
                                TextType = TextType.VariableText
                            }
                        },
                StartingPositionX = 870,
                StartingPositionY = 595,
                Font = TemplateFontType.Arial_7_Italic
            });

            result.Add(new TemplateElement()
            {
                Name = "varSpecialInstructions3",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "instructionsLine3",
                                TextType = TextType.VariableText
                            }
                        },
                StartingPositionX = 870,
                StartingPositionY = 620,
                Font = TemplateFontType.Arial_7_Italic
            });

            result.Add(new TemplateElement()
            {
                Name = "varSpecialInstructions4",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "instructionsLine4",
                                TextType = TextType.VariableText
                            }
                        },
                StartingPositionX = 870,
                StartingPositionY = 645,
                Font = TemplateFontType.Arial_7_Italic
            });

            result.Add(new TemplateElement()
            {
                Name = "varSpecialInstructions5",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "instructionsLine5",
                                TextType = TextType.VariableText
                            }
                        },
                StartingPositionX = 870,
                StartingPositionY = 670,
                Font = TemplateFontType.Arial_7_Italic
            });

            return result;
        }

        private List<TemplateElement> BuildRegionDescriptionOfGoods()
        {
            var result = new List<TemplateElement>();

            // Fills the right column between line8H at Y 250 and line9H at 500. The header at 300
            // is followed by two article lines at 330 and 360. Then come the pieces, volume and
            // weight rows at 400, 440 and 480, whose values start at X 1150.
            result.Add(new TemplateElement()
            {
                Name = "litDescriptionOfGoods",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "Description of Goods:",
                                TextType = TextType.StaticText
                            }
                        },
                StartingPositionX = 870,
                StartingPositionY = 300,
                Font = TemplateFontType.Arial_7_Bold
            });

            // Each article line is a separate key, articleLine1 and articleLine2. Only two are
            // placed, 30 apart, before the pieces row at 400.
            result.Add(new TemplateElement()
            {
                Name = "varArticle1",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "articleLine1",
                                TextType = TextType.VariableText
                            }
                        },
                StartingPositionX = 870,
                StartingPositionY = 330,
                Font = TemplateFontType.Arial_10_Regular
            });

            result.Add(new TemplateElement()
            {
                Name = "varArticle2",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "articleLine2",
                                TextType = TextType.VariableText
                            }
                        },
                StartingPositionX = 870,
                StartingPositionY = 360,
                Font = TemplateFontType.Arial_10_Regular
            });

            result.Add(new TemplateElement()
            {
                Name = "litNumberOfPieces",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "Number of Pieces:",
                                TextType = TextType.StaticText
                            }
                        },
                StartingPositionX = 870,
                StartingPositionY = 400,
                Font = TemplateFontType.Arial_7_Bold
            });

            result.Add(new TemplateElement()
            {
                Name = "varNumberOfPieces",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "totalNumberOfPieces",
                                TextType = TextType.VariableText
                            }
                        },
                StartingPositionX = 1150,
                StartingPositionY = 400,
                Font = TemplateFontType.Arial_10_Regular
            });

            result.Add(new TemplateElement()
            {
                Name = "litTotalVolume",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "Total Volume:",
                                TextType = TextType.StaticText
                            }
                        },
                StartingPositionX = 870,
                StartingPositionY = 440,
                Font = TemplateFontType.Arial_7_Bold
            });

            // The unit is a second, static part. Its leading space is all that separates the
            // volume from m3 among this element's values.
            result.Add(new TemplateElement()
            {
                Name = "varTotalVolume",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "totalVolume",
                                TextType = TextType.VariableText
                            },
                            new TemplateTextValue()
                            {
                                Value = " m3",
                                TextType = TextType.StaticText
                            }
                        },
                StartingPositionX = 1150,
                StartingPositionY = 440,
                Font = TemplateFontType.Arial_10_Regular
            });

            result.Add(new TemplateElement()
            {
                Name = "litWeight",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "Total Weight:",
                                TextType = TextType.StaticText
                            }
                        },
                StartingPositionX = 870,
                StartingPositionY = 480,
                Font = TemplateFontType.Arial_7_Bold
            });

            // Same pattern as the volume: the data key is followed by a static unit, here kgs with
            // a leading space. The row at 480 sits 20 above line9H at 500.
            result.Add(new TemplateElement()
            {
                Name = "varTotalWeight",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "totalWeight",
                                TextType = TextType.VariableText
                            },
                            new TemplateTextValue()
                            {
                                Value = " kgs",
                                TextType = TextType.StaticText
                            }
                        },
                StartingPositionX = 1150,
                StartingPositionY = 480,
                Font = TemplateFontType.Arial_10_Regular
            });

            return result;
        }

        /// <summary>
        /// One row at local Y 245, inside the band between line7H at 210 and line8H at 250. The
        /// value is the only italic data field outside the instruction lines. It carries MaxLength
        /// 24, shorter than the 30 used on name and address fields.
        /// </summary>
        private List<TemplateElement> BuildRegionCustomerRef()
        {
            var result = new List<TemplateElement>();

            result.Add(new TemplateElement()
            {
                Name = "litReference",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "Customer Ref:",
                                TextType = TextType.StaticText
                            }
                        },
                StartingPositionX = 870,
                StartingPositionY = 245,
                Font = TemplateFontType.Arial_7_Bold
            });

            result.Add(new TemplateElement()
            {
                Name = "varReference",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "customerReference",
                                TextType = TextType.VariableText
                            }
                        },
                StartingPositionX = 1080,
                StartingPositionY = 245,
                Font = TemplateFontType.Arial_7_Italic,
                MaxLength = 24
            });

            return result;
        }

        /// <summary>
        /// Draws the consignment number as a Code 39 barcode at local (875, 100) with Width 500 and
        /// Height 70, and prints the same key again as text at (1050, 130). A static label sits at
        /// (1100, 30). The rule line6H runs across the column at Y 130, the same Y as the text.
        /// </summary>
        private List<TemplateElement> BuildRegionCode39Barcode()
        {
            var result = new List<TemplateElement>();

            result.Add(new TemplateElement()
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
                StartingPositionX = 1100,
                StartingPositionY = 30,
                Font = TemplateFontType.Arial_7_Bold
            });

            // The barcode element sets both Width and Height. The Line elements in this file set
            // only Width.
            result.Add(new TemplateElement()
            {
                Name = "barcode39",
                ElementType = ElementType.Barcode_39,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "consignmentNumber",
                                TextType = TextType.VariableText
                            }
                        },
                StartingPositionX = 875,
                StartingPositionY = 100,
                Width = 500,
                Height = 70
            });

            // This text element reuses the name barcode39 from the barcode above; in this list
            // only ElementType tells the two apart. In Code 39 the asterisk is the start and stop
            // character, so wrapping the number in asterisks gives the printed line the form of
            // the symbol's full content.
            result.Add(new TemplateElement()
            {
                Name = "barcode39",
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
                                Value = "consignmentNumber",
                                TextType = TextType.VariableText
                            },
                            new TemplateTextValue()
                            {
                                Value = "*",
                                TextType = TextType.StaticText
                            }
                        },
                StartingPositionX = 1050,
                StartingPositionY = 130,
                Font = TemplateFontType.Arial_10_Regular
            });

            return result;
        }

        /// <summary>
        /// One PDF417 barcode fed from the ralrinia.barcode key at local (460, 200), with Width
        /// 700, Height 100 and no rotation. Its X lies left of the column line at 675. BuildRegion
        /// adds this list after the sender, receiver and service text, so it comes after them in
        /// Elements.
        /// </summary>
        private List<TemplateElement> BuildRegionPDF417Barcode()
        {
            var result = new List<TemplateElement>();

            result.Add(new TemplateElement()
            {
                Name = "barcodePDF417",
                ElementType = ElementType.Barcode_PDF417,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "ralrinia.barcode",
                                TextType = TextType.VariableText
                            }
                        },
                StartingPositionX = 460,
                StartingPositionY = 200,
                Width = 700,
                Height = 100,
                RotationType = RotationType.ZeroDegrees
            });

            return result;
        }

        /// <summary>
        /// Two rows at the foot of the left column. Service sits at local Y 720, between line4H at
        /// 670 and line5H at 730; Invoice Terms sits at 770, between line5H and the full rule at
        /// 780. The service value joins three data keys, division, productCode and product, with a
        /// single static space between each pair.
        /// </summary>
        private List<TemplateElement> BuildRegionService()
        {
            var result = new List<TemplateElement>();

            // Like the receipt's customer reference label, this one is built from a word and a
            // separate colon part.
            result.Add(new TemplateElement()
            {
                Name = "litService",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "Service",
                                TextType = TextType.StaticText
                            },
                            new TemplateTextValue()
                            {
                                Value = ":",
                                TextType = TextType.StaticText
                            }
                        },
                StartingPositionX = 20,
                StartingPositionY = 720,
                Font = TemplateFontType.Arial_7_Bold
            });

            result.Add(new TemplateElement()
            {
                Name = "varService",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "division",
                                TextType = TextType.VariableText
                            },
                            new TemplateTextValue()
                            {
                                Value = " ",
                                TextType = TextType.StaticText
                            },
                            new TemplateTextValue()
                            {
                                Value = "productCode",
                                TextType = TextType.VariableText
                            },
                            new TemplateTextValue()
                            {
                                Value = " ",
                                TextType = TextType.StaticText
                            },
                            new TemplateTextValue()
                            {
                                Value = "product",
                                TextType = TextType.VariableText
                            }
                        },
                StartingPositionX = 150,
                StartingPositionY = 720,
                Font = TemplateFontType.Arial_10_Regular
            });

            result.Add(new TemplateElement()
            {
                Name = "litInvoiceTerms",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "Invoice Terms:",
                                TextType = TextType.StaticText
                            }
                        },
                StartingPositionX = 20,
                StartingPositionY = 770,
                Font = TemplateFontType.Arial_7_Bold
            });

            // The invoice terms value starts at X 250, further right than the service value at
            // 150, because its label is longer.
            result.Add(new TemplateElement()
            {
                Name = "varInvoiceTerms",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "invoiceTerms",
                                TextType = TextType.VariableText
                            }
                        },
                StartingPositionX = 250,
                StartingPositionY = 770,
                Font = TemplateFontType.Arial_10_Regular
            });

            return result;
        }

        /// <summary>
        /// The sender block in the left column, from local Y 40 to 330, above line3H at 340. Labels
        /// sit at X 20. Values start at X 200, except the name at 130, and rows step by 30 from 90.
        /// The AIR WAYBILL title at (450, 40) is also added here, on the heading's row.
        /// </summary>
        private List<TemplateElement> BuildRegionCollection()
        {
            var result = new List<TemplateElement>();

            result.Add(new TemplateElement()
            {
                Name = "litAirwayBill",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "AIR WAYBILL",
                                TextType = TextType.StaticText
                            }
                        },
                StartingPositionX = 450,
                StartingPositionY = 40,
                Font = TemplateFontType.Arial_7_Bold
            });

            result.Add(new TemplateElement()
            {
                Name = "litFrom",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "From (Collection Address)",
                                TextType = TextType.StaticText
                            }
                        },
                StartingPositionX = 20,
                StartingPositionY = 40,
                Font = TemplateFontType.Arial_7_Bold
            });

            // This rule is drawn at Y 40, the heading's own Y, from X 20 to 375. lineReceiver does
            // the same for the receiver heading but ends at 320.
            result.Add(new TemplateElement()
            {
                Name = "lineCollection",
                ElementType = ElementType.Line,
                StartingPositionX = 20,
                StartingPositionY = 40,
                EndingPositionX = 375,
                EndingPositionY = 40,
                Width = 2
            });

            result.Add(new TemplateElement()
            {
                Name = "litCollectionName",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "Name:",
                                TextType = TextType.StaticText
                            }
                        },
                StartingPositionX = 20,
                StartingPositionY = 90,
                Font = TemplateFontType.Arial_7_Bold
            });

            // Name, the three address lines and the contact name carry MaxLength 30. City,
            // province, country with postcode, and phone set none.
            result.Add(new TemplateElement()
            {
                Name = "varSenderName",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "sender.name",
                                TextType = TextType.VariableText
                            }
                        },
                StartingPositionX = 130,
                StartingPositionY = 90,
                Font = TemplateFontType.Arial_10_Regular,
                MaxLength = 30
            });

            result.Add(new TemplateElement()
            {
                Name = "litCollectionAddress",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "Address:",
                                TextType = TextType.StaticText
                            }
                        },
                StartingPositionX = 20,
                StartingPositionY = 120,
                Font = TemplateFontType.Arial_7_Bold
            });

            // Address lines start at X 200 and step by 30: 120, 150, 180. City follows at 210 with
            // no gap row.
            result.Add(new TemplateElement()
            {
                Name = "varSenderAddress1",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "sender.addressLine1",
                                TextType = TextType.VariableText
                            }
                        },
                StartingPositionX = 200,
                StartingPositionY = 120,
                Font = TemplateFontType.Arial_10_Regular,
                MaxLength = 30
            });

            result.Add(new TemplateElement()
            {
                Name = "varSenderAddress2",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "sender.addressLine2",
                                TextType = TextType.VariableText
                            }
                        },
                StartingPositionX = 200,
                StartingPositionY = 150,
                Font = TemplateFontType.Arial_10_Regular,
                MaxLength = 30
            });

            result.Add(new TemplateElement()
            {
                Name = "varSenderAddress3",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "sender.addressLine3",
                                TextType = TextType.VariableText
                            }
                        },
                StartingPositionX = 200,
                StartingPositionY = 180,
                Font = TemplateFontType.Arial_10_Regular,
                MaxLength = 30
            });

            result.Add(new TemplateElement()
            {
                Name = "litFromCity",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "City:",
                                TextType = TextType.StaticText
                            }
                        },
                StartingPositionX = 20,
                StartingPositionY = 210,
                Font = TemplateFontType.Arial_7_Bold
            });

            result.Add(new TemplateElement()
            {
                Name = "varSenderCity",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "sender.town",
                                TextType = TextType.VariableText
                            }
                        },
                StartingPositionX = 200,
                StartingPositionY = 210,
                Font = TemplateFontType.Arial_10_Regular
            });

            result.Add(new TemplateElement()
            {
                Name = "litSenderProvince",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "Province:",
                                TextType = TextType.StaticText
                            }
                        },
                StartingPositionX = 20,
                StartingPositionY = 240,
                Font = TemplateFontType.Arial_7_Bold
            });

            result.Add(new TemplateElement()
            {
                Name = "varSenderProvince",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "sender.province",
                                TextType = TextType.VariableText
                            }
                        },
                StartingPositionX = 200,
                StartingPositionY = 240,
                Font = TemplateFontType.Arial_10_Regular
            });

            result.Add(new TemplateElement()
            {
                Name = "litSenderCountryZipCode",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "Location/Zip:",
                                TextType = TextType.StaticText
                            }
                        },
                StartingPositionX = 20,
                StartingPositionY = 270,
                Font = TemplateFontType.Arial_7_Bold
            });

            // Country and postcode share one element. They are separated by a static part of two
            // spaces, the only gap between them among this element's values.
            result.Add(new TemplateElement()
            {
                Name = "varSenderCountryZipCode",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "sender.country",
                                TextType = TextType.VariableText
                            },
                            new TemplateTextValue()
                            {
                                Value = "  ",
                                TextType = TextType.StaticText
                            },
                            new TemplateTextValue()
                            {
                                Value = "sender.postcode",
                                TextType = TextType.VariableText
                            }
                        },
                StartingPositionX = 200,
                StartingPositionY = 270,
                Font = TemplateFontType.Arial_10_Regular
            });

            result.Add(new TemplateElement()
            {
                Name = "litSenderContactName",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "Contact:",
                                TextType = TextType.StaticText
                            }
                        },
                StartingPositionX = 20,
                StartingPositionY = 300,
                Font = TemplateFontType.Arial_7_Bold
            });

            result.Add(new TemplateElement()
            {
                Name = "varSenderContactName",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "senderContact.name",
                                TextType = TextType.VariableText
                            }
                        },
                StartingPositionX = 200,
                StartingPositionY = 300,
                Font = TemplateFontType.Arial_10_Regular,
                MaxLength = 30
            });

            // The phone row at 330 is the last sender row, 10 above line3H at 340, which ends the
            // block.
            result.Add(new TemplateElement()
            {
                Name = "litSenderPhone",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "Tel No:",
                                TextType = TextType.StaticText
                            }
                        },
                StartingPositionX = 20,
                StartingPositionY = 330,
                Font = TemplateFontType.Arial_7_Bold
            });

            result.Add(new TemplateElement()
            {
                Name = "varSenderPhone",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "senderContact.telephoneNumber",
                                TextType = TextType.VariableText
                            }
                        },
                StartingPositionX = 200,
                StartingPositionY = 330,
                Font = TemplateFontType.Arial_10_Regular
            });

            return result;
        }

        /// <summary>
        /// Mirrors BuildRegionCollection for the delivery address, between line3H at 340 and line4H
        /// at 670. The heading at Y 380 has its own rule, followed by the name row at 420 and rows
        /// from 450 to 660 in steps of 30. These rows use delivery and deliveryContact keys in
        /// place of sender and senderContact, with the same X positions and the same MaxLength
        /// choices.
        /// </summary>
        private List<TemplateElement> BuildRegionReceiver()
        {
            var result = new List<TemplateElement>();

            result.Add(new TemplateElement()
            {
                Name = "litTo",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "To (Receiver Address)",
                                TextType = TextType.StaticText
                            }
                        },
                StartingPositionX = 20,
                StartingPositionY = 380,
                Font = TemplateFontType.Arial_7_Bold
            });

            // The rule shares the heading's Y of 380 and ends at X 320, shorter than the sender
            // block's rule, which ends at 375.
            result.Add(new TemplateElement()
            {
                Name = "lineReceiver",
                ElementType = ElementType.Line,
                StartingPositionX = 20,
                StartingPositionY = 380,
                EndingPositionX = 320,
                EndingPositionY = 380,
                Width = 2
            });

            result.Add(new TemplateElement()
            {
                Name = "litReceiverName",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "Name:",
                                TextType = TextType.StaticText
                            }
                        },
                StartingPositionX = 20,
                StartingPositionY = 420,
                Font = TemplateFontType.Arial_7_Bold
            });

            // delivery.name is also used by the receipt's To value, which sets no MaxLength,
            // unlike this field.
            result.Add(new TemplateElement()
            {
                Name = "varDeliveryName",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "delivery.name",
                                TextType = TextType.VariableText
                            }
                        },
                StartingPositionX = 130,
                StartingPositionY = 420,
                Font = TemplateFontType.Arial_10_Regular,
                MaxLength = 30
            });

            result.Add(new TemplateElement()
            {
                Name = "litReceiverAddress",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "Address:",
                                TextType = TextType.StaticText
                            }
                        },
                StartingPositionX = 20,
                StartingPositionY = 450,
                Font = TemplateFontType.Arial_7_Bold
            });

            result.Add(new TemplateElement()
            {
                Name = "varDeliveryAddress1",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "delivery.addressLine1",
                                TextType = TextType.VariableText
                            }
                        },
                StartingPositionX = 200,
                StartingPositionY = 450,
                Font = TemplateFontType.Arial_10_Regular,
                MaxLength = 30
            });

            result.Add(new TemplateElement()
            {
                Name = "varDeliveryAddress2",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "delivery.addressLine2",
                                TextType = TextType.VariableText
                            }
                        },
                StartingPositionX = 200,
                StartingPositionY = 480,
                Font = TemplateFontType.Arial_10_Regular,
                MaxLength = 30
            });

            result.Add(new TemplateElement()
            {
                Name = "varDeliveryAddress3",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "delivery.addressLine3",
                                TextType = TextType.VariableText
                            }
                        },
                StartingPositionX = 200,
                StartingPositionY = 510,
                Font = TemplateFontType.Arial_10_Regular,
                MaxLength = 30
            });

            result.Add(new TemplateElement()
            {
                Name = "litToCity",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "City:",
                                TextType = TextType.StaticText
                            }
                        },
                StartingPositionX = 20,
                StartingPositionY = 540,
                Font = TemplateFontType.Arial_7_Bold
            });

            result.Add(new TemplateElement()
            {
                Name = "varToCity",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "delivery.town",
                                TextType = TextType.VariableText
                            }
                        },
                StartingPositionX = 200,
                StartingPositionY = 540,
                Font = TemplateFontType.Arial_10_Regular
            });

            result.Add(new TemplateElement()
            {
                Name = "litToProvince",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "Province:",
                                TextType = TextType.StaticText
                            }
                        },
                StartingPositionX = 20,
                StartingPositionY = 570,
                Font = TemplateFontType.Arial_7_Bold
            });

            result.Add(new TemplateElement()
            {
                Name = "varToProvince",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "delivery.province",
                                TextType = TextType.VariableText
                            }
                        },
                StartingPositionX = 200,
                StartingPositionY = 570,
                Font = TemplateFontType.Arial_10_Regular
            });

            result.Add(new TemplateElement()
            {
                Name = "litToCountryZipCode",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "Location/Zip:",
                                TextType = TextType.StaticText
                            }
                        },
                StartingPositionX = 20,
                StartingPositionY = 600,
                Font = TemplateFontType.Arial_7_Bold
            });

            // Same two-space static gap between country and postcode as on the sender side.
            result.Add(new TemplateElement()
            {
                Name = "varToCountryZipCode",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "delivery.country",
                                TextType = TextType.VariableText
                            },
                            new TemplateTextValue()
                            {
                                Value = "  ",
                                TextType = TextType.StaticText
                            },
                            new TemplateTextValue()
                            {
                                Value = "delivery.postcode",
                                TextType = TextType.VariableText
                            }
                        },
                StartingPositionX = 200,
                StartingPositionY = 600,
                Font = TemplateFontType.Arial_10_Regular
            });

            result.Add(new TemplateElement()
            {
                Name = "litToContactName",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "Contact:",
                                TextType = TextType.StaticText
                            }
                        },
                StartingPositionX = 20,
                StartingPositionY = 630,
                Font = TemplateFontType.Arial_7_Bold
            });

            result.Add(new TemplateElement()
            {
                Name = "varToContactName",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "deliveryContact.name",
                                TextType = TextType.VariableText
                            }
                        },
                StartingPositionX = 200,
                StartingPositionY = 630,
                Font = TemplateFontType.Arial_10_Regular,
                MaxLength = 30
            });

            result.Add(new TemplateElement()
            {
                Name = "litToPhone",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "Tel No:",
                                TextType = TextType.StaticText
                            }
                        },
                StartingPositionX = 20,
                StartingPositionY = 660,
                Font = TemplateFontType.Arial_7_Bold
            });

            // Last receiver row, at Y 660, 10 above line4H at 670. An extra row at the same step
            // would reach 690, below that rule and into the service block.
            result.Add(new TemplateElement()
            {
                Name = "varToPhone",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>()
                        {
                            new TemplateTextValue()
                            {
                                Value = "deliveryContact.telephoneNumber",
                                TextType = TextType.VariableText
                            }
                        },
                StartingPositionX = 200,
                StartingPositionY = 660,
                Font = TemplateFontType.Arial_10_Regular
            });

            return result;
        }

        /// <summary>
        /// All grid lines of the region, in local coordinates. The outer frame (line1H, line1v,
        /// line2V, lineCourierLabelBottom) is 1400 by 970 at width 4, and the full-width line2H at
        /// 780 also uses width 4. The width-2 dividers split the content area: line3V and line4V at
        /// X 675 and 850, three rules across the left column and five across the right. The middle
        /// strip between 675 and 850 has no horizontal rules.
        /// </summary>
        private List<TemplateElement> BuildRegionLines()
        {
            var result = new List<TemplateElement>();
            // Top edge at local Y 0. With the offsets it lands at page Y 110 on the return copy
            // and 1130 on the courier copy.
            result.Add(new TemplateElement()
            {
                Name = "line1H",
                ElementType = ElementType.Line,
                StartingPositionX = 0,
                StartingPositionY = 0,
                EndingPositionX = 1400,
                EndingPositionY = 0,
                Width = 4
            });

            result.Add(new TemplateElement()
            {
                Name = "line1v",
                ElementType = ElementType.Line,
                StartingPositionX = 0,
                StartingPositionY = 0,
                EndingPositionX = 0,
                EndingPositionY = 970,
                Width = 4
            });

            // Right edge at local X 1400, which is page X 1540 after the 140 offset. This is the
            // same X where the receipt rules and the courier band rule end.
            result.Add(new TemplateElement()
            {
                Name = "line2V",
                ElementType = ElementType.Line,
                StartingPositionX = 1400,
                StartingPositionY = 0,
                EndingPositionX = 1400,
                EndingPositionY = 970,
                Width = 4
            });

            // The only full-width inner rule. Every text element of the region sits above it, the
            // lowest at 770, which leaves local 780 to 970 for each label's own lower band.
            result.Add(new TemplateElement()
            {
                Name = "line2H",
                ElementType = ElementType.Line,
                StartingPositionX = 0,
                StartingPositionY = 780,
                EndingPositionX = 1400,
                EndingPositionY = 780,
                Width = 4
            });

            // Bottom edge of the frame in every region instance: page Y 1080 on the return copy
            // and 2100 on the courier copy.
            result.Add(new TemplateElement()
            {
                Name = "lineCourierLabelBottom",
                ElementType = ElementType.Line,
                StartingPositionX = 0,
                StartingPositionY = 970,
                EndingPositionX = 1400,
                EndingPositionY = 970,
                Width = 4
            });

            // line3V and line4V stop at 780, not 970. Below that rule the labels draw their own
            // dividers: page X 990 on the return copy, which is local 850, and page X 815 on the
            // courier copy, which is local 675.
            result.Add(new TemplateElement()
            {
                Name = "line3V",
                ElementType = ElementType.Line,
                StartingPositionX = 675,
                StartingPositionY = 0,
                EndingPositionX = 675,
                EndingPositionY = 780,
                Width = 2
            });

            result.Add(new TemplateElement()
            {
                Name = "line4V",
                ElementType = ElementType.Line,
                StartingPositionX = 850,
                StartingPositionY = 0,
                EndingPositionX = 850,
                EndingPositionY = 780,
                Width = 2
            });

            // The three left-column rules at 340, 670 and 730 separate sender, receiver, service
            // and invoice terms. Each rule runs from the frame edge to line3V at 675.
            result.Add(new TemplateElement()
            {
                Name = "line3H",
                ElementType = ElementType.Line,
                StartingPositionX = 0,
                StartingPositionY = 340,
                EndingPositionX = 675,
                EndingPositionY = 340,
                Width = 2
            });

            result.Add(new TemplateElement()
            {
                Name = "line4H",
                ElementType = ElementType.Line,
                StartingPositionX = 0,
                StartingPositionY = 670,
                EndingPositionX = 675,
                EndingPositionY = 670,
                Width = 2
            });

            result.Add(new TemplateElement()
            {
                Name = "line5H",
                ElementType = ElementType.Line,
                StartingPositionX = 0,
                StartingPositionY = 730,
                EndingPositionX = 675,
                EndingPositionY = 730,
                Width = 2
            });

            // The five right-column rules at 130, 210, 250, 500 and 680 separate the barcode, the
            // PDF417 band, the customer reference, the goods, the instructions and the options.
            // Each rule runs from line4V at 850 to the frame edge at 1400.
            result.Add(new TemplateElement()
            {
                Name = "line6H",
                ElementType = ElementType.Line,
                StartingPositionX = 850,
                StartingPositionY = 130,
                EndingPositionX = 1400,
                EndingPositionY = 130,
                Width = 2
            });

            result.Add(new TemplateElement()
            {
                Name = "line7H",
                ElementType = ElementType.Line,
                StartingPositionX = 850,
                StartingPositionY = 210,
                EndingPositionX = 1400,
                EndingPositionY = 210,
                Width = 2
            });

            result.Add(new TemplateElement()
            {
                Name = "line8H",
                ElementType = ElementType.Line,
                StartingPositionX = 850,
                StartingPositionY = 250,
                EndingPositionX = 1400,
                EndingPositionY = 250,
                Width = 2
            });

            result.Add(new TemplateElement()
            {
                Name = "line9H",
                ElementType = ElementType.Line,
                StartingPositionX = 850,
                StartingPositionY = 500,
                EndingPositionX = 1400,
                EndingPositionY = 500,
                Width = 2
            });

            result.Add(new TemplateElement()
            {
                Name = "line10H",
                ElementType = ElementType.Line,
                StartingPositionX = 850,
                StartingPositionY = 680,
                EndingPositionX = 1400,
                EndingPositionY = 680,
                Width = 2
            });

            return result;
        }
    }
}
