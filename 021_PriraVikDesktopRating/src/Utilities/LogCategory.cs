namespace PriraVik.Desktop.Rating.Utilities
{
    /// <summary>
    /// Log categories of the rating module; the other rating files pass the same text "Rates".
    /// </summary>
    public static class LogCategory
    {
        public const string Rates = "Rates";
    }
}
