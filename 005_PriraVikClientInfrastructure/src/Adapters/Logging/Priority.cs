namespace PriraVik.Client.Infrastructure.Adapters.Logging
{
    /// <summary>
    /// Priority of a log entry, lowest to highest. The further names are those the modules pass;
    /// each shares the value of the level it stands for.
    /// </summary>
    public enum Priority
    {
        None = 0,
        Lowest = 1,
        Low = 2,
        Medium = 3,
        High = 4,
        Highest = 5,
        Critical = 6,

        NotSet = None,
        Short = Lowest,
        Info = Low,
        Information = Low,
        Normal = Medium,
        PriorityNormal = Medium,
        Core = High,
        Error = Highest,
        VeryHigh = Highest,
        critical = Critical,
    }
}
