/*
 * A binding converter that maps the label library's TextWrapping enum to
 * System.Windows.TextWrapping and back, with one case for each of the three wrapping modes.
 */
using System;
using System.Windows;
using System.Windows.Data;
using PriraVik.Label.PaperLabel;
namespace PriraVik.Label.PaperLabelDesigner.Views {
    public class TextWrappingConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            // Any value that is not a label TextWrapping, including null and values outside the
            // three handled members, falls through to NoWrap.
            if (value is PriraVik.Label.PaperLabel.TextWrapping) {
                switch ((PriraVik.Label.PaperLabel.TextWrapping)value) {
                    case PriraVik.Label.PaperLabel.TextWrapping.NoWrapping:
                        return System.Windows.TextWrapping.NoWrap;
                    case PriraVik.Label.PaperLabel.TextWrapping.Wrapping:
                        return System.Windows.TextWrapping.Wrap;
                    case PriraVik.Label.PaperLabel.TextWrapping.WrappingWithOverflow:
                        return System.Windows.TextWrapping.WrapWithOverflow;
                    default:
                        break;
                }
            }
            return System.Windows.TextWrapping.NoWrap;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            // ConvertBack mirrors Convert, so each of the three modes round-trips unchanged: for
            // example, Wrapping becomes Wrap, and Wrap becomes Wrapping again.
            if (value is System.Windows.TextWrapping) {
                switch((System.Windows.TextWrapping)value) {
                    case System.Windows.TextWrapping.NoWrap:
                        return PriraVik.Label.PaperLabel.TextWrapping.NoWrapping;
                    case System.Windows.TextWrapping.Wrap:
                        return PriraVik.Label.PaperLabel.TextWrapping.Wrapping;
                    case System.Windows.TextWrapping.WrapWithOverflow:
                        return PriraVik.Label.PaperLabel.TextWrapping.WrappingWithOverflow;
                    default:
                        break;
                }
            }
            // Null, other types, and WPF values not listed above come back as NoWrapping.
            return PriraVik.Label.PaperLabel.TextWrapping.NoWrapping;
        }
    }
}
