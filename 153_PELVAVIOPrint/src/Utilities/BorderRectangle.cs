using System;

namespace PELVAVIO.Print.Utilities
{
    using TemplateRectangle = Shipping.BusinessObjects.Print.Template.TemplateRectangle;

    /// <summary>
    /// A regtangle driven by two (x,y) coordinates.
    /// Put in this way to be compatible with the Rectangle class provided in the current
    /// TemplateLibrary.
    /// 
    /// This is intended to be a temporary modification of data to be used when creating the
    /// outer border and color for Customs Documents. 
    /// </summary>
    public struct BorderRectangle
    {
        private Shipping.BusinessObjects.Print.Template.Point topLeft;

        private Shipping.BusinessObjects.Print.Template.Point bottomRight;

        private int borderWidth;

        public Shipping.BusinessObjects.Print.Template.Point TopLeft
        {
            get { return topLeft; }
            private set { topLeft = value; }
        }

        public Shipping.BusinessObjects.Print.Template.Point BottomRight
        {
            get { return bottomRight; }
            private set { bottomRight = value; }
        }

        public int BorderWidth {
            get { return borderWidth; }
            private set { borderWidth = value; }
        }

        /// <summary>
        /// Creates a new border rectangle with two points and an optional
        /// border width. If no border width is provided, the default is 3. 
        /// </summary>
        public BorderRectangle(Shipping.BusinessObjects.Print.Template.Point topLeft, Shipping.BusinessObjects.Print.Template.Point bottomRight, int borderWidth = 3)
        {

            // All three fields must be set before the constructor returns, so each is written
            // through its field and not the private setters.
            this.topLeft = topLeft;
            this.bottomRight = bottomRight;
            this.borderWidth = borderWidth;
        }

        /// <summary>
        /// Converts x, y, width and height into corner points, so a rectangle at (5, 10) sized 100
        /// by 40 gives corners (5, 10) and (105, 50).
        /// </summary>
        public BorderRectangle(TemplateRectangle rectangle, int borderWidth = 3)
        {
            topLeft = new Shipping.BusinessObjects.Print.Template.Point(rectangle.StartingPositionX, rectangle.StartingPositionY);

            bottomRight = new Shipping.BusinessObjects.Print.Template.Point(rectangle.StartingPositionX + rectangle.Width,
                rectangle.StartingPositionY + rectangle.Height);
            this.borderWidth = borderWidth;
        }

        public int Width
        {
            get
            {
                // Points can be fractional, so the difference is rounded. For example, 10.2 to
                // 50.7 gives 40.5, which rounds to 40 under the default banker's rounding.
                double width = BottomRight.X - topLeft.X;
                // A bottom-right point left of the top-left is reported as zero width rather than
                // negative.
                if (width < 0.0)
                {
                    return 0;
                }
                return (int) Math.Round(width);
            }
        }

        public int Height
        {
            get
            {
                double height = BottomRight.Y - topLeft.Y;

                // Make sure the height is not negative.
                if (height < 0.0)
                {
                    return 0;
                }
                // If not negative, round to int.
                return (int) Math.Round(height);
            }
        }
    }

    public static class BorderRectangleExtensions
    {
        /// <summary>
        /// Unlike Width and Height, this keeps negative and unrounded sizes, and the border width
        /// is not carried over.
        /// </summary>
        public static TemplateRectangle ToTemplateRectangle(this BorderRectangle borderRectangle)
        {
            TemplateRectangle rect = new TemplateRectangle();
            rect.Height = borderRectangle.BottomRight.Y - borderRectangle.TopLeft.Y;
            rect.StartingPositionX = borderRectangle.TopLeft.X;
            rect.StartingPositionY = borderRectangle.TopLeft.Y;
            rect.Width = borderRectangle.BottomRight.X - borderRectangle.TopLeft.X;
            return rect;
        }
    }
}
