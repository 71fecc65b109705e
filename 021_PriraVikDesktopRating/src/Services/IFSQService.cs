namespace PriraVik.Desktop.Rating.Services
{
    /// <summary>
    /// The freight spot quote service: FSQService loads the spot quote settings after login.
    /// </summary>
    public interface IFSQService
    {
    }
}
