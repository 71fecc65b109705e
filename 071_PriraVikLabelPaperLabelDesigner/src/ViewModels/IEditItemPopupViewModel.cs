/*
 * Declares the kinds of edit an item popup can be in and the contract for the view model that
 * edits one designer item.
 */
using System;
using System.Drawing.Imaging;
using Microsoft.Win32;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Label.PaperLabel;
using PriraVik.Label.PaperLabel.Encoders;
using PriraVik.Label.PaperLabelDesigner.Events;
using PriraVik.Label.PaperLabelDesigner.Models;
using PriraVik.Label.PaperLabelDesigner.ViewModels;
using PriraVik.Client.Infrastructure;
using PriraVik.Label.PaperLabelDesigner.Views;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Label.PaperLabel;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace PriraVik.Label.PaperLabelDesigner.ViewModels
{
    /// <summary>
    /// Seven edit kinds; None and Snap sit after the item-related kinds, so code using their
    /// numeric values depends on this order.
    /// </summary>
    public enum EditType
    {
        Border,
        Position,
        Rotation,
        Item,
        Colors,
        None,
        Snap
    }
    /// <summary>
    /// EditingItem is typed as Object, so callers must check its runtime type before treating it as
    /// a particular label element; DefaultFont uses the Fontz type from the PaperLabel library.
    /// </summary>
    public interface IEditItemPopupViewModel : IViewModel
    {
        PriraVik.Label.PaperLabel.Fontz DefaultFont { get; set; }
        Object EditingItem { get; set; }
    }
}
