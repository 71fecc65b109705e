namespace PriraVik.Desktop.Scale.Models
{
    /// <summary>
    /// Moves the older scale settings to this module once per machine.
    /// </summary>
    public interface IScaleMigration
    {
        void CheckMigration(string s = "");
    }
}
