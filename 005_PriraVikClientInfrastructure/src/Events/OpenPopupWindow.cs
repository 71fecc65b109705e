/*
 * Prism event whose subscribers receive a PopupViewModelBase instance rather than a name or
 * identifier.
 */
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Client.Infrastructure.Events
    {
    public class OpenPopupWindow : CompositePresentationEvent<PopupViewModelBase>
        {
        public OpenPopupWindow() {}
        }
    }
