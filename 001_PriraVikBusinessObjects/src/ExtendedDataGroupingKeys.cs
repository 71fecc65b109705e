namespace PriraVik.BusinessObjects
{
    /// <summary>
    /// The groups that extended (user or software defined) data items belong to; an item's
    /// GroupingKey holds one of these.
    /// </summary>
    public static class ExtendedDataGroupingKeys
    {
        public const string AddressBook = "AddressBook";

        public const string Sender = "Sender";

        public const string AdditionalAccount = "AdditionalAccount";
    }
}
