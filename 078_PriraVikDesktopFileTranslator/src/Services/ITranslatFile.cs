/*
 * Contract for translating one file and listing the available file translations.
 */
using System.Collections.Generic;

namespace PriraVik.Desktop.File.Translator.Services
{
    public interface ITranslatFile
    {
        void TranslateFile(TranslateFileData fileData);

        List<FileTranslations> GetNames();
    }
}
