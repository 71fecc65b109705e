/*
 * A plain name, id and GUID record. Unlike SavedTranslation it generates no GUID: it starts with
 * an empty one and a DatabaseID of -1.
 */
using System;
using System.Xml.Serialization;

namespace PriraVik.DataHelper.Translation
{
    [Serializable()]
    public class SavedTranslationSetting
    {
        public string TranslationName { get; set; }
        public int DatabaseID { get; set; }
        public string TranslationGUID { get; set; }
        public SavedTranslationSetting()
        {
            TranslationName = "";
            DatabaseID = -1;
            TranslationGUID = "";
        }

    }
}
