using System;

namespace PriraVik.Desktop.Client
{
    /// <summary>
    /// The Win32 RECT that WINDOWPLACEMENT carries as the window's normal position.
    /// </summary>
    [Serializable]
    public struct RECT
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;

        public RECT(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }
    }
}
