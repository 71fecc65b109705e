namespace PriraVik.BusinessObjects
{
    public enum DeliveryPointValidation
    {
        Unknown = 0,
        UNKNOWN = Unknown,
        Confirmed = 1,
        No = 2,
        Unavailable = 3
    }
}
