/*
 * Describes a batch import template, saved under names ending in FileEnding, whose batch type GUID
 * starts out empty.
 */
using System;

namespace PriraVik.DataHelper.ImportTemplate
{
    [Serializable()]
    public class BatchTemplate : ImportTemplate
    {
        public const string FileEnding = "_BatchTemplate.XML";

        public string BatchTypeGUID { get; set; }

        public BatchTemplate()
            : base()
        {
            this.BatchTypeGUID = "";
        }
    }
}
