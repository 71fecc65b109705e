namespace PELVAVIO.Shipping.BusinessObjects.Enums
{
    /// <summary>
    /// <para>This enum is for search options</para>
    /// </summary>
    public enum Search
    {
        /// <summary>
        /// Six match modes; there is no zero member, so default(Search) is not one of them.
        /// </summary>
        Equals = 10, StartsWith = 20, EndsWith = 30, Contains = 40, NotEqual = 50, NotContains = 60 
    }
}
