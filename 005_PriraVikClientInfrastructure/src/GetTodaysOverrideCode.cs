namespace PriraVik.Client.Infrastructure
{
    /// <summary>
    /// The support override code of the day, which lets support pass a product code check or a
    /// PriraVik employee login (008's product code, employee verification and override popups, 092).
    /// How the daily code is made is not in the program's code: no key is made for it here, so
    /// there is no code of the day and no entered code passes.
    /// </summary>
    public static class GetTodaysOverrideCode
    {
        public static string OverrideCode
        {
            get { return ""; }
        }

        public static bool VerifyTodaysCode(string code)
        {
            return false;
        }
    }
}
