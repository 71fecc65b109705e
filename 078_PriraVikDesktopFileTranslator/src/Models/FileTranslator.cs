/*
 * Serializable data class that holds a translator's name, description, last access date and
 * optional database ID, with public properties only and no behaviour of its own.
 */
using PriraVik.Client.Infrastructure.Adapters;
using Unity;
using System;

using PriraVik.Client.Infrastructure.WPF.Behaviour;
using System.Windows;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;
using PriraVik.Client.Infrastructure;
using PriraVik.DataSourceTranslation.BusinessObjects.Data.Entities;
using PriraVik.DataSourceTranslation.BusinessObjects.DataProviders;

namespace PriraVik.Desktop.File.Translator.Models
{
    [Serializable]
    public class FileTranslator 
    {

        /// <summary>
        /// Nullable, so null stands for a translator that has no database ID assigned.
        /// </summary>
        public int? DatabaseID { get; set; }

        public DateTime LastAccessDate { get; set; }
        public string Description { get; set; }
        public string Name { get; set; }

    }
}
