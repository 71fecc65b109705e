/*
 * Chooses which charge object a WPF multi-binding displays. Convert scans the bound values for a
 * PrintedRate choice, defaulting to Net, and a Charges object, then returns the charge that
 * matches that choice, or null. ConvertBack returns null.
 */
using PriraVik.BusinessObjects.Shipping;
using System;
using System.Globalization;
using System.Windows.Data;

namespace PriraVik.Desktop.Rating.Print
{
    public class DisplayedChargeParamater : IMultiValueConverter
    {
        object IMultiValueConverter.Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            PrintedRate printedRate = PrintedRate.Net;
            Charges charges = null;
            if (values != null)
            {
                // If several values have the same type, the last one wins. Values of any other
                // type are ignored.
                foreach (object value in values)
                {
                    if (value is PrintedRate)
                    {
                        printedRate = ((PrintedRate)value);
                        // The value is already known to be a PrintedRate, so the Charges test is
                        // skipped.
                        continue;
                    }

                    if (value is Charges)
                    {
                        charges = ((Charges)value);
                    }
                }

                if (charges is not null)
                {
                    switch (printedRate)
                    {
                        case PrintedRate.List:
                            if (charges.ListCharge is not null)
                            {
                                return charges.ListCharge;
                            }
                            break;

                        case PrintedRate.Net:
                            // When both charges exist, the one with the lower NetCharge amount is
                            // shown. With 12 against 10, the multi-weight charge is returned. A
                            // tie, such as 10 against 10, also returns the multi-weight charge.
                            if (charges.MultiWeightCharge is not null && charges.NetCharge is not null)
                            {
                                if (charges.NetCharge.NetCharge < charges.MultiWeightCharge.NetCharge)
                                {
                                    return charges.NetCharge;
                                }
                                else
                                {
                                    return charges.MultiWeightCharge;
                                }
                            }
                            else if (charges.NetCharge is not null)
                            {
                                return charges.NetCharge;
                            }

                            break;

                        case PrintedRate.OneRate:
                            if (charges.OneRateCharge is not null)
                            {
                                return charges.OneRateCharge;
                            }
                            break;
                    }
                }
            }

            // Null comes back when values is null, when no Charges is bound, when the chosen
            // charge is missing, or when the PrintedRate has no case above.
            return null;
        }

        object[] IMultiValueConverter.ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // The binding cannot push a value back to its sources.
            return null;
        }
    }
}
