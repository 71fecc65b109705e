/*
 * Records a label profile's display name, its file name and an optional last-creation time, which
 * stays null until set.
 */
using System;

namespace PriraVik.Label.PaperLabel
{
    public class LabelProfileFile
    {
        public string Name { get; set; }
        public string FileName { get; set; }
        public DateTime? lastCreate { get; set; }

        public LabelProfileFile()
        {
            this.Name = "";
            this.FileName = "";
            this.lastCreate = null;
        }
    }
}
