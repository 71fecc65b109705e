namespace PriraVik.BusinessObjects
{
    public enum ProxyTypes
    {
        // The setting's default and the option list name it HTTP; the proxy connection asks for Http.
        HTTP = 0,
        Http = HTTP,
        Socks4 = 1,
        Socks5 = 2
    }
}
