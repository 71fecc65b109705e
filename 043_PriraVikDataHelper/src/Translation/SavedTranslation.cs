/*
 * A named, storable manipulation chain: it adds a name, an optional database id, a GUID string and
 * a cast-type text to ManipulateData. Each new instance gets a freshly generated GUID, and
 * DatabaseID starts null.
 */
using System;
using System.Xml.Serialization;

namespace PriraVik.DataHelper.Translation
{
    [Serializable()]
    public class SavedTranslation: ManipulateData
    {
        public string TranslationName
        {
            get;
            set;
        }
        public int? DatabaseID
        {
            get;
            set;
        }
        public string TranslationGUID
        {
            get;
            set;
        }
        public string OptionalDefaultCastType
        {
            get;
            set;
        }

        public SavedTranslation()
        {
            TranslationName = "";
            DatabaseID = null;
            TranslationGUID = System.Guid.NewGuid().ToString();
            OptionalDefaultCastType = "";
        }
    }
}
