/*
 * A one-way WPF converter that turns a duration string such as PT2H30M into a label such as "2.5
 * Hours". ConvertBack throws, so it fits only bindings that read from the source.
 */
using System;
using System.Windows.Data;

namespace PriraVik.Desktop.Pickups.Views
{
    [ValueConversion(typeof(string), typeof(string))]
    public class AvailableTimeToFriendlyNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                string val = value.ToString();
                string number = "";
                string numberMinutes = "";
                string friendlyName = "";

                var hourEndIndex = 0;
                var minuteEndIndex = 0;
                            

                // A missing H means zero hours and a missing M means no minutes; if M comes before H, the Substring calls throw.
                hourEndIndex = val.IndexOf("H");
                minuteEndIndex = val.IndexOf("M");
                // Minutes start right after H, or at index 2 when there is no H. For example,
                // PT45M gives hours "0" and minutes "45", shown as "0.75 Hours".
                var minuteStartIndex = hourEndIndex < 0 ? 2 : hourEndIndex + 1;

                // Hours are the text between index 2 and H, so two leading characters are always
                // skipped: PT2H30M yields "2".
                number = hourEndIndex < 0 ? "0" : val.Substring(2, hourEndIndex  - 2);
                numberMinutes = minuteEndIndex < 0 ? "" : val.Substring(minuteStartIndex, minuteEndIndex - minuteStartIndex);                

                // Only 15, 30 and 45 add a fraction. Any other minute count is dropped, so PT2H10M
                // shows "2 Hours".
                switch (numberMinutes)
                {
                    case "15":
                        number += ".25";
                        break;
                    case "30":
                        number += ".5";
                        break;
                    case "45":
                        number += ".75";
                        break;
                }
                // Singular is used only for exactly "1"; "1.5" and "0" take the plural.
                if(number == "1")
                {
                    friendlyName = number + " Hour";
                }
                else
                {
                    friendlyName = number + " Hours";
                }

                return friendlyName;
            }
            else
                return "";
          
        }

        public object ConvertBack(object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            throw new Exception("Cannot Convert Back");
        }

    }
    }
