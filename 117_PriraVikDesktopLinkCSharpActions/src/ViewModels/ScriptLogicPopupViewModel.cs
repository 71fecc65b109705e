/*
 * Adapts the script action popup for C# script logic: it changes the caption, marks the popup as a
 * logic item, and selects the first available script item at startup.
 */
using System.Windows;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Db;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Dto;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Link.CSharpActions.Models;
using PriraVik.Desktop.Link.CSharpActions.Views;
using Microsoft.Win32;
using PriraVik.Client.Infrastructure.Integration;

namespace PriraVik.Desktop.Link.CSharpActions.ViewModels
{
    public class ScriptLogicPopupViewModel : ScriptActionPopupViewModel, IScriptLogicPopupViewModel
    {
         

        #region Constructors

        public ScriptLogicPopupViewModel(IScriptActionPopupView view, IEventAggregator eventaggregator, IUnityContainer container,
                                        ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, eventaggregator, container, logger, securityRegistry)
        {

            this.Caption = "C# Script Logic";
            LogicItem = true;

              // select first one to get defaults
            if (ScriptItems != null && ScriptItems.Count > 0)
            {
                // Clearing first means the first item is assigned over null, which is a change
                // even if that item was already selected.
                SelectedActionType = null;
                SelectedActionType = ScriptItems[0];
            }


        }

        #endregion

    }
}
