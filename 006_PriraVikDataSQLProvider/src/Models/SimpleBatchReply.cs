/*
 * Describes a per-row batch result that combines the mapped SenderModel input, its row index, the
 * imported values, a message, the created Sender and a status. The Description attributes give
 * display labels for all of these except ImportValues.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Integration;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace PriraVik.Data.SQLProvider.Models
{
    public class SimpleBatchReply
    {
        [Description("Batch Mapping")]
        public SenderModel InputObject { get; set; }

        [Description("Row Index")]
        public int RowIndex { get; set; }
      
        public List<BatchImportedValue> ImportValues { get; set; }
        [Description("Message")]
        public string Message { get; set; }



        [Description("Created Sender")]
        public PriraVik.BusinessObjects.Sender Sender { get; set; }

        [Description("Status")]
        public Status Status { get; set; }
    }
}
