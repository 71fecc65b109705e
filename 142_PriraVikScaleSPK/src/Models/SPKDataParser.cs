using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Enums;
using PriraVik.Client.Infrastructure.Services;
using System;
using System.Text.RegularExpressions;

namespace PriraVik.Scale.SPK.Models
{
    /*
     * 
     * Msg			Len.		Description
        COMMAND		1			The command character.
                                *** The commands that the Pro2000 will accept are 
                                    ! = Initialize the system.
                                    - = DR or “dimension & read”.
                                    * = AW or “acquire weight”.
                                    reading.
                                    @ = “report status on HMI LEDs”.
                                    = = “enable/disable alarm”.
                                    ~ = “read control status”.
                                    $ = “shut down the system”.
                                    # = “restart the system”.
                                    + = “add to totals”.
                                    & = “reset totals”.
        LENGTH		1			The commanded length
        WIDTH		1			The commanded width
        HEIGHT		1			The commanded height
        WEIGHT		4			The commanded weight. (kg) or (lbs). 
     * 
     * 
     **/

    /*
     *   a data mismatch
     *   
     *   L+0000W+0000H+0000I+0 YYNVV+191030G=1N=1P=1DFFF*SW>=+0200 
     *   L+0000W+0000H+3000I+9 YYNVV+0000000170KFFF*SW>=+0138 
     * 
     * 
    <L+0000> Length in inches - from Lobby logs pic
    <W+0000> Width in inches - from Lobby logs pic
    <H+0000> Height in inches - from Lobby logs pic
    <I+6> Unknown - maybe quantity from lobby logs?
    Y Y = unknown 	Yes
    N N = unknown  	Ignore port D1 (Data ready 1) [SMTI] - Represents if a Barocde was read off the package - from Lobby logs
    V V = unknown  	Yes
    +0000000075K should be weight followed by units <+0000001050 K>
    F0  =  1.8 L/hr flow rate
    FF = unknown .?. 	Ignore port A1 (Abort) <FFF> - this is a constant value - from Lobby logs pic
    * = Doesn't matter, it's the begining of the data.
    <S+0200 /> <S+####> is Checksum. 
    */

    /* Writted to handle SPK Pro 2000 */
   

    public static class SPKDataParser
    {
        /// <summary>
        /// Reads dimensions between the letters L and W, W and H, and H and the first I or V, and the weight from
        /// the text after the first S.
        /// </summary>
        public static ScaleResults Parse(string dataToParse)
        {
            string sL = ParseDataBetween(dataToParse, "L", "W");
            int lengt = (int) Math.Round(Convert.ToDouble(sL), 0, MidpointRounding.AwayFromZero);
            
            string sW = ParseDataBetween(dataToParse, "W", "H");
            int width = (int) Math.Round(Convert.ToDouble(sW), 0, MidpointRounding.AwayFromZero);

            string sH = ParseDataBetween(dataToParse, "H", "[IV]");
            int heigt = (int) Math.Round(Convert.ToDouble(sH), 0, MidpointRounding.AwayFromZero);

            string sWeight;
            // A message with no S, or whose first S is at position 0, gets weight 0.00.
            if (dataToParse.IndexOf("S") > 0)
            {
                sWeight = dataToParse.Substring(dataToParse.IndexOf("S") + 1, dataToParse.Length - (dataToParse.IndexOf("S") + 1));
                // Keeps only digits and the characters - ? + . ; for "*SW>=+0138" the text after S
                // is "W>=+0138", which becomes "+0138" and parses as 138.
                sWeight = Regex.Replace(sWeight, @"[^-?\d+\.]", "");
            }
            else
            {
                sWeight = "0.00";
            }
            // Throws FormatException if nothing numeric is left after stripping.
            Decimal weight = Convert.ToDecimal(sWeight);

            WeightType weigthType = GetWeightType(dataToParse);
            DimensionMeasurementType dimType = GetDIMUnits(dataToParse);
            return new ScaleResults
            {
                Weight = weight,
                Units = weigthType,
                Dimensions = new Dimensions
                {
                    Length = lengt,
                    Width = width,
                    Height = heigt,
                    Units = dimType
                },
                DimensionsRead = true,
                ReadTime = DateTime.Now,
                Message = ""
            };           
        }

        private static WeightType GetWeightType (string dataToParse)
        {
            WeightType result = WeightType.Kilograms;
            // Any K anywhere in the message means kilograms, otherwise pounds. The initial value
            // is always overwritten.
            Regex objRegex = new Regex(@"[K]");     //For Kilograms

            // Check whether input has a match against the predefined pattern
            if (objRegex.Match(dataToParse).Success)
                result = WeightType.Kilograms;
            else //<#P>
                result = WeightType.Pounds;

            return result;
        }

        private static DimensionMeasurementType GetDIMUnits(string dataToParse)
        {
            DimensionMeasurementType result = DimensionMeasurementType.Centimeters;
            // Only the two-character sequence CS means centimetres, otherwise inches.
            Regex objRegex = new Regex(@"CS");     //For Centimeters

            // Check whether input has a match against the predefined pattern
            if (objRegex.Match(dataToParse).Success)
                result = DimensionMeasurementType.Centimeters;
            else //<M#1>
                result = DimensionMeasurementType.Inches;

            return result;
        }

        private static string ParseDataBetween(string data, string start, string end)
        {
            string result = "";
            // start and end go into the pattern unescaped, so they are read as regex patterns.
            // The lookarounds leave both out of the result, the match stops at the first end,
            // and it cannot cross a '}'.
            Regex regexObj = new Regex(@"(?<=" + start + ")[^}]*?(?=" + end + ")");
            Match matchResult = regexObj.Match(data);

            if (matchResult.Success)
            {
                result = matchResult.Value;
            }

            // Empty string when nothing matches.
            return result;
        }
    }
}
