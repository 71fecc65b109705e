/*
 * Shows a file-open dialog; OpenFile is passed by ref, so the call may replace it.
 */
using System.Net.Mail;

namespace PriraVik.Client.Infrastructure.Services
{
    public interface IOpenFileDialogService
    {
        void OpenFileDialog(ref OpenFile of);
    }
}
