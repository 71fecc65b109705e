/*
 * Pairs an export column name with the translation mapping that feeds it.
 */
using PriraVik.DataHelper.Translation;

namespace PriraVik.Integration.Business
{
    public class ExportMapping
    {
        public string ExportColumnName { get; set; }
        public TranslationMapping ImportColumn { get; set; }
    }
}
