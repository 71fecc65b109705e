/*
 * Prism event whose payload is a list of MenuItemViewModel objects.
 */
using PriraVik.Desktop.Client.ViewModels;
using Microsoft.Practices.Prism.Events;
using System.Collections.Generic;

namespace PriraVik.Desktop.Client.Events
{
  public class ReturnMenuItemsEvent : CompositePresentationEvent<List<MenuItemViewModel>>
  {
  }
}
