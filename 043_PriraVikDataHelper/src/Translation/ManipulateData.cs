/*
 * Holds an ordered chain of TranslationItem steps and runs a value through them, each step
 * receiving the previous step's output. Apply first turns the input into text and trims it, unless
 * a trim step asks to prevent that. Clone copies the chain through an XML serialization round
 * trip.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.IO;
using System.Data;
namespace PriraVik.DataHelper.Translation
{
    [Serializable()]
    /// <summary>
    /// a Collection of TranslationItems. Used to allow for chaining of data manipulation items for a final output
    /// </summary>
    public class ManipulateData
    {


        /// <summary>
        /// Clone this and all child nodes. deep clone
        /// </summary>
        public ManipulateData Clone()
        {
            // If serialization fails at any point, the exception is swallowed and the new instance
            // keeps the empty list from its constructor.
            ManipulateData md = new ManipulateData();
            try
            {
                StringBuilder sb = new StringBuilder();
                using (StringWriter stringWriter = new StringWriter(sb))
                {
                    // Only TranslationItems is copied, as a fresh list of new items; the result is
                    // a plain ManipulateData even when called on a SavedTranslation, so its name
                    // and ids are not carried over.
                    XmlSerializer writer = new XmlSerializer(typeof(List<TranslationItem>));
                    writer.Serialize(stringWriter, this.TranslationItems);
                }
                using (StringReader stringReader = new StringReader(sb.ToString()))
                {
                    XmlSerializer reader = new XmlSerializer(typeof(List<TranslationItem>));
                    md.TranslationItems = (List<TranslationItem>)reader.Deserialize(stringReader);
                }
            }catch(Exception ex){}
            return md;
        }

        /// <summary>
        /// Custom List of Data items to apply
        /// </summary>
        public List<TranslationItem> TranslationItems
        {
            get;
            set;
        }

        public ManipulateData()
        {
            TranslationItems = new List<TranslationItem>();
        }
        /// <summary>
        /// Joins the text of each item, each followed by "; ", so two items give "a; b; " and an
        /// empty list gives "".
        /// </summary>
        public string ValToString
        {
            get
            {
                if (TranslationItems == null)
                {
                    return "";
                }
                string returned = "";
                foreach (TranslationItem ti in TranslationItems)
                {
                    returned += ti.ValToString + "; ";
                }
                return returned;
            }
        }




        public string Apply(object o, List<CustomTranslation> ScriptedTranslations, List<SavedTranslation> SavedTranslations)
        {
            // Without a chain the value is only trimmed; a null input gives "" on this path and on
            // the main path.
            if (TranslationItems == null)
            {
                if (o == null)
                {
                    return "";
                }
                return o.ToString().Trim();///the translations should take care of any whitespace;
            }
            String value = "";
            if (o != null)
            {
                value = o.ToString();
            }
            
            ///check if there is a preventintialtrim
            ///if so dont initialize a traditonal first time trim
            Boolean PreventInitialTrim = false;
            // Every trim step is checked regardless of its position, and a single one of type
            // PreventInitialTrim is enough to keep leading and trailing whitespace for the chain.
            foreach (TranslationItem item in TranslationItems.Where(k => k.ManipulationType == Manipulations.TrimItem))
            {
                Object m =item.GetObject();
                if (m != null && m is Trim )
                {
                    if (((Trim)m).TrimingType == TrimType.PreventInitialTrim)
                    {
                        PreventInitialTrim = true;
                    }
                }
            }
            if (!PreventInitialTrim)
            {
                value = value.Trim();
            }
            foreach (TranslationItem item in TranslationItems)
            {
                value = item.Apply(value, ScriptedTranslations,SavedTranslations);
            }
            return value;
        }
    }
}
