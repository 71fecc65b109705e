namespace PriraVik.BusinessObjects
{
    /// <summary>
    /// Which web-services environment a credential uses. Production is 0 and so the default.
    /// </summary>
    public enum ServerType
    {
        Production = 0,
        Test = 1,
        Custom = 2,
        Beta = 3,
        Development = 4,
        Gateway = 5,
        Sandbox = 6,
        WS_PROD = 7,
        WS_PRODUCTION = 8,
        US = 9,
        Local = 10,
        Main = 11,
        Website = 12,
        FSM = 13,
        Stage = 14
    }
}
