namespace PriraVik.DatabaseCopy.Business
{
    /// <summary>
    /// A database copy job. DatabaseCopyModel is the one kind there is; no caller reaches a job
    /// through this interface, so it declares no members.
    /// </summary>
    public interface IDatabaseCopy
    {
    }
}
