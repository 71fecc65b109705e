/*
 * Prism event whose payload wraps a DataTable of mappings. The payload constructor assigns an
 * empty table, so a new payload never holds null.
 */
using Microsoft.Practices.Prism.Events;
using System.Data;

namespace PriraVik.Integration.Business.Events
{
    public class MappingCompleteEvent : CompositePresentationEvent<MappingCompleteEventPayload>
    {
    }

    public class MappingCompleteEventPayload
    {
        DataTable _Mappings;
        public DataTable Mappings
        {
            get
            {
                return _Mappings;
            }
            set
            {
                _Mappings = value;
            }
        }

        public MappingCompleteEventPayload()
        {
            Mappings = new DataTable();
        }
    }
}
