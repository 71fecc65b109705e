/*
 * Entity Framework entity for one saved translation definition, stored through
 * FileTranslationEntities. The data annotations mark the key, the required columns and the length
 * limits.
 */
using PriraVik.Data.SQLProvider;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace PriraVik.Desktop.File.Translator
{
    public class FileTranslation : BaseSecuredItem
    {
        [Required()]
        [Key]
        public int ID { get; set; }

        [Required()]
        public DateTime ModifyDate { get; set; }

        [Required()]
        [MaxLength(50)]
        public string Name { get; set; }

        [Required()]
        [MaxLength(50)]
        public string Owner { get; set; }

        [Required()]
        [MaxLength(255)]
        public string Description { get; set; }

        /// <summary>
        /// A single-character code. The constructor sets both source types to "C".
        /// </summary>
        [Required()]
        [MaxLength(1)]
        public string ImportDataSourceType { get; set; }

        [Required()]
        [MaxLength(1)]
        public string ExportDataSourceType { get; set; }

        [Required()]
        public int ImportID { get; set; }

        [Required()]
        public int ExportID { get; set; }

        public Boolean AppendDate { get; set; }


        /// <summary>
        /// These defaults satisfy the Required checks on every column except Name and Description,
        /// which callers must set before saving.
        /// </summary>
        public FileTranslation()
        {
            ModifyDate = DateTime.Now;
            ImportDataSourceType = "C";
            ExportDataSourceType = "C";
            AppendDate = false;
            Owner = "None";
        }

    }
}
