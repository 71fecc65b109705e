namespace PriraVik.Client.Infrastructure.Transaction
{
    /// <summary>
    /// Source for the transaction sent and received
    /// </summary>
    public static class SouceName
    {
        public const string WebServices = "Web Services";
        public const string FSMS = "PriraVik Ship Manager Server";
        public const string FSM = "PriraVik Ship Manager";
        public const string FAST = "PriraVik FAST";
        public const string FUSE = "FUSE XML";
        public const string FAME = "PriraVik API (FAME)";
        public const string ZEUS = "PriraVik API (Offline)";
        public const string PANTHER = "PriraVik Panther Desktop";
    }

    /// <summary>
    /// Engine that sends and receives the transaction
    /// </summary>
    public enum ENGINE_TYPE
    {
        FAME = 5,
        WSDL = 15,
        FSMS = 10,
        FUSE = 20,
        ZEUS = 30
    }
}
