/*
 * A plain holder for a translation's name, description and optional database ID.
 */
namespace PriraVik.Desktop.File.Translator.Services
{
    public class FileTranslations
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public int? DatabaseID { get; set; }
    }
}
