/*
 * Base for template seeds. It holds the page-geometry fields that subclasses overwrite before
 * building elements, a points-to-pixels conversion at _DPI, and a helper that outlines a rectangle
 * with four Line elements.
 */
using System;
using System.Collections.Generic;
using PELVAVIO.Shipping.BusinessObjects.Print.Template;

namespace PELVAVIO.Print.Templates
{
    internal class TemplateBase
    {
        /// <summary>
        /// The defaults describe a portrait page, 1680 wide by 2376 high; subclasses may overwrite
        /// any of these fields.
        /// </summary>
        internal int _PageWidth = 1680;
        internal int _PageHeight = 2376;
        internal int _VerticalSpacing = 5;
        internal int _DPI = 203;
        internal int _MarginSize = 30;
        internal int _YPosition = 0;

        /// <summary>
        /// Divides by 72 points per inch and multiplies by _DPI. For example, 10 points at 203 DPI
        /// gives 10 / 72 * 203 ≈ 28.19, which Convert.ToInt32 rounds to 28, with ties going to the
        /// even integer.
        /// </summary>
        internal int Points2Pixels(int points)
        {
            return Convert.ToInt32(System.Convert.ToSingle(points) / 72d * _DPI);
        }

        /// <summary>
        /// Appends top, bottom, left and right lines named baseName plus _T, _B, _L and _R, all
        /// using BorderWidth. For TopLeft (10, 20) and BottomRight (110, 70), the top line runs
        /// (10,20)-(110,20) and the right line (110,20)-(110,70). elements must be non-null.
        /// </summary>
        internal void DrawBorderAroundSection(PELVAVIO.Print.Utilities.BorderRectangle rectangle, ref List<PELVAVIO.Shipping.BusinessObjects.Print.Template.TemplateElement> elements, string baseName)
        {
            elements.Add(new PELVAVIO.Shipping.BusinessObjects.Print.Template.TemplateElement()
            {
                Name = baseName + "_T",
                ElementType = ElementType.Line,
                StartingPositionX = rectangle.TopLeft.X,
                StartingPositionY = rectangle.TopLeft.Y,
                EndingPositionX = rectangle.BottomRight.X,
                EndingPositionY = rectangle.TopLeft.Y,
                Width = rectangle.BorderWidth
            });
            elements.Add(new PELVAVIO.Shipping.BusinessObjects.Print.Template.TemplateElement()
            {
                Name = baseName + "_B",
                ElementType = ElementType.Line,
                StartingPositionX = rectangle.TopLeft.X,
                StartingPositionY = rectangle.BottomRight.Y,
                EndingPositionX = rectangle.BottomRight.X,
                EndingPositionY = rectangle.BottomRight.Y,
                Width = rectangle.BorderWidth
            });
            elements.Add(new PELVAVIO.Shipping.BusinessObjects.Print.Template.TemplateElement()
            {
                Name = baseName + "_L",
                ElementType = ElementType.Line,
                StartingPositionX = rectangle.TopLeft.X,
                StartingPositionY = rectangle.TopLeft.Y,
                EndingPositionX = rectangle.TopLeft.X,
                EndingPositionY = rectangle.BottomRight.Y,
                Width = rectangle.BorderWidth
            });
            elements.Add(new PELVAVIO.Shipping.BusinessObjects.Print.Template.TemplateElement()
            {
                Name = baseName + "_R",
                ElementType = ElementType.Line,
                StartingPositionX = rectangle.BottomRight.X,
                StartingPositionY = rectangle.TopLeft.Y,
                EndingPositionX = rectangle.BottomRight.X,
                EndingPositionY = rectangle.BottomRight.Y,
                Width = rectangle.BorderWidth
            });
        }

    }
}
