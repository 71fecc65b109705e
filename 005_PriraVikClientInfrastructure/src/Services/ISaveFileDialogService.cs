/*
 * Shows a file-save dialog; SaveFile is passed by ref, so the call may replace it.
 */
namespace PriraVik.Client.Infrastructure.Services
{
    public interface ISaveFileDialogService
    {
        void SaveFileDialog(ref SaveFile of);
    }
}
