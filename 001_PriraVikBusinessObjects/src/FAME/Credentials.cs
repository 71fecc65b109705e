namespace PriraVik.BusinessObjects.FAME
{
    /// <summary>
    /// Client credentials for one server environment; WebServicesUserCredentials keeps them in its
    /// AdditionalKey1 to AdditionalKey4.
    /// </summary>
    public class Credentials
    {
        public string ClientID { get; set; }

        public string ClientSecret { get; set; }

        public string EnviromentUniqueID { get; set; }

        public ServerLevels EnviromentLevel { get; set; }

        public Credentials()
        {
            ClientID = "";
            ClientSecret = "";
            EnviromentUniqueID = "";
            EnviromentLevel = ServerLevels.Production;
        }
    }
}
