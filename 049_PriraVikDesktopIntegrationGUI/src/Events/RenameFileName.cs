/*
 * Holds a serializable pair of file names, a starting name and a replacement. Both are set to
 * empty strings in the constructor, so neither is null after construction, and the class carries
 * no logic of its own.
 */
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.DataHelper.ImportTemplate;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using PriraVik.Desktop.Integration.GUI.Models;
using PriraVik.Client.Infrastructure.Adapters.Logging;

namespace PriraVik.Desktop.Integration.GUI.Events
{
    [Serializable]
    public class RenameFileName
    {
        public string StartingFileName { get; set; }
        public string ReplacementFileName { get; set; }
        public RenameFileName()
        {
            StartingFileName = "";
            ReplacementFileName = "";
        }
    }
}
