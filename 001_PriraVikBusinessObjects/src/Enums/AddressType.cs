namespace PriraVik.BusinessObjects.Enums
{
    public enum AddressType
    {
        Unknown = 0,
        Address = 1,
        AddressBook = 18,
        ADDRESSBOOK = AddressBook,
        Returns = 2,
        Broker = 3,
        Shipper = 4,
        // 006's address book codes give the shipper the sender's code (SEN).
        Sender = Shipper,
        Receiver = 5,
        Both = 6,
        All = 7,
        PELVAVIO = 8,
        Destination = 9,
        PriraVik_Origin = 10,
        Import = 11,
        ImportableData = 12,
        NotSet = 13,
        none = 14,
        Rate = 15,
        Global = 16,
        Other = 17
    }
}
