namespace PriraVik.DataHelper.Printing
{
    using System;

    /// <summary>
    ///     container class to hold a column to print window in a printable format.
    /// </summary>
    [Serializable]
    public class ColumnToPrintSized : ColumnToPrint
    {
        /// <summary>
        ///     gets or sets the width of the column to reserve on the page
        /// </summary>
        public double Width { get; set; }

        /// <summary>
        /// Set by ColumnPages when a column was narrowed to fit the page, so its text has to be cut
        /// to the reserved width.
        /// </summary>
        public bool TrimText { get; set; }

        public ColumnToPrintSized()
        {
            Width = 0;
            TrimText = false;
        }
    }
}
