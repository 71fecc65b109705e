/*
 * Fills a PrintTemplate with the seed for an address label. It sets a fixed name, description,
 * document-type classification, size and print direction, then builds a new Body list. The Body
 * holds two groups built by private helpers: first Remove actions that give only a Name, then Add
 * actions that define text, a rectangle and a barcode with positions, sizes and fonts.
 * BuildAddressLabelTemplateSeed is the only entry point, and the helpers just return fresh lists,
 * so calls share no state.
 */
using System.Collections.Generic;
using PELVAVIO.Shipping.BusinessObjects.Print;
using PELVAVIO.Shipping.BusinessObjects.Print.Template;
using ElementType = PELVAVIO.Shipping.BusinessObjects.Print.Template.ElementType;

namespace PELVAVIO.Print.Templates
{
    /// <summary>
    /// Holds no fields; each call builds its element lists from scratch.
    /// </summary>
    internal class AddressLabelTemplateSeed
    {
        /// <summary>
        /// Changes the passed template in place, and pt itself is never reassigned, so the caller's
        /// variable still refers to the same object afterwards.
        /// </summary>
        internal void BuildAddressLabelTemplateSeed(ref PrintTemplate pt)
        {
            pt.Name = "AddressLabel";
            pt.Description = "PELVAVIO Address label";
            // TemplateType, DocumentType and BaseDocumentType are set on the existing
            // DocumentTypes object, so it must already exist when this runs.
            pt.DocumentTypes.TemplateType = TemplateType.BASE;
            pt.DocumentTypes.DocumentType = DocumentType.ADDRESSLABEL;
            pt.DocumentTypes.BaseDocumentType = DocumentType.LABELS;
            pt.Dimensions = new Dimensions() { Width = 100, Height = 150 };
            pt.PrintDirection = PrintDirectionType.TopFirst;

            // A new list replaces any Body the template already had, so earlier elements are
            // dropped rather than merged.
            pt.Body = new List<TemplateElement>();
            // The Remove entries are added ahead of the Add entries, so Body lists every removal
            // first and then every addition.
            pt.Body.AddRange(RemoveItems());
            pt.Body.AddRange(AddItems());
        }

        /// <summary>
        /// Returns six Add elements: text elements carry Values and a Font, while the rectangle and
        /// the barcode carry Width and Height instead.
        /// </summary>
        private List<TemplateElement> AddItems()
        {
            var te = new List<TemplateElement>();
            te.Add(new TemplateElement()
            {
                ActionType = ActionType.Add,
                Name = "litPELVAVIOAddressLabel",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>() { new TemplateTextValue() { Value = "PELVAVIO Address Label", TextType = TextType.StaticText } },
                StartingPositionX = 232,
                StartingPositionY = 74,
                Font = TemplateFontType.Arial_14_Bold,
            });
            te.Add(new TemplateElement()
            {
                ActionType = ActionType.Add,
                Name = "litReplaceWithRoutingLabel",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>() { new TemplateTextValue() { Value = "* Replace with Routing Label *", TextType = TextType.StaticText } },
                StartingPositionX = 232,
                StartingPositionY = 130,
                Font = TemplateFontType.Arial_14_Bold,
            });
            // The box spans X 460 to 760 (460 + 300) and Y 800 to 1110 (800 + 310).
            te.Add(new TemplateElement()
            {
                ActionType = ActionType.Add,
                Name = "boxRoutingP",
                ElementType = ElementType.Rectangle,
                StartingPositionX = 460,
                StartingPositionY = 800,
                Width = 300,
                Height = 310,
            });
            // Its Y of 770 is 30 above the box top at 800, and its X of 535 falls within the box's
            // 460 to 760 range; PrintReversed is set on no other element here.
            te.Add(new TemplateElement()
            {
                ActionType = ActionType.Add,
                Name = "litRoutingP",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>() { new TemplateTextValue() { Value = "P", TextType = TextType.StaticText } },
                StartingPositionX = 535,
                StartingPositionY = 770,
                Font = TemplateFontType.Arial_18_Bold,
                PrintReversed = true,
            });
            // Marked VariableText, unlike the StaticText literals above, so "barcode" is handled
            // as a variable value rather than fixed wording; the bars cover X 75 to 725 and Y 1125
            // to 1345.
            te.Add(new TemplateElement()
            {
                ActionType = ActionType.Add,
                Name = "barcode39",
                ElementType = ElementType.Barcode_128C,
                Values = new List<TemplateTextValue>() { new TemplateTextValue() { Value = "barcode", TextType = TextType.VariableText } },
                StartingPositionX = 75,
                StartingPositionY = 1125,
                Width = 650,
                Height = 220,
            });
            // Shares the name barcode39 and the same variable value with the barcode above, and
            // its start point of 350, 1155 lies inside that barcode's area.
            te.Add(new TemplateElement()
            {
                ActionType = ActionType.Add,
                Name = "barcode39",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>() { new TemplateTextValue() { Value = "barcode", TextType = TextType.VariableText } },
                StartingPositionX = 350,
                StartingPositionY = 1155,
                Font = TemplateFontType.Arial_10_Regular,
            });

            return te;
        }

        /// <summary>
        /// Returns twenty Remove entries that set only ActionType and Name; none of these names is
        /// among those AddItems creates.
        /// </summary>
        private List<TemplateElement> RemoveItems()
        {
            var te = new List<TemplateElement>();
            te.Add(new TemplateElement() { ActionType = ActionType.Remove, Name = "barcode128C" });
            te.Add(new TemplateElement() { ActionType = ActionType.Remove, Name = "varMarketDisplayTransportDisplay" });
            te.Add(new TemplateElement() { ActionType = ActionType.Remove, Name = "varFreeCirculationDisplay" });
            te.Add(new TemplateElement() { ActionType = ActionType.Remove, Name = "varSortSplitText" });
            te.Add(new TemplateElement() { ActionType = ActionType.Remove, Name = "varSortLocationCode" });
            te.Add(new TemplateElement() { ActionType = ActionType.Remove, Name = "varTransitDepot0" });
            te.Add(new TemplateElement() { ActionType = ActionType.Remove, Name = "varTransitDepot1" });
            te.Add(new TemplateElement() { ActionType = ActionType.Remove, Name = "varTransitDepot2" });
            te.Add(new TemplateElement() { ActionType = ActionType.Remove, Name = "varTransitDepot3" });
            te.Add(new TemplateElement() { ActionType = ActionType.Remove, Name = "destDepotCodeDueDayOfMonth" });
            te.Add(new TemplateElement() { ActionType = ActionType.Remove, Name = "varClusterCode" });
            te.Add(new TemplateElement() { ActionType = ActionType.Remove, Name = "litClusterCode" });
            te.Add(new TemplateElement() { ActionType = ActionType.Remove, Name = "litPostCode" });
            te.Add(new TemplateElement() { ActionType = ActionType.Remove, Name = "litSort" });
            te.Add(new TemplateElement() { ActionType = ActionType.Remove, Name = "litDest" });
            te.Add(new TemplateElement() { ActionType = ActionType.Remove, Name = "litDepot" });
            te.Add(new TemplateElement() { ActionType = ActionType.Remove, Name = "boxClusterCode" });
            te.Add(new TemplateElement() { ActionType = ActionType.Remove, Name = "line4H" });
            te.Add(new TemplateElement() { ActionType = ActionType.Remove, Name = "line8H" });
            te.Add(new TemplateElement() { ActionType = ActionType.Remove, Name = "varHazardous" });

            return te;
        }
    }
}
