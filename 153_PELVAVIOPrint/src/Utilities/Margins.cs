/*
 * Holds the margin for each page edge, plus whether to draw a border and how wide it is. All four
 * constructors route to one of two InitializeMargins overloads. The single-edge overloads set the
 * chosen edge, or all four edges for All, and zero the rest. The array overloads give every listed
 * edge the same value and leave unlisted edges at their initial 0. The two-argument constructors
 * default to drawing a border 3 wide.
 */
using System;
using System.Linq;

namespace PELVAVIO.Print.Utilities
{
    public class Margins
    {
        public int Top = 0;
        public int Bottom = 0;
        public int Left = 0;
        public int Right = 0;
        public bool DrawBorder = true;
        public int BorderWidth = 3; 

        public Margins(EdgeType edgeType, int marginValue)
        {
            InitializeMargins(edgeType, marginValue, true, 3);
        }

        public Margins(EdgeType edgeType, int marginValue, bool drawBorder, int borderWidth)
        {
            InitializeMargins(edgeType, marginValue, drawBorder, borderWidth);
        }

        public Margins(EdgeType[] edgeTypes, int marginValue)
        {
            InitializeMargins(edgeTypes, marginValue, true, 3);
        }

        public Margins(EdgeType[] edgeTypes, int marginValue, bool drawBorder, int borderWidth)
        {
            InitializeMargins(edgeTypes, marginValue, drawBorder, borderWidth);
        }

        private void InitializeMargins(EdgeType[] edgeTypes, int marginValue, bool drawBorder, int borderWidth)
        {            
            DrawBorder = drawBorder;
            BorderWidth = borderWidth;

            // All is rejected anywhere in the array, even as its only element, so a caller who
            // wants every edge must use the single-EdgeType overload.
            if (edgeTypes.Contains(EdgeType.All))
            {
                throw new Exception("Passing 'All' is not allowed with other 'EdgeTypes'");
            }
            // A repeated edge just assigns the same value again, and an empty array leaves all
            // four margins at 0; for example, {Top, Left} with 10 gives Top=10, Left=10, Bottom=0,
            // Right=0.
            foreach (var edgeType in edgeTypes)
            {
                switch (edgeType)
                {
                    case EdgeType.Top:
                        Top = marginValue;
                        break;
                    case EdgeType.Bottom:
                        Bottom = marginValue;
                        break;
                    case EdgeType.Left:
                        Left = marginValue;
                        break;
                    case EdgeType.Right:
                        Right = marginValue;
                        break;
                }
            }
            
        }

        private void InitializeMargins(EdgeType edgeType, int marginValue, bool drawBorder, int borderWidth)
        {

            DrawBorder = drawBorder;
            BorderWidth = borderWidth;
            // Each listed case writes all four fields, so the result never depends on earlier
            // values; a value that matches no case leaves the margins at their initial zeros.
            switch (edgeType)
            {
                case EdgeType.All:
                    Top = marginValue;
                    Bottom = marginValue;
                    Left = marginValue;
                    Right = marginValue;
                    break;
                case EdgeType.Top:
                    Top = marginValue;
                    Bottom = 0;
                    Left = 0;
                    Right = 0;
                    break;
                case EdgeType.Bottom:
                    Top = 0;
                    Bottom = marginValue;
                    Left = 0;
                    Right = 0;
                    break;
                case EdgeType.Left:
                    Top = 0;
                    Bottom = 0;
                    Left = marginValue;
                    Right = 0;
                    break;
                case EdgeType.Right:
                    Top = 0;
                    Bottom = 0;
                    Left = 0;
                    Right = marginValue;
                    break;
            }
        }
    }
}
