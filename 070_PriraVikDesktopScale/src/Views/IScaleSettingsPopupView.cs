/*
 * A view contract that adds a settable integer DisplayIndex to IView.
 */
using PriraVik.Client.Infrastructure;
using System;
namespace PriraVik.Desktop.Scale.Views
{
    public interface IScaleSettingsPopupView : IView
    {
        Int32 DisplayIndex { get; set; }
    }
}
