namespace PriraVik.BusinessObjects
{
    /// <summary>
    /// What came of showing verified addresses to the user. Select, Selected and Success name the
    /// same value (an address was chosen), as do Cancel and ADDRESS_CANCEL.
    /// </summary>
    public enum AddressVerificationSelection
    {
        Cancel = 0,
        ADDRESS_CANCEL = Cancel,
        Select = 1,
        Selected = Select,
        Success = Select,
        ADDRESS_ORIGINAL = 2,
        Error = 3
    }
}
