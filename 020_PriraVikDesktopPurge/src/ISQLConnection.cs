using System.Data;

namespace PriraVik.Desktop.Purge
{
    /// <summary>
    /// Application-side query interface used by module to access database
    /// </summary>
    public interface ISQLConnection
    {
        /// <summary>
        /// Both members take the complete SQL text. PurgeService resolves this interface from Unity
        /// on each call.
        /// </summary>
        int RunNonQuery(string SQL);
        DataTable GetRows(string SQL);
    }
}
