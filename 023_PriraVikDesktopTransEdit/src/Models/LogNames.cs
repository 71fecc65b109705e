// The log name this module logs under.
namespace PriraVik.Desktop.TransEdit.Models
{
    public static class LogNames
    {
        public const string TransEdit = "TransEdit";
    }
}
