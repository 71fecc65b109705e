/*
 * Serializable item that pairs a LogicStatements object and a description with a list of
 * ImportMapping entries, identified by a GUID string. Clone makes a deep copy by XML-serializing
 * the item to a string and deserializing it back. It then gives the copy a new UniqueID so the
 * copy and its source stay distinct.
 */
using System;
using System.Collections.Generic;
using PriraVik.DataHelper.Translation;
using PriraVik.DataHelper.ImportTemplate;
using System.Xml.Serialization;
using System.IO;
using System.Text;

namespace PriraVik.Integration.Business.Models
{
        [Serializable]
        public class LogicalMappingItem
        {
            public LogicStatements LogicStatement { get; set; }
            public string Description { get; set; }
            public List<ImportMapping> Mappings { get; set; }

            /// <summary>
            /// Note: do NOT change this name. If you do, you will destroy data in the DB or wherever you are storing these guys
            /// </summary>
            public string UniqueID { get; set; }

            public LogicalMappingItem()
            {
                LogicStatement = new LogicStatements();
                Description = "";
                Mappings = new List<ImportMapping>();
                // XmlSerializer runs this constructor and then sets the properties, so a
                // deserialized item gets the stored UniqueID in place of this fresh GUID.
                UniqueID = Guid.NewGuid().ToString();
            }

            public LogicalMappingItem Clone()
            {
                LogicalMappingItem val = new LogicalMappingItem();

                StringBuilder sb = new StringBuilder();
                // XmlSerializer copies only public read/write members, so state held elsewhere is
                // not carried into the clone.
                XmlSerializer xs = new XmlSerializer(typeof(LogicalMappingItem));

                using (StringWriter writer = new StringWriter(sb))
                {
                    xs.Serialize(writer, this);
                }

                using (StringReader reader = new StringReader(sb.ToString()))
                {
                    val = (LogicalMappingItem)xs.Deserialize(reader);
                }

                // Without this step the copy would keep the source's UniqueID, because
                // deserialization restored it.
                val.UniqueID = Guid.NewGuid().ToString();

                return val;
            }
        }
}
