namespace PriraVik.Scale.BusinessObjects.Enums
{
    /// <summary>
    /// Serial stop bits, in the order of System.IO.Ports.StopBits.
    /// </summary>
    public enum StopBitsType
    {
        None,
        One,
        Two,
        OnePointFive
    }
}
