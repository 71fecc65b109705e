/*
 * Carries settings for creating, editing or viewing a translation: an owner name and an open map
 * of extra keyed values.
 */
using System;
using System.Collections.Generic;

namespace PriraVik.DataSourceTranslation.BusinessObjects
{
    public class TranslationCreateEditInformation
    {
        public TranslationCreateEditInformation()
        {
           // A new instance starts with owner "Core" and an empty, non-null map.
           OwnerName = "Core";
           AdditionalKeys = new Dictionary<string, object>();
        }
        public string OwnerName { get; set; }

        public Dictionary<string, Object> AdditionalKeys { get; set; }
    }
}
