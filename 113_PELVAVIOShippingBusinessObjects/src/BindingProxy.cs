/*
 * Freezable carrying one Data dependency property, so a binding set on it in resources can hand
 * the value to elements outside the visual tree; CreateInstanceCore lets Freezable create new
 * instances.
 */
using System.Windows;

namespace PELVAVIO.Shipping.BusinessObjects
{


    public class BindingProxy : Freezable
    {
        #region Overrides of Freezable

        protected override Freezable CreateInstanceCore()
        {
            return new BindingProxy();
        }

        #endregion

        public object Data
        {
            get { return GetValue(DataProperty); }
            set { SetValue(DataProperty, value); }
        }

        public static readonly DependencyProperty DataProperty =
            DependencyProperty.Register("Data", typeof(object), typeof(BindingProxy), new UIPropertyMetadata(null));
    }
}
