/*
 * Holds the module's display name as a constant. The logic items pass ModuleName.Name to the
 * logger with their error messages, so changing it changes how those log entries are labelled.
 */
using System.Windows;
using System.Windows.Controls;

using Microsoft.Practices.Prism;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.UnityExtensions;
using Unity;

using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Commands;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.ViewModels;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.DataHelper;
using PriraVik.DataHelper.ImportTemplate;

using PriraVik.Integration.Business;
using PriraVik.BusinessObjects;

using PriraVik.Client.Infrastructure.IntegrationWizard;

using PriraVik.Desktop.Integration.GUI.ViewModels;

using System.Xml.Serialization;

namespace PriraVik.Desktop.Integration.GUI
{
    public class ModuleName
    {
        /// <summary>
        /// Being a const, the text is compiled into any other assembly that references it, and that
        /// assembly keeps the old text until it is rebuilt.
        /// </summary>
        public const string Name = "Link User Interface";

    }
}
