namespace PriraVik.Desktop.AddressVerification.Models
{
    /// <summary>
    /// A result row: the verified address and the batch index it came from (0 for a single check or a row without one).
    /// </summary>
    public class VerifiedAddressItem
    {
        public VerifiedAddressItem(VerifiedAddress address, int? index)
        {
            Address = address;
            Index = index ?? 0;
        }

        public VerifiedAddress Address { get; private set; }

        public int Index { get; private set; }
    }
}
