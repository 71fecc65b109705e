/*
 * Fills a caller-supplied PrintTemplate with one of two base error layouts, a page-sized error
 * document or a smaller error label, and gives both the same body. BuildErrorDocumentTemplateSeed
 * and BuildErrorLabelTemplateSeed set the name, description, type pair and size, then take a fresh
 * element list from BuildErrorLabelElements. That builder lays out a warning banner pair at the
 * top, sender and recipient address blocks in two columns, service type and reference side by
 * side, the error text and a closing banner pair. Each sub-builder appends to the shared list and
 * tracks its own running Y position. The element coordinates are identical whatever Dimensions
 * says.
 */
namespace PELVAVIO.Print.Templates
{
    #region Using Directives

    using System.Collections.Generic;

    using PELVAVIO.Shipping.BusinessObjects.Print;
    using PELVAVIO.Shipping.BusinessObjects.Print.Template;
    using ElementType = PELVAVIO.Shipping.BusinessObjects.Print.Template.ElementType;

    #endregion Using Directives

    /// <summary>
    /// Holds no state, and every method works only on the template or list it is given, so one
    /// instance can seed both templates in any order.
    /// </summary>
    internal class ErrorLabelTemplateSeed
    {
        /// <summary>
        /// Overwrites Name, Description, both type fields, Dimensions and Body on the given
        /// template. pt and pt.DocumentTypes must already be non-null, because DocumentTypes is
        /// dereferenced here and never created. Width 210 by Height 297 is the only layout
        /// difference from the label variant, which uses 100 by 150; both get the same 22 elements.
        /// </summary>
        internal void BuildErrorDocumentTemplateSeed(ref PrintTemplate pt)
        {
            pt.Name = "ErrorDocument";
            pt.Description = "Error document to be printed";
            pt.DocumentTypes.TemplateType = TemplateType.BASE;
            pt.DocumentTypes.DocumentType = DocumentType.ERRORDOCUMENT;
            pt.Dimensions = new Dimensions { Width = 210, Height = 297 };
            // Body is replaced rather than appended to, which discards any elements the template
            // already had, so running the seed twice still leaves one copy of each element.
            pt.Body = new List<TemplateElement>();
            pt.Body.AddRange(this.BuildErrorLabelElements());
        }

        /// <summary>
        /// Same steps as the document seed, but with the ERRORLABEL type and 100 by 150 dimensions;
        /// pt.DocumentTypes must likewise be set beforehand.
        /// </summary>
        internal void BuildErrorLabelTemplateSeed(ref PrintTemplate pt)
        {
            pt.Name = "ErrorLabel";
            pt.Description = "Error label to be printed";
            pt.DocumentTypes.TemplateType = TemplateType.BASE;
            pt.DocumentTypes.DocumentType = DocumentType.ERRORLABEL;
            pt.Dimensions = new Dimensions { Width = 100, Height = 150 };
            pt.Body = new List<TemplateElement>();
            // BuildErrorLabelElements returns a new list on each call, so this template and the
            // error document do not share TemplateElement instances, and editing one body leaves
            // the other untouched.
            pt.Body.AddRange(this.BuildErrorLabelElements());
        }

        /// <summary>
        /// Builds the shared body in list order: top banner pair, sender block, recipient block,
        /// service type, reference, error message and bottom banner pair, 22 elements in all. The
        /// helpers append in place. Moving a call changes the element order in Body but not where
        /// anything is drawn, because every position is a fixed constant.
        /// </summary>
        private List<TemplateElement> BuildErrorLabelElements()
        {
            var elements = new List<TemplateElement>();

            // FIXED HEADING TEXT (LEFT)
            elements.Add(
                new TemplateElement
                    {
                        ElementType = ElementType.Text,
                        Values = new List<TemplateTextValue>
                                        {
                                            new TemplateTextValue
                                                {
                                                    // Static banner at X 50, Y 50; its partner below
                                                    // sits at X 150, Y 100.
                                                    Value = "ERROR !!! ERROR !!!  ERROR !!!", 
                                                    TextType = TextType.StaticText
                                                }
                                        }, 
                        StartingPositionX = 50, 
                        StartingPositionY = 50, 
                        Font = TemplateFontType.Arial_14_Bold
                    });

            // FIXED HEADING TEXT (RIGHT)
            elements.Add(
                new TemplateElement
                    {
                        ElementType = ElementType.Text, 
                        Values = new List<TemplateTextValue>
                                        {
                                            new TemplateTextValue
                                                {
                                                    Value = "!!! DO NOT SHIP !!!", 
                                                    TextType = TextType.StaticText
                                                }
                                        }, 
                        StartingPositionX = 150, 
                        StartingPositionY = 100, 
                        Font = TemplateFontType.Arial_14_Bold
                    });

            // true selects the sender block in column X 35. The next call, with false, draws the
            // recipient block at X 400 over the same Y rows, 250 to 375.
            this.BuildErrorLabelContact(ref elements, true);

            this.BuildErrorLabelContact(ref elements, false);

            // Product and reference both start at Y 550, product at X 35 and reference at X 400,
            // so together they form one row below the address blocks.
            this.BuildErrorLabelProduct(ref elements);

            this.BuildErrorLabelReference(ref elements);

            // Error heading and text go at Y 750 and 775, below everything else except the closing
            // banners.
            this.BuildErrorLabelErrorMessage(ref elements);

            // FIXED HEADING TEXT (LEFT)
            elements.Add(
                new TemplateElement
                    {
                        ElementType = ElementType.Text, 
                        Values = new List<TemplateTextValue>
                                        {
                                            new TemplateTextValue
                                                {
                                                    // The closing banners mirror the top pair in reverse
                                                    // order: this one comes first at Y 950, then the
                                                    // repeated-ERROR line at Y 1000, keeping the X
                                                    // values 150 and 50 used at the top.
                                                    Value = "!!! DO NOT SHIP !!!", 
                                                    TextType = TextType.StaticText
                                                }
                                        }, 
                        StartingPositionX = 150, 
                        StartingPositionY = 950, 
                        Font = TemplateFontType.Arial_14_Bold
                    });

            // FIXED HEADING TEXT (RIGHT)
            elements.Add(
                new TemplateElement
                    {
                        ElementType = ElementType.Text, 
                        Values = new List<TemplateTextValue>
                                        {
                                            new TemplateTextValue
                                                {
                                                    Value = "ERROR !!! ERROR !!!  ERROR !!!", 
                                                    TextType = TextType.StaticText
                                                }
                                        }, 
                        StartingPositionX = 50, 
                        StartingPositionY = 1000, 
                        Font = TemplateFontType.Arial_14_Bold
                    });

            return elements;
        }

        private void BuildErrorLabelErrorMessage(ref List<TemplateElement> elements)
        {
            // posLeft is a running Y coordinate despite its name: the heading goes at 750, and the
            // step of 25 below puts the dynamic line at 775.
            int posLeft = 750;

            // FIXED HEADING TEXT (LEFT)
            elements.Add(
                new TemplateElement
                    {
                        ElementType = ElementType.Text, 
                        Values = new List<TemplateTextValue>
                                        {
                                            new TemplateTextValue
                                                {
                                                    // The heading uses Arial_14_Bold and the value line
                                                    // below uses Arial_8_Regular, the same pairing that
                                                    // every block in this class uses.
                                                    Value = "Error: ", 
                                                    TextType = TextType.StaticText
                                                }
                                        }, 
                        StartingPositionX = 35, 
                        StartingPositionY = posLeft, 
                        Font = TemplateFontType.Arial_14_Bold
                    });
            posLeft += 25;

            // DYNAMIC TEXT (LEFT)
            elements.Add(
                new TemplateElement
                    {
                        ElementType = ElementType.Text, 
                        Values = new List<TemplateTextValue>
                                        {
                                            new TemplateTextValue
                                                {
                                                    // The key Error is tagged VariableText, which sets
                                                    // it apart from the StaticText heading above; both
                                                    // sit in column X 35.
                                                    Value = "Error", 
                                                    TextType = TextType.VariableText
                                                }
                                        }, 
                        StartingPositionX = 35, 
                        StartingPositionY = posLeft, 
                        Font = TemplateFontType.Arial_8_Regular
                    });
        }

        private void BuildErrorLabelReference(ref List<TemplateElement> elements)
        {
            // Same Y start as BuildErrorLabelProduct, 550 then 575, but at X 400, so the two
            // blocks share rows in separate columns.
            int posLeft = 550;

            // FIXED HEADING TEXT (LEFT)
            elements.Add(
                new TemplateElement
                    {
                        ElementType = ElementType.Text, 
                        Values = new List<TemplateTextValue>
                                        {
                                            new TemplateTextValue
                                                {
                                                    Value = "Reference: ", 
                                                    TextType = TextType.StaticText
                                                }
                                        }, 
                        StartingPositionX = 400, 
                        StartingPositionY = posLeft, 
                        Font = TemplateFontType.Arial_14_Bold
                    });
            posLeft += 25;

            // DYNAMIC TEXT (LEFT)
            elements.Add(
                new TemplateElement
                    {
                        ElementType = ElementType.Text, 
                        Values = new List<TemplateTextValue>
                                        {
                                            new TemplateTextValue
                                                {
                                                    // Key Reference is tagged VariableText and drawn at
                                                    // Y 575.
                                                    Value = "Reference", 
                                                    TextType = TextType.VariableText
                                                }
                                        }, 
                        StartingPositionX = 400, 
                        StartingPositionY = posLeft, 
                        Font = TemplateFontType.Arial_8_Regular
                    });
        }

        private void BuildErrorLabelProduct(ref List<TemplateElement> elements)
        {
            // Heading at Y 550 and value at 575, in column X 35.
            int posLeft = 550;

            // FIXED HEADING TEXT (LEFT)
            elements.Add(
                new TemplateElement
                    {
                        ElementType = ElementType.Text, 
                        Values = new List<TemplateTextValue>
                                        {
                                            new TemplateTextValue
                                                {
                                                    Value = "Service Type: ", 
                                                    TextType = TextType.StaticText
                                                }
                                        }, 
                        StartingPositionX = 35, 
                        StartingPositionY = posLeft, 
                        Font = TemplateFontType.Arial_14_Bold
                    });
            posLeft += 25;

            // DYNAMIC TEXT (LEFT)
            elements.Add(
                new TemplateElement
                    {
                        ElementType = ElementType.Text, 
                        Values = new List<TemplateTextValue>
                                        {
                                            new TemplateTextValue
                                                {
                                                    // Unlike the plain keys Error and Reference, this
                                                    // one is a dotted path, Product.Value, in the same
                                                    // form the contact blocks build from a prefix plus a
                                                    // field.
                                                    Value = "Product.Value", 
                                                    TextType = TextType.VariableText
                                                }
                                        }, 
                        StartingPositionX = 35, 
                        StartingPositionY = posLeft, 
                        Font = TemplateFontType.Arial_8_Regular
                    });
        }

        /// <summary>
        /// Appends six elements for one address block: a bold header and five Arial_8_Regular
        /// lines, each stepped down by an offset of 25. With isSender true, the header reads
        /// Sender, the keys start with Sender and the column is X 35. With false, the header reads
        /// Recipient but the keys use the Delivery prefix, and the column moves to X 400. Y starts
        /// at 250 in both cases, so the two blocks sit side by side.
        /// </summary>
        private void BuildErrorLabelContact(
            ref List<TemplateElement> elements, 
            bool isSender)
        {
            string prefix = "Sender";
            // header starts equal to prefix and only diverges in the recipient case, where the
            // printed heading and the key prefix differ.
            string header = prefix;
            int posLeft = 250;
            int columnLeft = 35;
            int offset = 25;

            if (!isSender)
            {
                prefix = "Delivery";
                header = "Recipient";
                columnLeft = 400;
            }

            // FIXED HEADING TEXT 
            elements.Add(new TemplateElement
            {
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>
                    {
                        new TemplateTextValue { Value = header, TextType = TextType.StaticText }
                    },
                StartingPositionX = columnLeft,
                StartingPositionY = posLeft,
                Font = TemplateFontType.Arial_14_Bold
            });
            // Each step adds 25 after an element, giving rows at 250, 275, 300, 325, 350 and 375.
            // No step follows the final town line, so its Y stays at 375.
            posLeft += offset;

            // DYNAMIC TEXT COMPANY
            elements.Add(
                new TemplateElement
                    {
                        ElementType = ElementType.Text, 
                        Values = new List<TemplateTextValue>
                                        {
                                            new TemplateTextValue
                                                {
                                                    // Keys are built by concatenation, for example
                                                    // Sender.Name or Delivery.Name, so changing prefix
                                                    // changes every key in the block at once.
                                                    Value = prefix + ".Name", 
                                                    TextType = TextType.VariableText
                                                }
                                        }, 
                        StartingPositionX = columnLeft, 
                        StartingPositionY = posLeft, 
                        Font = TemplateFontType.Arial_8_Regular
                    });
            posLeft += offset;

            // DYNAMIC TEXT ADDRESSLINE1
            elements.Add(
                new TemplateElement
                    {
                        ElementType = ElementType.Text, 
                        Values = new List<TemplateTextValue>
                                        {
                                            new TemplateTextValue
                                                {
                                                    Value = prefix + ".AddressLine1", 
                                                    TextType = TextType.VariableText
                                                }
                                        }, 
                        StartingPositionX = columnLeft, 
                        StartingPositionY = posLeft, 
                        Font = TemplateFontType.Arial_8_Regular
                    });
            posLeft += offset;

            // DYNAMIC TEXT ADDERESSLINE2
            elements.Add(
                new TemplateElement
                    {
                        ElementType = ElementType.Text, 
                        Values = new List<TemplateTextValue>
                                        {
                                            new TemplateTextValue
                                                {
                                                    Value = prefix + ".AddressLine2", 
                                                    TextType = TextType.VariableText
                                                }
                                        }, 
                        StartingPositionX = columnLeft, 
                        StartingPositionY = posLeft, 
                        Font = TemplateFontType.Arial_8_Regular
                    });
            posLeft += offset;


            // DYNAMIC TEXT ADDRESSLINE3
            elements.Add(
                new TemplateElement
                    {
                        ElementType = ElementType.Text, 
                        Values = new List<TemplateTextValue>
                                        {
                                            new TemplateTextValue
                                                {
                                                    Value = prefix + ".AddressLine3", 
                                                    TextType = TextType.VariableText
                                                }
                                        }, 
                        StartingPositionX = columnLeft, 
                        StartingPositionY = posLeft, 
                        Font = TemplateFontType.Arial_8_Regular
                    });
            posLeft += offset;

            // DYNAMIC TEXT TOWN
            elements.Add(
                new TemplateElement
                    {
                        ElementType = ElementType.Text, 
                        Values = new List<TemplateTextValue>
                                        {
                                            new TemplateTextValue
                                                {
                                                    // This one element carries seven values in list
                                                    // order: VariableText fields joined by StaticText
                                                    // separators. The sequence is Town, then a comma and
                                                    // space, then Province, PostalCode and CountryCode
                                                    // separated by single spaces. Reordering the list
                                                    // changes the order in which these values appear.
                                                    Value = prefix + ".Town", 
                                                    TextType = TextType.VariableText
                                                }, 
                                            new TemplateTextValue
                                                {
                                                    Value = ", ", TextType = TextType.StaticText
                                                }, 
                                            new TemplateTextValue
                                                {
                                                    Value = prefix + ".Province", 
                                                    TextType = TextType.VariableText
                                                }, 
                                            new TemplateTextValue
                                                {
                                                    Value = " ", TextType = TextType.StaticText
                                                }, 
                                            new TemplateTextValue
                                                {
                                                    Value = prefix + ".PostalCode", 
                                                    TextType = TextType.VariableText
                                                }, 
                                            new TemplateTextValue
                                                {Value = " ", TextType = TextType.StaticText
                                                }, 
                                            new TemplateTextValue
                                                {
                                                    Value = prefix + ".CountryCode", 
                                                    TextType = TextType.VariableText
                                                }, 
                                        }, 
                        StartingPositionX = columnLeft, 
                        StartingPositionY = posLeft, 
                        Font = TemplateFontType.Arial_8_Regular
                    });
        }
    }
}
