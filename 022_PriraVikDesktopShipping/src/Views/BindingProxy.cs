/*
 * A Freezable that holds any object in its Data dependency property, so XAML can place it in
 * resources and bind other elements to that value.
 */
using System.Windows;

namespace PriraVik.Desktop.Shipping.Views
{
    public class BindingProxy : Freezable
    {
        /// <summary>
        /// Freezable calls this when it needs a fresh copy, so it must return this same type.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new BindingProxy();
        }
        #region Freezable

        /// <summary>
        /// Registered with a default of null until something is bound or assigned.
        /// </summary>
        public static readonly DependencyProperty DataProperty =
            DependencyProperty.Register("Data", typeof(object), typeof(BindingProxy), new UIPropertyMetadata(null));

        public object Data
        {
            get { return GetValue(DataProperty); }
            set { SetValue(DataProperty, value); }
        }

        #endregion
    }
}
