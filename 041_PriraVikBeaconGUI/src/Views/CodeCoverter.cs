/*
 * Turns an ObservableCollection or List of ChargeableCode items into display text listing the
 * Number of each selected item, separated by commas. It works one way only, since ConvertBack
 * returns null.
 */
using PriraVik.Beacon.BusinessObjects;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace PriraVik.Beacon.GUI.Views
{
    public class CodeCoverter :IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // This fallback text stays when the value is null, is not one of the two collection
            // types, or has no selected items.
            string s = "Select";

            if (value is ObservableCollection<ChargeableCode>)
            {
                ObservableCollection<ChargeableCode> oc = (ObservableCollection<ChargeableCode>)value;
                if (oc.Count(y => y.Selected) > 0)
                {
                    s = "";
                    foreach (ChargeableCode cc in oc.Where(y => y.Selected))
                        s += cc.Number + ", ";
                }
            }
            else if (value is List<ChargeableCode>)
            {
                List<ChargeableCode> oc = (List<ChargeableCode>)value;
                if (oc.Count(y => y.Selected) > 0)
                {
                    s = "";

                    foreach (ChargeableCode cc in oc.Where(y => y.Selected))
                        s += cc.Number + ", ";
                }
            }
            // With selected numbers 12 and 40, the loop builds "12, 40, ". Trimming gives "12,
            // 40," and the next line drops the final comma, giving "12, 40".
            s = s.Trim();
            object o = s.EndsWith(",") ? s.Substring(0, s.Length - 1) : s;
            return o;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
