/*
 * Key and value pair whose value is kept as JSON text in SerializedValue.
 */
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations.Schema;

namespace PriraVik.Reporting.Service
{
    public class DynamicProperty
    {
        public string Key { get; set; }
        public string SerializedValue { get; set; }

        /// <summary>
        /// Not mapped to the database; each get parses SerializedValue anew, so changes made to the
        /// returned object are not kept unless it is set again.
        /// </summary>
        [NotMapped]
        public object Value
        {
            get
            {
                return JsonConvert.DeserializeObject(SerializedValue);
            }

            set
            {
                SerializedValue = JsonConvert.SerializeObject(value);
            }
        }        
    }
}
