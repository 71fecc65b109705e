/*
 * Fills a caller-supplied PrintTemplate as an extended return-label template based on the labels
 * document type, sized 100 by 150. Its body is a list of edits: three Remove entries for the
 * pickup date, weight and consignment elements, then one Add entry that places a consignment text.
 * Removals are put in the body before additions, so the list reads as dropping varConsignment and
 * then defining it anew.
 */
using System.Collections.Generic;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Print;
using PELVAVIO.Shipping.BusinessObjects.Print.Template;

using TemplateType = PELVAVIO.Shipping.BusinessObjects.Print.Template.TemplateType;
using ElementType = PELVAVIO.Shipping.BusinessObjects.Print.Template.ElementType;

namespace PELVAVIO.Print.Templates
{
    public class ReturnLabelTemplateSeed
    {
        /// <summary>
        /// Mutates the passed template in place and assigns a fresh Body, so any elements already
        /// in it are discarded rather than appended to.
        /// </summary>
        internal void BuildReturnLabelTemplateSeed(ref PrintTemplate pt)
        {
            pt.Name = "ReturnLabel";
            pt.Description = "PELVAVIO Return Label";
            pt.DocumentTypes.TemplateType = PELVAVIO.Shipping.BusinessObjects.Print.Template.TemplateType.EXTENDED;
            pt.DocumentTypes.DocumentType = PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.RETURNLABEL;
            pt.DocumentTypes.BaseDocumentType = PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.LABELS;
            pt.Dimensions = new Dimensions { Width = 100, Height = 150 };
            pt.PrintDirection = PrintDirectionType.None;

            pt.Body = new List<TemplateElement>();
            pt.Body.AddRange(RemoveItems());
            pt.Body.AddRange(AddItems());
        }

        /// <summary>
        /// Each entry carries only a name and the Remove action, with no element type, position or
        /// font.
        /// </summary>
        private List<TemplateElement> RemoveItems()
        {
            var remove = new List<TemplateElement>();
            remove.Add(new TemplateElement
            {
                ActionType = ActionType.Remove,
                Name = "varPickupDate"
            });
            remove.Add(new TemplateElement
            {
                ActionType = ActionType.Remove,
                Name = "varWeight"
            });
            remove.Add(new TemplateElement
            {
                ActionType = ActionType.Remove,
                Name = "varConsignment"
            });
            return remove;
        }

        private List<TemplateElement> AddItems()
        {
            var add = new List<TemplateElement>();

            // The text is bound as the variable pieceConsignmentNumber rather than literal text,
            // drawn at 32, 255 in Arial 14 bold.
            add.Add(new TemplateElement
            {
                Name = "varConsignment",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue> {
                    new TemplateTextValue { Value = "pieceConsignmentNumber", TextType = TextType.VariableText}
                },
                StartingPositionX = 32,
                StartingPositionY = 255,
                Font = TemplateFontType.Arial_14_Bold,
                ActionType = ActionType.Add
            });

            return add;
        }
    }
}
