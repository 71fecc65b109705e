/*
 * Fills a PrintTemplate with one fixed label layout. It sets the name and description, a BASE
 * template of the LABELS document type, a 100 by 150 page and top-first print direction, then a
 * body of text, line, rectangle, barcode and logo elements at absolute coordinates. The entry
 * method replaces Body with a new list and appends the output of thirteen private builders; each
 * builder creates and returns its own list, and the class holds no fields. StaticText values carry
 * the printed words, while VariableText and ExtendedText values carry names such as delivery.name
 * or transitDepots[0].depotCode. Ruled lines from BuildLines split the label into bands, with a
 * left column near x 24 and a right column near x 424 on either side of the divider at x 414.
 */
using System.Collections.Generic;
using PELVAVIO.Shipping.BusinessObjects.Print;
using PELVAVIO.Shipping.BusinessObjects.Print.Template;
using ElementType = PELVAVIO.Shipping.BusinessObjects.Print.Template.ElementType;

namespace PELVAVIO.Print.Templates
{
    /// <summary>
    /// Only the entry method is internal; the builders have default private access and are called
    /// only from it. Because the class has no fields, it needs no setup, and one instance can be
    /// reused for any number of templates.
    /// </summary>
    internal class BelronoLabelTemplateSeed
    {

        #region Methods

        /// <summary>
        /// Takes the template by ref but only writes its members and never assigns pt itself, so
        /// the caller's variable still refers to the same object afterwards. pt must be non-null,
        /// and so must pt.DocumentTypes, because their members are set directly. If DocumentTypes
        /// is null, the call throws NullReferenceException after Name and Description have already
        /// been written. Running the method again on the same template produces the same layout,
        /// because Dimensions and Body are replaced with new objects rather than added to.
        /// </summary>
        internal void BuildBelronoLabelTemplateSeed(ref PrintTemplate pt)
        {
            // Name and description are fixed literals, so every template built here carries the
            // same pair.
            pt.Name = "BelronoLabel";
            pt.Description = "PELVAVIO Belrono/Routing label";

            // These two enum values are the only classification this method assigns to the
            // template.
            pt.DocumentTypes.TemplateType = TemplateType.BASE;
            pt.DocumentTypes.DocumentType = DocumentType.LABELS;
            // Width is 100 and Height is 150. The element coordinates below reach x 791 and y
            // 1195, just under eight times these two numbers, so they are on a different scale
            // from Dimensions.
            pt.Dimensions = new Dimensions { Width = 100, Height = 150 };
            pt.PrintDirection = PrintDirectionType.TopFirst;

            // Body is replaced rather than cleared. Any elements the template held before are
            // dropped, and any other reference to the old list keeps its old contents.
            pt.Body = new List<TemplateElement>();
            // The builders run in this fixed sequence: ruled lines first, then the header, then
            // the sections roughly from the top of the label to the bottom, ending with
            // instructions, barcode and footer. Moving a call changes only where its elements sit
            // in Body, not their coordinates.
            pt.Body.AddRange(BuildLines());
            pt.Body.AddRange(BuildBelronoTop());
            pt.Body.AddRange(BuildBelronoConsignment());
            pt.Body.AddRange(BuildBelronoService());
            pt.Body.AddRange(BuildBelronoReference());
            pt.Body.AddRange(BuildBelronoOrigin());
            pt.Body.AddRange(BuildBelronoSender());
            pt.Body.AddRange(BuildBelronoDelivery());
            pt.Body.AddRange(BuildBelronoRouting());
            pt.Body.AddRange(BuildBelronoSort());
            pt.Body.AddRange(BuildBelronoPostcode());
            pt.Body.AddRange(BuildBelronoDestinationDepot());
            pt.Body.AddRange(BuildBelronoBottom());

        }


        /// <summary>
        /// Builds the lowest part of the label: the special-instructions caption and value, a Code
        /// 128C barcode, the same barcode value as text, and two extended values at the foot. The
        /// barcode starts at x 75 and has Width 650, so it ends at x 725, inside the 16 to 791 span
        /// of the full-width lines.
        /// </summary>
        List<TemplateElement> BuildBelronoBottom()
        {
            // Each builder starts from a new empty list, so the list it returns belongs to the
            // caller, whose AddRange copies the element references into Body.
            List<TemplateElement> teList = new List<TemplateElement>();
            // Literals and parameters

            teList.Add(new TemplateElement
            {
                Name = "litSpecialInstructions",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue { Value = "Special Instructions:", TextType = TextType.StaticText },
                },
                StartingPositionX = 16,
                StartingPositionY = 861,
                Font = TemplateFontType.Arial_16_Bold,
            });

            // The caption at y 861 and the value at y 891 both sit between line5H at y 830 and
            // line6H at y 895. The value uses the larger font, 18 against 16.
            teList.Add(new TemplateElement
            {
                Name = "varSpecialInstructions",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue { Value = "specialInstructions", TextType = TextType.VariableText },
                },
                StartingPositionX = 16,
                StartingPositionY = 891,
                Font = TemplateFontType.Arial_18_Bold,
            });

            // A barcode element is sized through Width and Height instead of a font. Its single
            // value is the variable named barcode, so the encoded data comes entirely from that
            // field. Code 128 subset C encodes only digits, two per symbol character.
            teList.Add(new TemplateElement
            {
                Name = "barcode128C",
                ElementType = ElementType.Barcode_128C,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue { Value = "barcode", TextType = TextType.VariableText },
                },
                StartingPositionX = 75,
                StartingPositionY = 1125,
                Width = 650,
                Height = 220,
            });

            // A separate Text element reads the same barcode variable and prints it at x 220, y
            // 1155, within the horizontal span of the bars, so the readable value appears with the
            // symbol. The two elements differ in ElementType and position.
            teList.Add(
                new TemplateElement
                {
                    Name = "barcode128C",
                    ElementType = ElementType.Text,
                    Values = new List<TemplateTextValue>{
                        new TemplateTextValue { Value = "barcode", TextType = TextType.VariableText },
                    },
                    StartingPositionX = 220,
                    StartingPositionY = 1155,
                    Font = TemplateFontType.Arial_18_Bold,
                });

            // The two ExtendedText values are listed ToolboxInfo, then LMFInfo, with no static
            // separator between them. The other multi-value elements insert a space or " / ". At y
            // 1195 in Arial 10 bold, this is the lowest element and the smallest font on the
            // label.
            teList.Add(
                new TemplateElement
                {
                    Name = "toolboxInfo",
                    ElementType = ElementType.Text,
                    Values = new List<TemplateTextValue>{
                        new TemplateTextValue { Value = "ToolboxInfo", TextType = TextType.ExtendedText },
                        new TemplateTextValue { Value = "LMFInfo", TextType = TextType.ExtendedText },
                    },
                    StartingPositionX = 24,
                    StartingPositionY = 1195,
                    Font = TemplateFontType.Arial_10_Bold,
                });

            return teList;

        }


        /// <summary>
        /// Builds the right half of the band between line4H (y 760) and line5H (y 830). It places
        /// the two-line caption Dest / Depot at x 424 and, at x 520, one element that lists the
        /// destination depot code, two static spaces and the due day of month.
        /// </summary>
        List<TemplateElement> BuildBelronoDestinationDepot()
        {
            List<TemplateElement> teList = new List<TemplateElement>();
            // Literals and parameters


            teList.Add(
                new TemplateElement
                {
                    Name = "destDepotCodeDueDayOfMonth",
                    ElementType = ElementType.Text,
                    Values = new List<TemplateTextValue>{
                        new TemplateTextValue { Value = "destinationDepot.depotCode", TextType = TextType.VariableText },
                        new TemplateTextValue { Value = "  ", TextType = TextType.StaticText },
                        new TemplateTextValue { Value = "destinationDepot.dueDayOfMonth", TextType = TextType.VariableText },
                    },
                    StartingPositionX = 520,
                    StartingPositionY = 821,
                    Font = TemplateFontType.Arial_24_Bold,
                });


            // The caption is split over two elements, Dest at y 788 and Depot at y 812, 24 apart.
            // This matches the PostCode / and Cluster Code caption pair at the same heights in the
            // left column.
            teList.Add(
                new TemplateElement
                {
                    Name = "litDest",
                    ElementType = ElementType.Text,
                    Values = new List<TemplateTextValue>{
                        new TemplateTextValue { Value = "Dest", TextType = TextType.StaticText },
                    },
                    StartingPositionX = 424,
                    StartingPositionY = 788,
                    Font = TemplateFontType.Arial_18_Bold,
                });

            teList.Add(
                new TemplateElement
                {
                    Name = "litDepot",
                    ElementType = ElementType.Text,
                    Values = new List<TemplateTextValue>{
                        new TemplateTextValue { Value = "Depot", TextType = TextType.StaticText },
                    },
                    StartingPositionX = 424,
                    StartingPositionY = 812,
                    Font = TemplateFontType.Arial_18_Bold,
                });


            return teList;

        }

        /// <summary>
        /// Builds the left half of the same band: the caption PostCode / over Cluster Code, the
        /// cluster code value and the boxClusterCode rectangle. The only variable read here is
        /// clusterCode. The rectangle starts at x 170, y 830, on line5H, and its Width of 246 takes
        /// it to x 416, where the right column starts. Its Height of 69 takes it to y 899, just
        /// past line6H at y 895.
        /// </summary>
        List<TemplateElement> BuildBelronoPostcode()
        {
            List<TemplateElement> teList = new List<TemplateElement>();
            // Literals and parameters


            teList.Add(
                new TemplateElement
                {
                    Name = "boxClusterCode",
                    ElementType = ElementType.Rectangle,
                    StartingPositionX = 170,
                    StartingPositionY = 830,
                    Width = 246,
                    Height = 69,
                });


            teList.Add(
                new TemplateElement
                {
                    Name = "litPostCode",
                    ElementType = ElementType.Text,
                    Values = new List<TemplateTextValue>{
                        new TemplateTextValue { Value = "PostCode /", TextType = TextType.StaticText },
                    },
                    StartingPositionX = 24,
                    StartingPositionY = 788,
                    Font = TemplateFontType.Arial_18_Bold,
                });

            teList.Add(
                new TemplateElement
                {
                    Name = "litClusterCode",
                    ElementType = ElementType.Text,
                    Values = new List<TemplateTextValue>{
                        new TemplateTextValue { Value = "Cluster Code", TextType = TextType.StaticText },
                    },
                    StartingPositionX = 24,
                    StartingPositionY = 812,
                    Font = TemplateFontType.Arial_18_Bold,
                });

            // This is the only element in the band printed reversed, like the service block. At x
            // 190 it starts 20 to the right of the rectangle's left edge at x 170.
            teList.Add(
                new TemplateElement
                {
                    Name = "varClusterCode",
                    ElementType = ElementType.Text,
                    Values = new List<TemplateTextValue>{
                        new TemplateTextValue { Value = "clusterCode", TextType = TextType.VariableText },
                    },
                    StartingPositionX = 190,
                    StartingPositionY = 812,
                    Font = TemplateFontType.Arial_16_Bold,
                    PrintReversed = true,
                });

            return teList;

        }

        /// <summary>
        /// Builds the sort caption and sort location code in the right column above line4H at y
        /// 760. The caption is at y 736 and the value at y 750, below the last transit depot slot
        /// at y 700.
        /// </summary>
        List<TemplateElement> BuildBelronoSort()
        {
            List<TemplateElement> teList = new List<TemplateElement>();
            // Literals and parameters

            teList.Add(
                new TemplateElement
                {
                    Name = "litSort",
                    ElementType = ElementType.Text,
                    Values = new List<TemplateTextValue>{
                        new TemplateTextValue { Value = "Sort", TextType = TextType.StaticText },
                    },
                    StartingPositionX = 424,
                    StartingPositionY = 736,
                    Font = TemplateFontType.Arial_18_Bold,
                });

            // The value shares x 520 with the transit depot and destination depot values but uses
            // Arial 16 instead of their Arial 24.
            teList.Add(
                new TemplateElement
                {
                    Name = "varSortLocationCode",
                    ElementType = ElementType.Text,
                    Values = new List<TemplateTextValue>{
                        new TemplateTextValue { Value = "sortLocationCode", TextType = TextType.VariableText },
                    },
                    StartingPositionX = 520,
                    StartingPositionY = 750,
                    Font = TemplateFontType.Arial_16_Bold,
                });

            return teList;

        }

        /// <summary>
        /// Builds the routing block in the right column from y 455, level with the Sender caption:
        /// one caption and four fixed slots for transitDepots[0] through [3]. Only these four
        /// indices are referenced, so the label has no place for a fifth transit depot. How an
        /// absent index prints depends on the code that resolves these names.
        /// </summary>
        List<TemplateElement> BuildBelronoRouting()
        {
            List<TemplateElement> teList = new List<TemplateElement>();
            // Literals and parameters


            teList.Add(new TemplateElement
            {
                Name = "litRouting",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue { Value = "Routing", TextType = TextType.StaticText },
                },
                StartingPositionX = 424,
                StartingPositionY = 455,
                Font = TemplateFontType.Arial_18_Bold,
            });

            // The slots step down by 65: y 505, 570, 635 and 700, all at x 520 in Arial 24 bold. A
            // fifth slot at the same step would land at y 765, past line4H at y 760.
            teList.Add(
                new TemplateElement
                {
                    Name = "varTransitDepot0",
                    ElementType = ElementType.Text,
                    Values = new List<TemplateTextValue>{
                        new TemplateTextValue { Value = "transitDepots[0].depotCode", TextType = TextType.VariableText },
                    },
                    StartingPositionX = 520,
                    StartingPositionY = 505,
                    Font = TemplateFontType.Arial_24_Bold,
                });

            teList.Add(
                new TemplateElement
                {
                    Name = "varTransitDepot1",
                    ElementType = ElementType.Text,
                    Values = new List<TemplateTextValue>{
                        new TemplateTextValue { Value = "transitDepots[1].depotCode", TextType = TextType.VariableText },
                    },
                    StartingPositionX = 520,
                    StartingPositionY = 570,
                    Font = TemplateFontType.Arial_24_Bold,
                });

            teList.Add(
                new TemplateElement
                {
                    Name = "varTransitDepot2",
                    ElementType = ElementType.Text,
                    Values = new List<TemplateTextValue>{
                        new TemplateTextValue { Value = "transitDepots[2].depotCode", TextType = TextType.VariableText },
                    },
                    StartingPositionX = 520,
                    StartingPositionY = 635,
                    Font = TemplateFontType.Arial_24_Bold,
                });

            // The last slot at y 700 sits one unit below line8H at y 699, which runs only across
            // the right column, from x 416 to 791.
            teList.Add(
                new TemplateElement
                {
                    Name = "varTransitDepot3",
                    ElementType = ElementType.Text,
                    Values = new List<TemplateTextValue>{
                        new TemplateTextValue { Value = "transitDepots[3].depotCode", TextType = TextType.VariableText },
                    },
                    StartingPositionX = 520,
                    StartingPositionY = 700,
                    Font = TemplateFontType.Arial_24_Bold,
                });
            return teList;

        }


        /// <summary>
        /// Builds the receiver address in the left column between line3H (y 572) and line4H (y
        /// 760). The caption, whose printed text is Receiver, shares the row at y 598 with the
        /// country. Below them come the name, three address lines and a town-and-postcode line,
        /// stepping down by 30 from y 623 to y 743.
        /// </summary>
        List<TemplateElement> BuildBelronoDelivery()
        {
            List<TemplateElement> teList = new List<TemplateElement>();
            // Literals and parameters


            teList.Add(new TemplateElement
            {
                Name = "litDelivery",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue { Value = "Receiver", TextType = TextType.StaticText },
                },
                StartingPositionX = 24,
                StartingPositionY = 598,
                Font = TemplateFontType.Arial_18_Bold,
            });


            // The name and the three address lines have MaxLength 30. The town-and-postcode line
            // and the country have no MaxLength set.
            teList.Add(new TemplateElement
            {
                Name = "varDeliveryName",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue { Value = "delivery.name", TextType = TextType.VariableText },
                },
                StartingPositionX = 24,
                StartingPositionY = 623,
                Font = TemplateFontType.Arial_16_Bold,
                MaxLength = 30,
            });


            teList.Add(new TemplateElement
                {
                    Name = "varDeliveryAddress1",
                    ElementType = ElementType.Text,
                    Values = new List<TemplateTextValue>{
                        new TemplateTextValue { Value = "delivery.addressLine1", TextType = TextType.VariableText },
                    },
                    StartingPositionX = 24,
                    StartingPositionY = 653,
                    Font = TemplateFontType.Arial_16_Bold,
                    MaxLength = 30,
                });

            teList.Add(new TemplateElement
                {
                    Name = "varDeliveryAddress2",
                    ElementType = ElementType.Text,
                    Values = new List<TemplateTextValue>{
                        new TemplateTextValue { Value = "delivery.addressLine2", TextType = TextType.VariableText },
                    },
                    StartingPositionX = 24,
                    StartingPositionY = 683,
                    Font = TemplateFontType.Arial_16_Bold,
                    MaxLength = 30,
                });

            teList.Add(new TemplateElement
                {
                    Name = "varDeliveryAddress3",
                    ElementType = ElementType.Text,
                    Values = new List<TemplateTextValue>{
                        new TemplateTextValue { Value = "delivery.addressLine3", TextType = TextType.VariableText },
                    },
                    StartingPositionX = 24,
                    StartingPositionY = 713,
                    Font = TemplateFontType.Arial_16_Bold,
                    MaxLength = 30,
                });

            // The values are listed as town, one static space, then postcode. This line starts at
            // y 743, one 30-unit step below the third address line at y 713.
            teList.Add(new TemplateElement
                {
                    Name = "varDeliveryTownPostcode",
                    ElementType = ElementType.Text,
                    Values = new List<TemplateTextValue>{
                        new TemplateTextValue { Value = "delivery.town", TextType = TextType.VariableText },
                        new TemplateTextValue { Value = " ", TextType = TextType.StaticText },
                        new TemplateTextValue { Value = "delivery.postcode", TextType = TextType.VariableText },
                    },
                    StartingPositionX = 24,
                    StartingPositionY = 743,
                    Font = TemplateFontType.Arial_16_Bold,
                });


            // The country sits on the caption row at x 375, 39 units left of the column divider at
            // x 414.
            teList.Add(new TemplateElement
                {
                    Name = "varDeliveryCountry",
                    ElementType = ElementType.Text,
                    Values = new List<TemplateTextValue>{
                        new TemplateTextValue { Value = "delivery.country", TextType = TextType.VariableText },
                    },
                    StartingPositionX = 375,
                    StartingPositionY = 598,
                    Font = TemplateFontType.Arial_18_Bold,
                });

            return teList;

        }

        /// <summary>
        /// Builds the sender address in the left column between line1v (y 423) and line3H (y 572).
        /// It follows the receiver layout but with two address lines instead of three. The caption
        /// and country are at y 455, the name at y 477, the address lines at y 507 and 537, and
        /// town and postcode at y 567.
        /// </summary>
        List<TemplateElement> BuildBelronoSender()
        {
            List<TemplateElement> teList = new List<TemplateElement>();
            // Title

            teList.Add(new TemplateElement
            {
                Name = "litSender",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue { Value = "Sender", TextType = TextType.StaticText },
                },
                StartingPositionX = 24,
                StartingPositionY = 455,
                Font = TemplateFontType.Arial_18_Bold,
            });

            // Literals and parameters


            teList.Add(new TemplateElement
            {
                Name = "varSenderName",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue { Value = "sender.name", TextType = TextType.VariableText },
                },
                StartingPositionX = 24,
                StartingPositionY = 477,
                Font = TemplateFontType.Arial_16_Bold,
                MaxLength = 30,
            });


            // The address lines keep the 30-unit step from the name at y 477. Like the name, they
            // are capped with MaxLength 30.
            teList.Add(new TemplateElement
                {
                    Name = "varSenderAddress1",
                    ElementType = ElementType.Text,
                    Values = new List<TemplateTextValue>{
                        new TemplateTextValue { Value = "sender.addressLine1", TextType = TextType.VariableText },
                    },
                    StartingPositionX = 24,
                    StartingPositionY = 507,
                    Font = TemplateFontType.Arial_16_Bold,
                    MaxLength = 30,
                });

            teList.Add(new TemplateElement
                {
                    Name = "varSenderAddress2",
                    ElementType = ElementType.Text,
                    Values = new List<TemplateTextValue>{
                        new TemplateTextValue { Value = "sender.addressLine2", TextType = TextType.VariableText },
                    },
                    StartingPositionX = 24,
                    StartingPositionY = 537,
                    Font = TemplateFontType.Arial_16_Bold,
                    MaxLength = 30,
                });

            // As for the receiver, town and postcode are joined by one static space, and no
            // MaxLength is set. At y 567 this line starts 5 above line3H at y 572.
            teList.Add(new TemplateElement
                {
                    Name = "varSenderTownPostcode",
                    ElementType = ElementType.Text,
                    Values = new List<TemplateTextValue>{
                        new TemplateTextValue { Value = "sender.town", TextType = TextType.VariableText },
                        new TemplateTextValue { Value = " ", TextType = TextType.StaticText },
                        new TemplateTextValue { Value = "sender.postcode", TextType = TextType.VariableText },
                    },
                    StartingPositionX = 24,
                    StartingPositionY = 567,
                    Font = TemplateFontType.Arial_16_Bold,
                });


            // The country row at y 455 is level with the Routing caption across the divider at x
            // 424.
            teList.Add(new TemplateElement
                {
                    Name = "varSenderCountry",
                    ElementType = ElementType.Text,
                    Values = new List<TemplateTextValue>{
                        new TemplateTextValue { Value = "sender.country", TextType = TextType.VariableText },
                    },
                    StartingPositionX = 375,
                    StartingPositionY = 455,
                    Font = TemplateFontType.Arial_18_Bold,
                });

            return teList;

        }

        /// <summary>
        /// Builds the right column of the band between line2H (y 327) and line1v (y 423). The
        /// captions Origin and Pickup Date are at y 360, with their values below at y 414, at x 424
        /// and x 635 respectively.
        /// </summary>
        List<TemplateElement> BuildBelronoOrigin()
        {
            List<TemplateElement> teList = new List<TemplateElement>();
            // Literals and parameters


            teList.Add(new TemplateElement
            {
                Name = "litOrigin",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue { Value = "Origin", TextType = TextType.StaticText },
                },
                StartingPositionX = 424,
                StartingPositionY = 360,
                Font = TemplateFontType.Arial_18_Bold,
            });


            // The origin depot code uses Arial 24 bold, the same as the transit and destination
            // depot codes.
            teList.Add(new TemplateElement
            {
                Name = "varOriginDepot",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue { Value = "originDepot.depotCode", TextType = TextType.VariableText },
                },
                StartingPositionX = 424,
                StartingPositionY = 414,
                Font = TemplateFontType.Arial_24_Bold,
            });

            teList.Add(new TemplateElement
            {
                Name = "litPickupDate",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue { Value = "Pickup Date", TextType = TextType.StaticText },
                },
                StartingPositionX = 635,
                StartingPositionY = 360,
                Font = TemplateFontType.Arial_18_Bold,
            });


            // This is the only value in the template with a DateStringFormat. In .NET custom
            // format strings, dd MMM yyyy gives a two-digit day, the abbreviated month name and a
            // four-digit year. The month name depends on the culture used when the value is
            // formatted.
            teList.Add(new TemplateElement
            {
                Name = "varPickupDate",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue { Value = "collectionDate", TextType = TextType.VariableText, DateStringFormat = "dd MMM yyyy" },
                },
                StartingPositionX = 635,
                StartingPositionY = 414,
                Font = TemplateFontType.Arial_18_Bold,
            });

            return teList;

        }

        /// <summary>
        /// Builds the left column of the band between line2H and line1v. The Customer Reference
        /// caption sits over the pieceReference variable. A row at y 414 holds the S/R Account No.
        /// caption, the account number at x 220 and the account country at x 375.
        /// </summary>
        List<TemplateElement> BuildBelronoReference()
        {
            List<TemplateElement> teList = new List<TemplateElement>();
            // Literals and parameters


            teList.Add(new TemplateElement
            {
                Name = "litReference",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue { Value = "Customer Reference", TextType = TextType.StaticText },
                },
                StartingPositionX = 24,
                StartingPositionY = 360,
                Font = TemplateFontType.Arial_18_Bold,
            });

            teList.Add(new TemplateElement
            {
                Name = "varReference",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue { Value = "pieceReference", TextType = TextType.VariableText },
                },
                StartingPositionX = 24,
                StartingPositionY = 385,
                Font = TemplateFontType.Arial_18_Bold,
            });


            // The caption and both account values share y 414 with the origin depot and pickup
            // date values across the divider.
            teList.Add(new TemplateElement
            {
                Name = "litAccountNumber",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue { Value = "S/R Account No.", TextType = TextType.StaticText },
                },
                StartingPositionX = 24,
                StartingPositionY = 414,
                Font = TemplateFontType.Arial_18_Bold,
            });

            teList.Add(new TemplateElement
            {
                Name = "varAccountNumber",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue { Value = "accountNumber", TextType = TextType.VariableText },
                },
                StartingPositionX = 220,
                StartingPositionY = 414,
                Font = TemplateFontType.Arial_18_Bold,
            });

            // At x 375 the account country lines up with both address country fields.
            teList.Add(new TemplateElement
            {
                Name = "varAccountCountry",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue { Value = "accountCountry", TextType = TextType.VariableText },
                },
                StartingPositionX = 375,
                StartingPositionY = 414,
                Font = TemplateFontType.Arial_18_Bold,
            });

            return teList;

        }

        /// <summary>
        /// Builds the service and option block at the top of the right column, between line1H (y
        /// 183) and line2H (y 327), with every text element printed reversed. The rectangle
        /// boxServiceOptions starts at x 416, y 330, just below line2H. Its Width of 375 brings its
        /// right edge to x 791, the end of the full-width lines, and its Height of 145 takes it to
        /// y 475.
        /// </summary>
        List<TemplateElement> BuildBelronoService()
        {
            List<TemplateElement> teList = new List<TemplateElement>();
            // Box

            teList.Add(new TemplateElement
            {
                Name = "boxServiceOptions",
                ElementType = ElementType.Rectangle,
                StartingPositionX = 416,
                StartingPositionY = 330,
                Width = 375,
                Height = 145,
            });

            // Literals and parameters


            teList.Add(new TemplateElement
            {
                Name = "litService",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue { Value = "Service", TextType = TextType.StaticText },
                },
                StartingPositionX = 424,
                StartingPositionY = 210,
                Font = TemplateFontType.Arial_18_Bold,
                PrintReversed = true,
            });

            teList.Add(new TemplateElement
            {
                Name = "varService",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue { Value = "product", TextType = TextType.VariableText },
                },
                StartingPositionX = 424,
                StartingPositionY = 245,
                Font = TemplateFontType.Arial_24_Bold,
                PrintReversed = true,
            });


            // Captions sit at y 210 and 278 and values at y 245 and 320, all at x 424. The values
            // use Arial 24 and the captions Arial 18.
            teList.Add(new TemplateElement
            {
                Name = "litOption",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue { Value = "Option", TextType = TextType.StaticText },
                },
                StartingPositionX = 424,
                StartingPositionY = 278,
                Font = TemplateFontType.Arial_18_Bold,
                PrintReversed = true,
            });


            // The option value at y 320 sits 7 above line2H at y 327.
            teList.Add(new TemplateElement
            {
                Name = "varOption",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue { Value = "option", TextType = TextType.VariableText },
                },
                StartingPositionX = 424,
                StartingPositionY = 320,
                Font = TemplateFontType.Arial_24_Bold,
                PrintReversed = true,
            });

            return teList;

        }


        /// <summary>
        /// Builds the left column of the top band between line1H and line2H: consignment number,
        /// piece count and weight. The captions at y 210 and 278 line up with the Service and
        /// Option captions in the right column.
        /// </summary>
        List<TemplateElement> BuildBelronoConsignment()
        {
            List<TemplateElement> teList = new List<TemplateElement>();
            // Literals and parameters


            teList.Add(new TemplateElement
            {
                Name = "litConsignment",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue { Value = "Con No.", TextType = TextType.StaticText },
                },
                StartingPositionX = 24,
                StartingPositionY = 210,
                Font = TemplateFontType.Arial_18_Bold,
            });

            // The consignment value is indented to x 32, 8 right of its caption at x 24, and the
            // piece line uses the same x.
            teList.Add(new TemplateElement
            {
                Name = "varConsignment",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue { Value = "consignmentNumber", TextType = TextType.VariableText },
                },
                StartingPositionX = 32,
                StartingPositionY = 255,
                Font = TemplateFontType.Arial_24_Bold,
            });

            teList.Add(new TemplateElement
            {
                Name = "litPiece",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue { Value = "Piece", TextType = TextType.StaticText },
                },
                StartingPositionX = 24,
                StartingPositionY = 278,
                Font = TemplateFontType.Arial_18_Bold,
            });

            // The piece line lists pieceNumber, a static " / " and TotalPackages, so piece 2 of 5
            // gives 2 / 5. The piece number is a VariableText entry and the total is an
            // ExtendedText entry.
            teList.Add(new TemplateElement
            {
                Name = "varPieceTotalPieces",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue { Value = "pieceNumber", TextType = TextType.VariableText },
                    new TemplateTextValue { Value = " / ", TextType = TextType.StaticText },
                    new TemplateTextValue { Value = "TotalPackages", TextType = TextType.ExtendedText  },
                },
                StartingPositionX = 32,
                StartingPositionY = 320,
                Font = TemplateFontType.Arial_24_Bold,
            });

            // The weight caption shares the Piece row at y 278 and starts at x 240, over its
            // value.
            teList.Add(new TemplateElement
            {
                Name = "litWeight",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue { Value = "Weight", TextType = TextType.StaticText },
                },
                StartingPositionX = 240,
                StartingPositionY = 278,
                Font = TemplateFontType.Arial_18_Bold,
            });

            // A Combined element carries both a text value and a Rectangle. The text starts at x
            // 240, y 320. The rectangle runs from x 230 to 405 (230 plus 175) and from y 328 to
            // 370 (328 plus 42), so it ends 9 short of the divider at x 414.
            teList.Add(new TemplateElement
            {
                Name = "varWeight",
                ElementType = ElementType.Combined,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue { Value = "weightDisplay", TextType = TextType.VariableText },
                },
                StartingPositionX = 240,
                StartingPositionY = 320,
                Font = TemplateFontType.Arial_24_Bold,
                Rectangle = new TemplateRectangle
                {
                    StartingPositionX = 230,
                    StartingPositionY = 328,
                    Width = 175,
                    Height = 42,
                },
            });

            return teList;

        }



        /// <summary>
        /// Builds the header above line1H at y 183. The PELVAVIO text and the logo share one
        /// position, the display texts sit right of line3V at x 214, and the free circulation and
        /// sort split values sit at the right edge.
        /// </summary>
        List<TemplateElement> BuildBelronoTop()
        {
            List<TemplateElement> teList = new List<TemplateElement>();
            // Literals and parameters


            teList.Add(new TemplateElement
            {
                Name = "litPELVAVIO",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue { Value = "PELVAVIO", TextType = TextType.StaticText },
                },
                StartingPositionX = 50,
                StartingPositionY = 130,
                Font = TemplateFontType.Arial_24_Bold,
            });

            // The logo shares x 50, y 130 with the PELVAVIO text element. Its only value is a
            // static string, so switching the graphic means changing that literal.
            teList.Add(new TemplateElement
            {
                Name = "logoPELVAVIO",
                ElementType = ElementType.Logo,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue { Value = "TNTZPLIM.GRF", TextType = TextType.StaticText },
                },
                StartingPositionX = 50,
                StartingPositionY = 130,
            });

            // The sort split text at x 710 shares y 138 with the free circulation value at x 620,
            // 90 units to its left.
            teList.Add(new TemplateElement
            {
                Name = "varSortSplitText",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue { Value = "sortSplitText", TextType = TextType.VariableText },
                },
                StartingPositionX = 710,
                StartingPositionY = 138,
                Font = TemplateFontType.Arial_24_Bold,
            });

            // The values are listed marketDisplay, a static " / ", then transportDisplay. At y 70
            // this is the highest text element on the label.
            teList.Add(new TemplateElement
            {
                Name = "varMarketDisplayTransportDisplay",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue { Value = "marketDisplay", TextType = TextType.VariableText },
                    new TemplateTextValue { Value = " / ", TextType = TextType.StaticText },
                    new TemplateTextValue { Value = "transportDisplay", TextType = TextType.VariableText },
                },
                StartingPositionX = 232,
                StartingPositionY = 70,
                Font = TemplateFontType.Arial_16_Bold,
            });


            // The x-ray display at y 170 sits below the hazardous element at y 120, in the same x
            // 232 column and Arial 16 bold.
            teList.Add(new TemplateElement
            {
                Name = "varXrayDisplay",
                ElementType = ElementType.Text,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue { Value = "xrayDisplay", TextType = TextType.VariableText },
                },
                StartingPositionX = 232,
                StartingPositionY = 170,
                Font = TemplateFontType.Arial_16_Bold,
            });

            // A Combined element whose text is at x 620, y 138. By its Width and Height, its
            // rectangle spans x 614 to 709 and y 209 to 399.
            teList.Add(new TemplateElement
            {
                Name = "varFreeCirculationDisplay",
                ElementType = ElementType.Combined,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue { Value = "freeCirculationDisplay", TextType = TextType.VariableText },
                },
                StartingPositionX = 620,
                StartingPositionY = 138,
                Font = TemplateFontType.Arial_24_Bold,
                Rectangle = new TemplateRectangle
                {
                    StartingPositionX = 614,
                    StartingPositionY = 209,
                    Width = 95,
                    Height = 190,
                },
            });

            // The variable name is the upper-case string HAZARDOUS. By its Width and Height, the
            // rectangle spans x 230 to 512 and y 125 to 171. The text starts 2 to the right of the
            // rectangle, at x 232, y 120.
            teList.Add(new TemplateElement
            {
                Name = "varHazardous",
                ElementType = ElementType.Combined,
                Values = new List<TemplateTextValue>{
                    new TemplateTextValue { Value = "HAZARDOUS", TextType = TextType.VariableText },
                },
                StartingPositionX = 232,
                StartingPositionY = 120,
                Font = TemplateFontType.Arial_16_Bold,
                Rectangle = new TemplateRectangle
                {
                    StartingPositionX = 230,
                    StartingPositionY = 125,
                    Width = 282,
                    Height = 46,
                },
            });
            return teList;

        }


        /// <summary>
        /// Builds the ruled lines. Each line has equal start and end y if horizontal, or equal
        /// start and end x if vertical, and Width sets the stroke. Most lines are 4 wide and run
        /// from x 16 to 791. The 1-wide lines are line3H, line7H and line8H; line3H spans only the
        /// left column and line8H only the right column.
        /// </summary>
        List<TemplateElement> BuildLines()
        {
            List<TemplateElement> teList = new List<TemplateElement>();
            // line1H at y 183 closes the header. line2V starts one unit below it, at y 184.
            teList.Add(new TemplateElement
            {
                Name = "line1H",
                ElementType = ElementType.Line,
                StartingPositionX = 16,
                StartingPositionY = 183,
                EndingPositionX = 791,
                EndingPositionY = 183,
                Width = 4,
            });
            // line2H at y 327 separates the consignment and service band from the reference and
            // origin band.
            teList.Add(new TemplateElement
            {
                Name = "line2H",
                ElementType = ElementType.Line,
                StartingPositionX = 16,
                StartingPositionY = 327,
                EndingPositionX = 791,
                EndingPositionY = 327,
                Width = 4,
            });
            // line1v runs horizontally at y 423, since its start and end y are equal. It separates
            // the reference and origin band from the sender and routing band.
            teList.Add(new TemplateElement
            {
                Name = "line1v",
                ElementType = ElementType.Line,
                StartingPositionX = 16,
                StartingPositionY = 423,
                EndingPositionX = 791,
                EndingPositionY = 423,
                Width = 4,
            });

            // line3H is 1 wide and spans only the left column, x 16 to 416, at y 572, between the
            // sender and receiver blocks.
            teList.Add(new TemplateElement
            {
                Name = "line3H",
                ElementType = ElementType.Line,
                StartingPositionX = 16,
                StartingPositionY = 572,
                EndingPositionX = 416,
                EndingPositionY = 572,
                Width = 1,
            });

            // line4H at y 760 closes the receiver block and the right column's sort row.
            teList.Add(new TemplateElement
            {
                Name = "line4H",
                ElementType = ElementType.Line,
                StartingPositionX = 16,
                StartingPositionY = 760,
                EndingPositionX = 791,
                EndingPositionY = 760,
                Width = 4,
            });

            // line5H at y 830 is where the column divider line2V ends and where boxClusterCode
            // starts, so the bands below it use the full width.
            teList.Add(new TemplateElement
            {
                Name = "line5H",
                ElementType = ElementType.Line,
                StartingPositionX = 16,
                StartingPositionY = 830,
                EndingPositionX = 791,
                EndingPositionY = 830,
                Width = 4,
            });

            // line6H at y 895 closes the band that holds the special-instructions caption and
            // value.
            teList.Add(new TemplateElement
            {
                Name = "line6H",
                ElementType = ElementType.Line,
                StartingPositionX = 16,
                StartingPositionY = 895,
                EndingPositionX = 791,
                EndingPositionY = 895,
                Width = 4,
            });

            // line7H is 1 wide, at y 1162, between the barcode text at y 1155 and the extended
            // info at y 1195.
            teList.Add(new TemplateElement
            {
                Name = "line7H",
                ElementType = ElementType.Line,
                StartingPositionX = 16,
                StartingPositionY = 1162,
                EndingPositionX = 791,
                EndingPositionY = 1162,
                Width = 1,
            });

            // line8H is 1 wide and spans only the right column, x 416 to 791, at y 699, just above
            // the last transit depot slot at y 700.
            teList.Add(new TemplateElement
            {
                Name = "line8H",
                ElementType = ElementType.Line,
                StartingPositionX = 416,
                StartingPositionY = 699,
                EndingPositionX = 791,
                EndingPositionY = 699,
                Width = 1,
            });

            // line2V is the column divider at x 414. It runs from y 184, one unit below line1H, to
            // y 830, on line5H. Left-column text stays left of x 414 and right-column text starts
            // at x 416 or 424.
            teList.Add(new TemplateElement
            {
                Name = "line2V",
                ElementType = ElementType.Line,
                StartingPositionX = 414,
                StartingPositionY = 184,
                EndingPositionX = 414,
                EndingPositionY = 830,
                Width = 4,
            });

            // line3V at x 214 runs from y 24 to 184 inside the header. It separates the logo at x
            // 50 from the display texts starting at x 232.
            teList.Add(new TemplateElement
            {
                Name = "line3V",
                ElementType = ElementType.Line,
                StartingPositionX = 214,
                StartingPositionY = 24,
                EndingPositionX = 214,
                EndingPositionY = 184,
                Width = 4,
            });

            return teList;

        }

        #endregion Methods

    }
}
