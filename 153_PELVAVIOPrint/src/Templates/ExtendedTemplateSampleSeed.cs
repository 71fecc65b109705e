/*
 * Fills a PrintTemplate with an extended labels template whose BaseDocumentType is LABELS, with a
 * Y offset of 50 and a bottom-first print direction. BuildExtendedTemplatesampleSeed sets these
 * header fields and replaces Body with the seven elements that AddItems builds. Every element is
 * tagged ActionType.Add and placed by fixed constants.
 */
namespace PELVAVIO.Print.Templates
{
    #region Using Directives

    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;

    using PELVAVIO.Shipping.BusinessObjects.Print;
    using PELVAVIO.Shipping.BusinessObjects.Print.Template;
    using ElementType = PELVAVIO.Shipping.BusinessObjects.Print.Template.ElementType;

    #endregion Using Directives

    /// <summary>
    /// The ExtendedTemplateSampleSeed class.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Reviewed. Suppression is OK here.")]
    public class ExtendedTemplateSampleSeed
    {
        /// <summary>
        /// Overwrites the template's name, types, offset, size, direction and Body. pt and
        /// pt.DocumentTypes must be non-null beforehand, since DocumentTypes is written to but
        /// never created. Because the method is internal on a public class, only this assembly or
        /// its friend assemblies can call it.
        /// </summary>
        internal void BuildExtendedTemplatesampleSeed(ref PrintTemplate pt)
        {
            pt.Name = "ExtendedTemplateSample";
            pt.Description = "Extended Template Sample (doc tab)";
            pt.DocumentTypes.DocumentType = DocumentType.LABELS;
            pt.DocumentTypes.BaseDocumentType = DocumentType.LABELS;
            pt.DocumentTypes.TemplateType = TemplateType.EXTENDED;
            // Offset and PrintDirection are set here alongside the extended type; the base error
            // seeds set neither.
            pt.Offset = new Offset { OffsetType = OffsetType.Extended, OffsetY = 50 };
            pt.Dimensions = new Dimensions { Height = 200, Width = 100 };
            pt.PrintDirection = PrintDirectionType.BottomFirst;
            pt.Body = new List<TemplateElement>();
            // AddItems builds a new list on each call, and because a fresh Body is assigned first,
            // any existing elements are dropped.
            pt.Body.AddRange(this.AddItems());
        }

        /// <summary>
        /// Returns seven elements in this order: consignment text, service options box, reference
        /// text, Barcode_128C element, a text line for the same barcode key, extended info text
        /// with its own rectangle, and a horizontal line.
        /// </summary>
        private List<TemplateElement> AddItems()
        {
            var teList = new List<TemplateElement>();

            // Each text element mixes a StaticText caption with a VariableText key in one Values
            // list, for example Con #: followed by consignmentNumber.
            teList.Add(new TemplateElement
                {
                    Name = "varConsignment", 
                    ElementType = ElementType.Text, 
                    Values = new List<TemplateTextValue>
                    {
                        new TemplateTextValue
                        {
                            Value = "Con #: ", 
                            TextType = TextType.StaticText
                        }, 
                        new TemplateTextValue
                        {
                            Value = "consignmentNumber", 
                            TextType = TextType.VariableText
                        }
                    }, 
                    StartingPositionX = 20,
                    StartingPositionY = 30, 
                    Font = TemplateFontType.Arial_8_Regular,
                    ActionType = ActionType.Add
                });

            // This Rectangle element carries Width 200 and Height 40 instead of Values or Font, so
            // it spans X 15 to 215 and Y 85 to 125.
            teList.Add(new TemplateElement
                {
                    Name = "boxServiceOptions", 
                    ElementType = ElementType.Rectangle,
                    StartingPositionX = 15, 
                    StartingPositionY = 85, 
                    Width = 200, 
                    Height = 40, 
                    ActionType = ActionType.Add
                });

            // The reference text starts at Y 80, five above the box, and is the first of two
            // elements set to PrintReversed.
            teList.Add(new TemplateElement
                {
                    Name = "varReference", 
                    ElementType = ElementType.Text, 
                    Values = new List<TemplateTextValue>
                    {
                        new TemplateTextValue
                        {
                            Value = "Ref: ",
                            TextType = TextType.StaticText
                        }, 
                        new TemplateTextValue
                        {
                            Value = "pieceReference", 
                            TextType = TextType.VariableText
                        }
                    }, 
                    StartingPositionX = 20, 
                    StartingPositionY = 80, 
                    Font = TemplateFontType.Arial_8_Regular,
                    PrintReversed = true,
                    ActionType = ActionType.Add
                });

            // The barcode graphic and the text element after it both read the key barcode. The
            // graphic is placed at Y 250 with a size of 200 by 150, and the text at Y 280 in
            // Arial_10_Regular.
            teList.Add(new TemplateElement
                {
                    Name = "barcode128C", 
                    ElementType = ElementType.Barcode_128C, 
                    Values = new List<TemplateTextValue>
                    {
                        new TemplateTextValue
                        {
                            Value = "barcode", 
                            TextType = TextType.VariableText
                        }
                    }, 
                    StartingPositionX = 20, 
                    StartingPositionY = 250, 
                    Width = 200, 
                    Height = 150, 
                    ActionType = ActionType.Add
                });

            teList.Add(new TemplateElement
                {
                    Name = "barcode128C", 
                    ElementType = ElementType.Text, 
                    Values = new List<TemplateTextValue>
                    {
                        new TemplateTextValue
                        {
                            Value = "barcode", 
                            TextType = TextType.VariableText
                        }
                    },
                    StartingPositionX = 20, 
                    StartingPositionY = 280, 
                    Font = TemplateFontType.Arial_10_Regular, 
                    ActionType = ActionType.Add
                });

            // This is the only ExtendedText value. LMFInfo uses Arial_5_Regular, prints reversed
            // and carries its own TemplateRectangle at X 15, Y 395, 200 by 40, instead of relying
            // on a separate Rectangle element as boxServiceOptions does.
            teList.Add(new TemplateElement
                {
                    Name = "toolboxInfo", 
                    ElementType = ElementType.Text,
                    Values = new List<TemplateTextValue>
                    {
                        new TemplateTextValue
                        {
                            Value = "LMFInfo", 
                            TextType = TextType.ExtendedText
                        }
                    }, 
                    StartingPositionX = 20, 
                    StartingPositionY = 390, 
                    Font = TemplateFontType.Arial_5_Regular, 
                    PrintReversed = true, 
                    Rectangle = new TemplateRectangle
                    {
                        StartingPositionX = 15, 
                        StartingPositionY = 395, 
                        Width = 200, 
                        Height = 40
                    }, 
                    ActionType = ActionType.Add
                });

            // Start and end Y are both 400, so the line is horizontal, running from X 16 to X 1591
            // with Width 4.
            teList.Add(new TemplateElement
                {
                    Name = "line1H", 
                    ElementType = ElementType.Line,
                    StartingPositionX = 16, 
                    StartingPositionY = 400, 
                    EndingPositionX = 1591, 
                    EndingPositionY = 400, 
                    Width = 4, 
                    ActionType = ActionType.Add
                });
            return teList;
        }
    }
}
