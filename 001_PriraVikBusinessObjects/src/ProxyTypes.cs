namespace PriraVik.BusinessObjects
{
    public enum ProxyTypes
    {
        Http = 0,
        HTTP = 3,
        Socks4 = 1,
        Socks5 = 2
    }
}
