namespace PELVAVIO.Print.Templates
{
    #region Using Directives

    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;

    using PELVAVIO.Shipping.BusinessObjects.Print;
    using PELVAVIO.Shipping.BusinessObjects.Print.Template;

    #endregion Using Directives

    /// <summary>
    /// The ExtendedTemplateSampleSeed class.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Reviewed. Suppression is OK here.")]
    public class ExtendedTemplateSampleSeed
    {
        /// <summary>
        /// Fills the caller's template in place as the sample extended template; DocumentTypes must
        /// already exist and Body is replaced.
        /// </summary>
        internal void BuildExtendedTemplatesampleSeed(ref PrintTemplate pt)
        {
            pt.Name = "ExtendedTemplateSample";
            pt.Description = "Extended Template Sample (doc tab)";
            pt.DocumentTypes.DocumentType = DocumentType.ExtendedTemplateExample;
            // The base type is set to the same type as the document itself.
            pt.DocumentTypes.BaseDocumentType = DocumentType.ExtendedTemplateExample;
            pt.DocumentTypes.TemplateType = TemplateType.ExtendedTemplate;
            // OffsetType is horizontal but only OffsetY is given; the value stands as the code
            // sets it.
            pt.Offset = new Offset { OffsetType = OffsetType.HorizontalOffset, OffsetY = 50 };
            pt.Dimensions = new Dimensions { Height = 200, Width = 100 };
            pt.PrintDirection = PrintDirectionType.BottomToTop;
            pt.Body = new List<TemplateElement>();
            // Element order is the order in the Body list.
            pt.Body.AddRange(this.AddItems());
        }

        /// <summary>
        /// Every element uses ActionType.Transform.
        /// </summary>
        private List<TemplateElement> AddItems()
        {
            var teList = new List<TemplateElement>();

            // Prints a fixed "Con #: " prefix followed by the dynamic consignmentNumber field on
            // one line.
            teList.Add(new TemplateElement
                {
                    Name = "varConsignment", 
                    ElementType = ElementType.Text, 
                    Values = new List<TemplateTextValue>
                    {
                        new TemplateTextValue
                        {
                            Value = "Con #: ", 
                            TextType = TextType.FixedText
                        }, 
                        new TemplateTextValue
                        {
                            Value = "consignmentNumber", 
                            TextType = TextType.DynamicText
                        }
                    }, 
                    StartingPositionX = 20,
                    StartingPositionY = 30, 
                    Font = TemplateFontType.Content,
                    ActionType = ActionType.Transform
                });

            // Box at 85 to 125 that the reference text at 80 overlaps. Keep the two in step if
            // either moves.
            teList.Add(new TemplateElement
                {
                    Name = "boxServiceOptions", 
                    ElementType = ElementType.Rectangle,
                    StartingPositionX = 15, 
                    StartingPositionY = 85, 
                    Width = 200, 
                    Height = 40, 
                    ActionType = ActionType.Transform
                });

            // Printed reversed inside the box drawn just before it.
            teList.Add(new TemplateElement
                {
                    Name = "varReference", 
                    ElementType = ElementType.Text, 
                    Values = new List<TemplateTextValue>
                    {
                        new TemplateTextValue
                        {
                            Value = "Ref: ",
                            TextType = TextType.FixedText
                        }, 
                        new TemplateTextValue
                        {
                            Value = "pieceReference", 
                            TextType = TextType.DynamicText
                        }
                    }, 
                    StartingPositionX = 20, 
                    StartingPositionY = 80, 
                    Font = TemplateFontType.Content,
                    PrintReversed = true,
                    ActionType = ActionType.Transform
                });

            // The barcode and its text line share the name "barcode128C" and the same dynamic
            // field, so the readable value matches the bars.
            teList.Add(new TemplateElement
                {
                    Name = "barcode128C", 
                    ElementType = ElementType.Barcode, 
                    Values = new List<TemplateTextValue>
                    {
                        new TemplateTextValue
                        {
                            Value = "barcode", 
                            TextType = TextType.DynamicText
                        }
                    }, 
                    StartingPositionX = 20, 
                    StartingPositionY = 250, 
                    Width = 200, 
                    Height = 150, 
                    ActionType = ActionType.Transform
                });

            // Readable text for the barcode, at 280, which falls inside the barcode's 150 high
            // area starting at 250.
            teList.Add(new TemplateElement
                {
                    Name = "barcode128C", 
                    ElementType = ElementType.Text, 
                    Values = new List<TemplateTextValue>
                    {
                        new TemplateTextValue
                        {
                            Value = "barcode", 
                            TextType = TextType.DynamicText
                        }
                    },
                    StartingPositionX = 20, 
                    StartingPositionY = 280, 
                    Font = TemplateFontType.Content10, 
                    ActionType = ActionType.Transform
                });

            // TextArea element whose value type is also TextArea rather than dynamic text. Its
            // rectangle at 395 frames the reversed text starting at 390.
            teList.Add(new TemplateElement
                {
                    Name = "toolboxInfo", 
                    ElementType = ElementType.TextArea,
                    Values = new List<TemplateTextValue>
                    {
                        new TemplateTextValue
                        {
                            Value = "LMFInfo", 
                            TextType = TextType.TextArea
                        }
                    }, 
                    StartingPositionX = 20, 
                    StartingPositionY = 390, 
                    Font = TemplateFontType.xCode5Font1D, 
                    PrintReversed = true, 
                    Rectangle = new TemplateRectangle
                    {
                        StartingPositionX = 15, 
                        StartingPositionY = 395, 
                        Width = 200, 
                        Height = 40
                    }, 
                    ActionType = ActionType.Transform
                });

            // Horizontal line, since start and end Y are both 400, running from X 16 to 1591 with
            // width 4.
            teList.Add(new TemplateElement
                {
                    Name = "line1H", 
                    ElementType = ElementType.Line,
                    StartingPositionX = 16, 
                    StartingPositionY = 400, 
                    EndingPositionX = 1591, 
                    EndingPositionY = 400, 
                    Width = 4, 
                    ActionType = ActionType.Transform
                });
            return teList;
        }
    }
}
