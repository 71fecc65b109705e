namespace PriraVik.Scale.BusinessObjects.Enums
{
    /// <summary>
    /// Serial parity, in the order of System.IO.Ports.Parity.
    /// </summary>
    public enum ParityType
    {
        None,
        Odd,
        Even,
        Mark,
        Space
    }
}
