/*
 * Describes one mapping from a sample string to a target type, identified by two GUID strings.
 */
using System;


namespace PriraVik.Client.Infrastructure.StringToObject
{
    public class StringToObjectItem
    {
        public string Description { get; set; }
        public string SampleString { get; set; }
        public Type ObjectType { get; set; }
        public string StringMappingGUID { get; set; }
        public string StringMappingGroupingID { get; set; }
        /// <summary>
        /// A new item gets fresh GUIDs for both IDs and defaults to the string type with empty
        /// texts.
        /// </summary>
        public StringToObjectItem()
        {
            Description = "";
            ObjectType = typeof(string);
            SampleString = "";
            StringMappingGUID = Guid.NewGuid().ToString();
            StringMappingGroupingID = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Copies every property, including both IDs, so the clone keeps the original's identity;
        /// the Type object is shared.
        /// </summary>
        public StringToObjectItem Clone()
        {
            StringToObjectItem mapping = new StringToObjectItem();
            mapping.Description = Description;
            mapping.ObjectType = ObjectType;
            mapping.SampleString = SampleString;
            mapping.StringMappingGroupingID = StringMappingGroupingID;
            mapping.StringMappingGUID = StringMappingGUID;
            return mapping;
        }
    }
}
