/*
 * Turns customer-supplied text values into the fixed codes used for rating: enum names from
 * ToString(), the literal "True" for yes/no flags, or "CLASS_…" strings for freight classes. Most
 * converters take a settings object whose properties hold semicolon-separated synonym lists. They
 * compare each value, trimmed and lower-cased, against every synonym and return a dictionary from
 * the value as given to its code. A value that matches nothing is left out. The converters read
 * only their arguments, never the instance fields. CreateConversionList reads a value-to-code
 * dictionary of the same shape from another instance's dictValueConverted and wraps it as a single
 * text-conversion translation item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.DataHelper.Translation;
using PriraVik.DataHelper;
using PriraVik.Rating.BusinessObjects.Enums;
using DangerousGoodsType = PriraVik.Rating.BusinessObjects.Enums.DangerousGoodsType;

namespace PriraVik.MIBEVIO.BusinessObjects.Models
{
    /// <summary>
    /// Holds one column's conversion state (converted pairs, the raw customer values and the column
    /// name) and supplies the stateless per-column converters. The constructor sets all three
    /// fields to non-null empty values, but the setters accept null.
    /// </summary>
    public class BatchConvert
    {
        Dictionary<string, string> _dictValueConverted;
        /// <summary>
        /// Maps each raw customer value to its converted code. This is the only field
        /// CreateConversionList reads, and only from the instance passed to it, not from this one.
        /// </summary>
        public Dictionary<string, string> dictValueConverted
        {
            get { return _dictValueConverted; }
            set { _dictValueConverted = value; }
        }

        List<string> _custValues;
        /// <summary>
        /// Raw values collected for one column. No method in this class reads it; the converters
        /// take their values as a parameter instead.
        /// </summary>
        public List<string> custValues
        {
            get { return _custValues; }
            set { _custValues = value; }
        }

        string _conversionColumnName;
        public string conversionColumnName
        {
            get { return _conversionColumnName; }
            set { _conversionColumnName = value; }
        } 

        /// <summary>
        /// Starts every field empty rather than null, so callers can Add to the dictionary and list
        /// straight away.
        /// </summary>
        public BatchConvert()
        {
            dictValueConverted = new Dictionary<string, string>();
            custValues = new List<string>();
            conversionColumnName = string.Empty;
        }

        /// <summary>
        /// Builds its result from the bc argument alone; the state of the instance it is called on
        /// plays no part. The result is always a one-element list, even when bc.dictValueConverted
        /// is empty, in which case the item carries an empty conversion list.
        /// </summary>
        public List<TranslationItem> CreateConversionList(BatchConvert bc)
        {
            // Copies each pair into a ConversionItem in the dictionary's enumeration order. Keys
            // stay exactly as stored, with no trimming or case change.
            List<ConversionItem> cl = new List<ConversionItem>();
            foreach (KeyValuePair<string, string> kvp in bc.dictValueConverted)
            {
                cl.Add(new ConversionItem { Key = kvp.Key, Value = kvp.Value });
            }

            // A single TranslationItem carries every pair for the column, rather than one item per
            // value.
            TranslationItem ti = new TranslationItem();

            ti.SetObject(cl);
            // Marks the item as a text conversion. This is how the translation code is told to
            // treat the attached ConversionItem list as value replacements.
            ti.ManipulationType = Manipulations.TextConversion;

            List<TranslationItem> tilist = new List<TranslationItem>();
            tilist.Add(ti);

            return tilist;
        }

        /// <summary>
        /// Marks a value as residential ("True") when it equals any synonym in
        /// itemRate.ConvertResidential, ignoring case and surrounding spaces. Non-matching values
        /// are left out rather than mapped to "False". Dictionary.Add throws ArgumentException when
        /// the same value appears twice in customerValues, or when the synonym list holds that
        /// value twice, because the second match adds the same key again.
        /// </summary>
        public Dictionary<string, string> BatchConvertResidential(List<string> customerValues, MIBEVIO_BatchRateSettings itemRate)
        {
            Dictionary<string, string> retdict = new Dictionary<string, string>();
            
            // Split once outside the loop here; the other converters split inside the loop, which
            // gives the same array for each value. A null ConvertResidential throws
            // NullReferenceException before any value is checked.
            string[] synonyms = itemRate.ConvertResidential.Split(';');
            foreach(string s in customerValues)
            {
                for (int j = 0; j < synonyms.Length; j++)
                {
                    // Both sides are trimmed and lower-cased, so " YES " matches the synonym
                    // "yes". The stored key is still the untrimmed s, so "Yes" and " Yes" become
                    // two separate entries.
                    if (s.ToLower().Trim() == synonyms[j].Trim().ToLower())
                    {                        
                        retdict.Add(s, "True");
                    }
                }
            }            
            
            return retdict;
        }

        /// <summary>
        /// Checks each value against five synonym lists in a fixed order (Pak, Tube, Box, Envelope,
        /// YourPackaging). The first matching list wins the Add. If the same value also appears in
        /// a later list, or twice in one list, the next Add throws ArgumentException and no result
        /// is returned.
        /// </summary>
        public Dictionary<string, string> BatchConvertPackageTypes(List<string> customerValues, MIBEVIO_BatchRateSettings itemRate)
        {
            Dictionary<string, string> retdict = new Dictionary<string, string>();
            
            string[] synonyms;
            foreach (string s in customerValues)                
            {
                // Each category's synonym string is read and split again for every customer value.
                // A null category string throws NullReferenceException as soon as the first value
                // reaches it.
                synonyms = itemRate.ConvertPackagePak.Split(';');
                for (int a = 0; a < synonyms.Length; a++)
                {
                    if (s.ToLower().Trim() == synonyms[a].Trim().ToLower())
                    {                        
                        // Stores the enum member name (for example "Pak"), not its numeric value.
                        retdict.Add(s, PackageTypes.Pak.ToString());
                    }
                }

                synonyms = itemRate.ConvertPackageTube.Split(';');
                for (int a = 0; a < synonyms.Length; a++)
                {
                    if (s.ToLower().Trim() == synonyms[a].Trim().ToLower())
                    {                        
                        retdict.Add(s, PackageTypes.Tube.ToString());
                    }
                }

                synonyms = itemRate.ConvertPackageBox.Split(';');
                for (int a = 0; a < synonyms.Length; a++)
                {
                    if (s.ToLower().Trim() == synonyms[a].Trim().ToLower())
                    {                        
                        retdict.Add(s, PackageTypes.Box.ToString());
                    }
                }

                synonyms = itemRate.ConvertPackageEnvelope.Split(';');
                for (int a = 0; a < synonyms.Length; a++)
                {
                    if (s.ToLower().Trim() == synonyms[a].Trim().ToLower())
                    {                        
                        retdict.Add(s, PackageTypes.Envelope.ToString());
                    }
                }

                synonyms = itemRate.ConvertPackageYourPackaging.Split(';');
                for (int a = 0; a < synonyms.Length; a++)
                {
                    if (s.ToLower().Trim() == synonyms[a].Trim().ToLower())
                    {                        
                        retdict.Add(s, PackageTypes.YourPackaging.ToString());
                    }
                }
            }            

            return retdict;
        }

        /// <summary>
        /// Has two modes, chosen by itemRate.ConvertInsightServiceCodes. The fixed-code mode gives
        /// every value an entry. The synonym mode gives entries only to matched values. In both
        /// modes a repeated customer value throws ArgumentException on its second Add.
        /// </summary>
        public Dictionary<string, string> BatchConvertServiceTypes(List<string> customerValues, MIBEVIO_BatchRateSettings itemRate)
        {
            Dictionary<string, string> retdict = new Dictionary<string, string>();

            // Fixed-code mode: the synonym properties on itemRate are not read at all.
            if (itemRate.ConvertInsightServiceCodes)
            {
                foreach (string s in customerValues)
                {
                    // Upper-cases and trims for the switch, so " fo " selects case "FO". The key
                    // stored is still the original s.
                    switch (s.ToUpper().Trim())
                    {
                        // Several codes fall to ServiceN_A_OR_UNKNOWN explicitly. That gives the
                        // same result as the default branch, so each of those cases could be
                        // dropped without changing the output.
                        case "F1":
                            retdict.Add(s, ServiceType.OneDayFreight.ToString());
                            break;
                        case "FF":
                            retdict.Add(s, ServiceType.FirstOvernightFreight.ToString());
                            break;
                        case "TA":
                            retdict.Add(s, ServiceType.TwoDayAM.ToString());
                            break;
                        case "ES":
                            retdict.Add(s, ServiceType.TwoDay.ToString());
                            break;
                        case "F2":
                            retdict.Add(s, ServiceType.TwoDayFreight.ToString());
                            break;
                        case "F3":
                            retdict.Add(s, ServiceType.ThreeDayFreight.ToString());
                            break;
                        case "EF":
                            retdict.Add(s, ServiceType.InternationalEuropeFirst.ToString());
                            break;
                        case "XS":
                            retdict.Add(s, ServiceType.ExpressSaver.ToString());
                            break;
                        case "FO":
                            retdict.Add(s, ServiceType.FirstOvernight.ToString());
                            break;
                        case "IE":
                            retdict.Add(s, ServiceType.InternationalEconomy.ToString());
                            break;
                        case "IF":
                            retdict.Add(s, ServiceType.InternationalEconomyFreight.ToString());
                            break;
                        case "I1":
                            retdict.Add(s, ServiceType.InternationalFirst.ToString());
                            break;
                        case "IP":
                            retdict.Add(s, ServiceType.PriraVikInternationalPriority.ToString());
                            break;
                        case "ID":
                            retdict.Add(s, ServiceType.ServiceN_A_OR_UNKNOWN.ToString());
                            break;
                        case "DF":
                            retdict.Add(s, ServiceType.ServiceN_A_OR_UNKNOWN.ToString());
                            break;
                        case "IN":
                            retdict.Add(s, ServiceType.ServiceN_A_OR_UNKNOWN.ToString());
                            break;
                        case "PO":
                            retdict.Add(s, ServiceType.PriorityOvernight.ToString());
                            break;
                        case "SE":
                            retdict.Add(s, ServiceType.ServiceN_A_OR_UNKNOWN.ToString());
                            break;
                        case "SO":
                            retdict.Add(s, ServiceType.StandardOvernight.ToString());
                            break;
                        case "ED":
                            retdict.Add(s, ServiceType.ServiceN_A_OR_UNKNOWN.ToString());
                            break;
                        case "TD":
                            retdict.Add(s, ServiceType.ServiceN_A_OR_UNKNOWN.ToString());
                            break;
                        case "FE":
                            retdict.Add(s, ServiceType.ServiceN_A_OR_UNKNOWN.ToString());
                            break;
                        case "FX":
                            retdict.Add(s, ServiceType.ServiceN_A_OR_UNKNOWN.ToString());
                            break;
                        case "FP":
                            retdict.Add(s, ServiceType.ServiceN_A_OR_UNKNOWN.ToString());
                            break;
                        case "FI":
                            retdict.Add(s, ServiceType.ServiceN_A_OR_UNKNOWN.ToString());
                            break;
                        case "FL":
                            retdict.Add(s, ServiceType.ServiceN_A_OR_UNKNOWN.ToString());
                            break;
                        case "FR":
                            retdict.Add(s, ServiceType.ServiceN_A_OR_UNKNOWN.ToString());
                            break;
                        case "FT":
                            retdict.Add(s, ServiceType.ServiceN_A_OR_UNKNOWN.ToString());
                            break;
                        // FG and IG both produce PRIRAVIK_GROUND.
                        case "FG":
                            retdict.Add(s, ServiceType.Ground.ToString());
                            break;
                        case "SG":
                            retdict.Add(s, ServiceType.ServiceN_A_OR_UNKNOWN.ToString());
                            break;
                        case "HD":
                            retdict.Add(s, ServiceType.HomeDelivery.ToString());
                            break;
                        case "IG":
                            retdict.Add(s, ServiceType.Ground.ToString());
                            break;
                        // Any unlisted code still gets an entry, so in this mode the result has
                        // exactly one key per distinct input value.
                        default:
                            retdict.Add(s, ServiceType.ServiceN_A_OR_UNKNOWN.ToString());
                            break;
                    }
                }
                // Returns directly from the fixed-code branch, so the synonym checks below run
                // only when the flag is false.
                return retdict;
            }
            else
            {
                // Synonym mode runs twenty lists in a fixed order. A value that appears in two
                // lists throws on the second list's Add. This includes the pair of ground lists
                // even though they map to the same code.
                string[] synonyms;
                foreach (string s in customerValues)
                {
                    synonyms = itemRate.ConvertServicePriraVikFreight.Split(';');
                    for (int a = 0; a < synonyms.Length; a++)
                    {
                        if (s.ToLower().Trim() == synonyms[a].Trim().ToLower())
                        {
                            retdict.Add(s, ServiceType.PriraVikFreight.ToString());
                        }
                    }

                    // The property named for national LTL maps to PriraVikFreightEconomy, not to
                    // PriraVikFreight.
                    synonyms = itemRate.ConvertServicePriraVikNationalLTL.Split(';');
                    for (int a = 0; a < synonyms.Length; a++)
                    {
                        if (s.ToLower().Trim() == synonyms[a].Trim().ToLower())
                        {
                            retdict.Add(s, ServiceType.PriraVikFreightEconomy.ToString());
                        }
                    }

                    synonyms = itemRate.ConvertServicePriorityOvernight.Split(';');
                    for (int a = 0; a < synonyms.Length; a++)
                    {
                        if (s.ToLower().Trim() == synonyms[a].Trim().ToLower())
                        {
                            retdict.Add(s, ServiceType.PriorityOvernight.ToString());
                        }
                    }

                    // The property name ConvertServicStandardOvernight is spelled this way on the
                    // settings type and must be referenced as written.
                    synonyms = itemRate.ConvertServicStandardOvernight.Split(';');
                    for (int a = 0; a < synonyms.Length; a++)
                    {
                        if (s.ToLower().Trim() == synonyms[a].Trim().ToLower())
                        {
                            retdict.Add(s, ServiceType.StandardOvernight.ToString());
                        }
                    }

                    synonyms = itemRate.ConvertService2Day.Split(';');
                    for (int a = 0; a < synonyms.Length; a++)
                    {
                        if (s.ToLower().Trim() == synonyms[a].Trim().ToLower())
                        {
                            retdict.Add(s, ServiceType.TwoDay.ToString());
                        }
                    }

                    synonyms = itemRate.ConvertService2DayAM.Split(';');
                    for (int a = 0; a < synonyms.Length; a++)
                    {
                        if (s.ToLower().Trim() == synonyms[a].Trim().ToLower())
                        {
                            retdict.Add(s, ServiceType.TwoDayAM.ToString());
                        }
                    }

                    synonyms = itemRate.ConvertServiceExpressSaver.Split(';');
                    for (int a = 0; a < synonyms.Length; a++)
                    {
                        if (s.ToLower().Trim() == synonyms[a].Trim().ToLower())
                        {
                            retdict.Add(s, ServiceType.ExpressSaver.ToString());
                        }
                    }

                    synonyms = itemRate.ConvertServiceFirstOvernight.Split(';');
                    for (int a = 0; a < synonyms.Length; a++)
                    {
                        if (s.ToLower().Trim() == synonyms[a].Trim().ToLower())
                        {
                            retdict.Add(s, ServiceType.FirstOvernight.ToString());
                        }
                    }

                    synonyms = itemRate.ConvertServiceGround.Split(';');
                    for (int a = 0; a < synonyms.Length; a++)
                    {
                        if (s.ToLower().Trim() == synonyms[a].Trim().ToLower())
                        {
                            retdict.Add(s, ServiceType.Ground.ToString());
                        }
                    }

                    // International ground synonyms give the same PRIRAVIK_GROUND code as
                    // ConvertServiceGround. The two lists still must not share an entry, or Add
                    // throws.
                    synonyms = itemRate.ConvertServiceIntlGround.Split(';');
                    for (int a = 0; a < synonyms.Length; a++)
                    {
                        if (s.ToLower().Trim() == synonyms[a].Trim().ToLower())
                        {
                            retdict.Add(s, ServiceType.Ground.ToString());
                        }
                    }

                    synonyms = itemRate.ConvertServiceHomeDelivery.Split(';');
                    for (int a = 0; a < synonyms.Length; a++)
                    {
                        if (s.ToLower().Trim() == synonyms[a].Trim().ToLower())
                        {
                            retdict.Add(s, ServiceType.HomeDelivery.ToString());
                        }
                    }

                    synonyms = itemRate.ConvertServiceFirstOvernightFreight.Split(';');
                    for (int a = 0; a < synonyms.Length; a++)
                    {
                        if (s.ToLower().Trim() == synonyms[a].Trim().ToLower())
                        {
                            retdict.Add(s, ServiceType.FirstOvernightFreight.ToString());
                        }
                    }

                    synonyms = itemRate.ConvertService1DayFreight.Split(';');
                    for (int a = 0; a < synonyms.Length; a++)
                    {
                        if (s.ToLower().Trim() == synonyms[a].Trim().ToLower())
                        {
                            retdict.Add(s, ServiceType.OneDayFreight.ToString());
                        }
                    }

                    synonyms = itemRate.ConvertService2DayFreight.Split(';');
                    for (int a = 0; a < synonyms.Length; a++)
                    {
                        if (s.ToLower().Trim() == synonyms[a].Trim().ToLower())
                        {
                            retdict.Add(s, ServiceType.TwoDayFreight.ToString());
                        }
                    }

                    synonyms = itemRate.ConvertService3DayFreight.Split(';');
                    for (int a = 0; a < synonyms.Length; a++)
                    {
                        if (s.ToLower().Trim() == synonyms[a].Trim().ToLower())
                        {
                            retdict.Add(s, ServiceType.ThreeDayFreight.ToString());
                        }
                    }

                    synonyms = itemRate.ConvertServiceIntlPriorityFreight.Split(';');
                    for (int a = 0; a < synonyms.Length; a++)
                    {
                        if (s.ToLower().Trim() == synonyms[a].Trim().ToLower())
                        {
                            retdict.Add(s, ServiceType.InternationalPriorityFreight.ToString());
                        }
                    }

                    synonyms = itemRate.ConvertServiceIntlEconomyFreight.Split(';');
                    for (int a = 0; a < synonyms.Length; a++)
                    {
                        if (s.ToLower().Trim() == synonyms[a].Trim().ToLower())
                        {
                            retdict.Add(s, ServiceType.InternationalEconomyFreight.ToString());
                        }
                    }

                    synonyms = itemRate.ConvertServiceIntlPriority.Split(';');
                    for (int a = 0; a < synonyms.Length; a++)
                    {
                        if (s.ToLower().Trim() == synonyms[a].Trim().ToLower())
                        {
                            retdict.Add(s, ServiceType.PriraVikInternationalPriority.ToString());
                        }
                    }

                    synonyms = itemRate.ConvertServiceIntlEconomy.Split(';');
                    for (int a = 0; a < synonyms.Length; a++)
                    {
                        if (s.ToLower().Trim() == synonyms[a].Trim().ToLower())
                        {
                            retdict.Add(s, ServiceType.InternationalEconomy.ToString());
                        }
                    }

                    synonyms = itemRate.ConvertServiceIntlFirst.Split(';');
                    for (int a = 0; a < synonyms.Length; a++)
                    {
                        if (s.ToLower().Trim() == synonyms[a].Trim().ToLower())
                        {
                            retdict.Add(s, ServiceType.InternationalFirst.ToString());
                        }
                    }

                    synonyms = itemRate.ConvertServiceEuropeFirst.Split(';');
                    for (int a = 0; a < synonyms.Length; a++)
                    {
                        if (s.ToLower().Trim() == synonyms[a].Trim().ToLower())
                        {
                            retdict.Add(s, ServiceType.InternationalEuropeFirst.ToString());
                        }
                    }

                    // Last list checked. A value matching none of the twenty lists gets no entry,
                    // which differs from the fixed-code mode's unknown default.
                    synonyms = itemRate.ConvertServiceSmartPost.Split(';');
                    for (int a = 0; a < synonyms.Length; a++)
                    {
                        if (s.ToLower().Trim() == synonyms[a].Trim().ToLower())
                        {
                            retdict.Add(s, ServiceType.SMART_POST.ToString());
                        }
                    }
                }

                return retdict;
            }
        }

        /// <summary>
        /// Maps values to one of four SignatureTypes through four synonym lists, checked in the
        /// order Adult, Direct, Indirect, NONE. Unmatched values are left out. A value listed under
        /// two signature types throws on the second Add.
        /// </summary>
        public Dictionary<string, string> BatchConvertSignature(List<string> customerValues, MIBEVIO_BatchRateSettings itemRate)
        {
            Dictionary<string, string> retdict = new Dictionary<string, string>();
            
            string[] synonyms;
            foreach (string s in customerValues)
            {
                synonyms = itemRate.ConvertSignatureAdult.Split(';');
                for (int a = 0; a < synonyms.Length; a++)
                {
                    if (s.ToLower().Trim() == synonyms[a].Trim().ToLower())
                    {                       
                        retdict.Add(s, SignatureTypes.Adult.ToString());
                    }
                }

                synonyms = itemRate.ConvertSignatureDirect.Split(';');
                for (int a = 0; a < synonyms.Length; a++)
                {
                    if (s.ToLower().Trim() == synonyms[a].Trim().ToLower())
                    {                        
                        retdict.Add(s, SignatureTypes.Direct.ToString());
                    }
                }

                synonyms = itemRate.ConvertSignatureIndirect.Split(';');
                for (int a = 0; a < synonyms.Length; a++)
                {
                    if (s.ToLower().Trim() == synonyms[a].Trim().ToLower())
                    {                        
                        retdict.Add(s, SignatureTypes.Indirect.ToString());
                    }
                }

                // ConvertSignatureNOne is the property's actual name; its matches are stored as
                // "NONE", the enum member name.
                synonyms = itemRate.ConvertSignatureNOne.Split(';');
                for (int a = 0; a < synonyms.Length; a++)
                {
                    if (s.ToLower().Trim() == synonyms[a].Trim().ToLower())
                    {                        
                        retdict.Add(s, SignatureTypes.NONE.ToString());
                    }
                }
            }

            return retdict;
        }

        /// <summary>
        /// Maps values to one of three DangerousGoodsType names through three synonym lists,
        /// checked in the order accessible, hazmat, inaccessible. This is the Rating enum named in
        /// the alias at the top of the file. A value found in more than one list throws
        /// ArgumentException.
        /// </summary>
        public Dictionary<string, string> BatchConvertDGHazMat(List<string> customerValues, MIBEVIO_BatchRateSettings itemRate)
        {
            Dictionary<string, string> retdict = new Dictionary<string, string>();
            
            string[] synonyms;
            foreach (string s in customerValues)
            {
                synonyms = itemRate.Convert_DG_Accessible.Split(';');
                for (int a = 0; a < synonyms.Length; a++)
                {
                    if (s.ToLower().Trim() == synonyms[a].Trim().ToLower())
                    {                        
                        retdict.Add(s, DangerousGoodsType.Accessible_Dangerous_Goods.ToString());
                    }
                }

                synonyms = itemRate.Convert_DG_HazMat.Split(';');
                for (int a = 0; a < synonyms.Length; a++)
                {
                    if (s.ToLower().Trim() == synonyms[a].Trim().ToLower())
                    {                        
                        retdict.Add(s, DangerousGoodsType.Hazmat.ToString());
                    }
                }

                synonyms = itemRate.Convert_DG_Inaccessible.Split(';');
                for (int a = 0; a < synonyms.Length; a++)
                {
                    if (s.ToLower().Trim() == synonyms[a].Trim().ToLower())
                    {                        
                        retdict.Add(s, DangerousGoodsType.Inaccessible_Dangerous_Goods.ToString());
                    }
                }
            }

            return retdict;
        }

        /// <summary>
        /// Maps values to a HomeDeliveryType through three synonym lists: Appointment, DateCertain,
        /// Evening. Unmatched values get no entry. A repeated value or a value shared between lists
        /// throws on Add.
        /// </summary>
        public Dictionary<string, string> BatchConvertHomeDeliveryType(List<string> customerValues, MIBEVIO_BatchRateSettings itemRate)
        {
            Dictionary<string, string> retdict = new Dictionary<string, string>();
            
            string[] synonyms;
            foreach (string s in customerValues)
            {
                synonyms = itemRate.Convert_HomeDelivery_Appointment.Split(';');
                for (int a = 0; a < synonyms.Length; a++)
                {
                    if (s.ToLower().Trim() == synonyms[a].Trim().ToLower())
                    {                        
                        retdict.Add(s, HomeDeliveryType.Appointment.ToString());
                    }
                }

                synonyms = itemRate.Convert_HomeDelivery_DateCertain.Split(';');
                for (int a = 0; a < synonyms.Length; a++)
                {
                    if (s.ToLower().Trim() == synonyms[a].Trim().ToLower())
                    {                        
                        retdict.Add(s, HomeDeliveryType.DateCertain.ToString());
                    }
                }

                synonyms = itemRate.Convert_HomeDelivery_Evening.Split(';');
                for (int a = 0; a < synonyms.Length; a++)
                {
                    if (s.ToLower().Trim() == synonyms[a].Trim().ToLower())
                    {                        
                        retdict.Add(s, HomeDeliveryType.Evening.ToString());
                    }
                }
            }

            return retdict;
        }

        /// <summary>
        /// Maps values to a ReturnType through three synonym lists. Matches on the printed-label
        /// list are stored as "Print", the enum member name, not "PrintedLabel".
        /// </summary>
        public Dictionary<string, string> BatchConvertReturnShipmentType(List<string> customerValues, MIBEVIO_BatchRateSettings itemRate)
        {
            Dictionary<string, string> retdict = new Dictionary<string, string>();
            
            string[] synonyms;
            foreach (string s in customerValues)
            {
                synonyms = itemRate.Convert_ReturnShipment_EmailLabel.Split(';');
                for (int a = 0; a < synonyms.Length; a++)
                {
                    if (s.ToLower().Trim() == synonyms[a].Trim().ToLower())
                    {                        
                        retdict.Add(s, ReturnType.EmailLabel.ToString());
                    }
                }

                synonyms = itemRate.Convert_ReturnShipment_PrintedLabel.Split(';');
                for (int a = 0; a < synonyms.Length; a++)
                {
                    if (s.ToLower().Trim() == synonyms[a].Trim().ToLower())
                    {                        
                        retdict.Add(s, ReturnType.Print.ToString());
                    }
                }

                synonyms = itemRate.Convert_ReturnShipment_ReturnTag.Split(';');
                for (int a = 0; a < synonyms.Length; a++)
                {
                    if (s.ToLower().Trim() == synonyms[a].Trim().ToLower())
                    {                        
                        retdict.Add(s, ReturnType.ReturnTag.ToString());
                    }
                }
            }

            return retdict;
        }

        /// <summary>
        /// Yes/no flag: values in Convert_SaturdayDelivery become "True" and all others are
        /// omitted. It behaves like BatchConvertBool given that setting string.
        /// </summary>
        public Dictionary<string, string> BatchConvertSaturdayDelivery(List<string> customerValues, MIBEVIO_BatchRateSettings itemRate)
        {
            Dictionary<string, string> retdict = new Dictionary<string, string>();
            
            string[] synonyms;
            foreach (string s in customerValues)
            {
                synonyms = itemRate.Convert_SaturdayDelivery.Split(';');
                for (int a = 0; a < synonyms.Length; a++)
                {
                    if (s.ToLower().Trim() == synonyms[a].Trim().ToLower())
                    {                        
                        retdict.Add(s, "True");
                    }
                }
            }

            return retdict;
        }

        /// <summary>
        /// Same flag pattern as Saturday delivery, driven by DryIceConvert. Matches become "True"
        /// and everything else is absent from the result.
        /// </summary>
        public Dictionary<string, string> BatchConvertDryIce(List<string> customerValues, MIBEVIO_BatchRateSettings itemRate)
        {
            Dictionary<string, string> retdict = new Dictionary<string, string>();
            
            string[] synonyms;
            foreach (string s in customerValues)
            {
                synonyms = itemRate.DryIceConvert.Split(';');
                for (int a = 0; a < synonyms.Length; a++)
                {
                    if (s.ToLower().Trim() == synonyms[a].Trim().ToLower())
                    {                        
                        retdict.Add(s, "True");
                    }
                }
            }

            return retdict;
        }

        /// <summary>
        /// Maps values to one of four BrokerType names. The plain and non-resident-importer
        /// variants have separate synonym lists, so a synonym placed in both lists of a pair throws
        /// ArgumentException rather than picking one.
        /// </summary>
        public Dictionary<string, string> BatchConvertBrokerSelect(List<string> customerValues, MIBEVIO_BatchRateSettings itemRate)
        {
            Dictionary<string, string> retdict = new Dictionary<string, string>();
            
            string[] synonyms;
            foreach (string s in customerValues)
            {
                synonyms = itemRate.Convert_Broker_Inclusive.Split(';');
                for (int a = 0; a < synonyms.Length; a++)
                {
                    if (s.ToLower().Trim() == synonyms[a].Trim().ToLower())
                    {                        
                        retdict.Add(s, BrokerType.Broker_Inclusive.ToString());
                    }
                }

                synonyms = itemRate.Convert_Broker_Inclusive_Non_Resident_Importer.Split(';');
                for (int a = 0; a < synonyms.Length; a++)
                {
                    if (s.ToLower().Trim() == synonyms[a].Trim().ToLower())
                    {                        
                        retdict.Add(s, BrokerType.Broker_Inclusive_Non_Resident_Importer.ToString());
                    }
                }

                synonyms = itemRate.Convert_Broker_Select.Split(';');
                for (int a = 0; a < synonyms.Length; a++)
                {
                    if (s.ToLower().Trim() == synonyms[a].Trim().ToLower())
                    {                        
                        retdict.Add(s, BrokerType.Broker_Select.ToString());
                    }
                }

                synonyms = itemRate.Convert_Broker_Select_Non_Resident_Importer.Split(';');
                for (int a = 0; a < synonyms.Length; a++)
                {
                    if (s.ToLower().Trim() == synonyms[a].Trim().ToLower())
                    {                        
                        retdict.Add(s, BrokerType.Broker_Select_Non_Resident_Importer.ToString());
                    }
                }
            }

            return retdict;
        }

        /// <summary>
        /// Maps values to three-letter LTLPackaging codes. The skid list maps to PAL and the
        /// cartons list to CTN, so the stored code is the enum member name, not the list name.
        /// Unmatched values get no entry.
        /// </summary>
        public Dictionary<string, string> BatchConvertLTLPackageType(List<string> customerValues, MIBEVIO_BatchRateSettings itemRate)
        {
            Dictionary<string, string> retdict = new Dictionary<string, string>();
           
            string[] synonyms;
            foreach (string s in customerValues)
            {
                synonyms = itemRate.ConvertLTLSkidTypeBundle.Split(';');
                for (int a = 0; a < synonyms.Length; a++)
                {
                    if (s.ToLower().Trim() == synonyms[a].Trim().ToLower())
                    {                        
                        retdict.Add(s, LTLPackaging.BDL.ToString());
                    }
                }

                synonyms = itemRate.ConvertLTLSkidTypeCartons.Split(';');
                for (int a = 0; a < synonyms.Length; a++)
                {
                    if (s.ToLower().Trim() == synonyms[a].Trim().ToLower())
                    {                        
                        retdict.Add(s, LTLPackaging.CTN.ToString());
                    }
                }

                synonyms = itemRate.ConvertLTLSkidTypeCrate.Split(';');
                for (int a = 0; a < synonyms.Length; a++)
                {
                    if (s.ToLower().Trim() == synonyms[a].Trim().ToLower())
                    {                        
                        retdict.Add(s, LTLPackaging.CRT.ToString());
                    }
                }

                synonyms = itemRate.ConvertLTLSkidTypeDrum.Split(';');
                for (int a = 0; a < synonyms.Length; a++)
                {
                    if (s.ToLower().Trim() == synonyms[a].Trim().ToLower())
                    {                        
                        retdict.Add(s, LTLPackaging.DRM.ToString());
                    }
                }

                synonyms = itemRate.ConvertLTLSkidTypeOther.Split(';');
                for (int a = 0; a < synonyms.Length; a++)
                {
                    if (s.ToLower().Trim() == synonyms[a].Trim().ToLower())
                    {                        
                        retdict.Add(s, LTLPackaging.OTH.ToString());
                    }
                }

                synonyms = itemRate.ConvertLTLSkidTypeSkid.Split(';');
                for (int a = 0; a < synonyms.Length; a++)
                {
                    if (s.ToLower().Trim() == synonyms[a].Trim().ToLower())
                    {                        
                        retdict.Add(s, LTLPackaging.PAL.ToString());
                    }
                }
            }

            return retdict;
        }

        /// <summary>
        /// Maps values to Collect or Prepaid. A value in neither list is omitted, so callers cannot
        /// tell "no match" from "column not present" by the result alone.
        /// </summary>
        public Dictionary<string, string> BatchConvertLTLPaymentType(List<string> customerValues, MIBEVIO_BatchRateSettings itemRate)
        {
            Dictionary<string, string> retdict = new Dictionary<string, string>();
            
            string[] synonyms;
            foreach (string s in customerValues)
            {
                synonyms = itemRate.ConvertLTLPaymentTypeCollect.Split(';');
                for (int a = 0; a < synonyms.Length; a++)
                {
                    if (s.ToLower().Trim() == synonyms[a].Trim().ToLower())
                    {                        
                        retdict.Add(s, PaymentTypesLTL.Collect.ToString());
                    }
                }

                synonyms = itemRate.ConvertLTLPaymentTypePrepaid.Split(';');
                for (int a = 0; a < synonyms.Length; a++)
                {
                    if (s.ToLower().Trim() == synonyms[a].Trim().ToLower())
                    {                        
                        retdict.Add(s, PaymentTypesLTL.Prepaid.ToString());
                    }
                }
            }

            return retdict;
        }

        /// <summary>
        /// Maps values to the freight payor role: Shipper, Consignee or ThirdParty. Lists are
        /// checked in that order, and a value shared between lists throws on the second Add.
        /// </summary>
        public Dictionary<string, string> BatchConvertLTLRole(List<string> customerValues, MIBEVIO_BatchRateSettings itemRate)
        {
            Dictionary<string, string> retdict = new Dictionary<string, string>();
            
            string[] synonyms;
            foreach (string s in customerValues)
            {
                synonyms = itemRate.ConvertLTLRoleShipper.Split(';');
                for (int a = 0; a < synonyms.Length; a++)
                {
                    if (s.ToLower().Trim() == synonyms[a].Trim().ToLower())
                    {                        
                        retdict.Add(s, FreightPayorRoleType.Shipper.ToString());
                    }
                }

                synonyms = itemRate.ConvertLTLRoleConsignee.Split(';');
                for (int a = 0; a < synonyms.Length; a++)
                {
                    if (s.ToLower().Trim() == synonyms[a].Trim().ToLower())
                    {                        
                        retdict.Add(s, FreightPayorRoleType.Consignee.ToString());
                    }
                }

                synonyms = itemRate.ConvertLTLRoleThirdParty.Split(';');
                for (int a = 0; a < synonyms.Length; a++)
                {
                    if (s.ToLower().Trim() == synonyms[a].Trim().ToLower())
                    {                        
                        retdict.Add(s, FreightPayorRoleType.ThirdParty.ToString());
                    }
                }
            }

            return retdict;
        }

        /// <summary>
        /// Unlike the synonym converters, this uses no settings. Every value gets an entry built by
        /// string rules, with no trimming or case change. Keys are the underscored form, not the
        /// original value, so a lookup with "92.5" must use "92_5". Inputs "92.5" and "92_5"
        /// collapse to the same key and throw ArgumentException.
        /// </summary>
        public Dictionary<string, string> BatchConvertLTLClass(List<string> customerValues, MIBEVIO_BatchRateSettings itemRate)
        {
            Dictionary<string, string> retdict = new Dictionary<string, string>();
            // Holds the underscored forms in input order. Duplicates are kept here and only fail
            // later at Add.
            List<string> list = new List<string>();

            //replaces the period with an underscore for the lookup
            string s = string.Empty;
            foreach (string k in customerValues)
            {
                if (k.Contains("."))
                {
                    s = k.Replace(".", "_");
                }
                else
                    s = k;
                // Values without a period pass through unchanged, so "100" stays "100".
                list.Add(s);
            }

            //checks for 2 digit numeric number then adds a "0" in front 
            foreach (string t in list)
            {
                // Special-cases the two half classes so each written form maps to the same code.
                // For example "77", "077", "77.5" and "077.5" all give "CLASS_077_5", and likewise
                // for 92. A bare "77" gains both the leading zero and the "_5" suffix.
                if (t == "77" || t == "92")
                    retdict.Add(t, "CLASS_0" + t + "_5");
                else if (t == "077" || t == "092")
                    retdict.Add(t, "CLASS_" + t + "_5");
                else if (t == "77_5" || t == "92_5")
                    retdict.Add(t, "CLASS_0" + t);
                else if (t == "077_5" || t == "092_5")
                    retdict.Add(t, "CLASS_" + t);
                else
                {
                    // Otherwise length alone decides: "100" (three characters) gives "CLASS_100".
                    // "55" gives "CLASS_055", and "92_5" never reaches here. The rule does not
                    // check that the text is numeric.
                    if (t.Length == 3)
                    {
                        retdict.Add(t, "CLASS_" + t);
                    }
                    else
                        retdict.Add(t, "CLASS_0" + t);
                }
            }

            return retdict;
        }

        /// <summary>
        /// General yes/no converter over a semicolon-separated synonym string passed directly, for
        /// settings that have no dedicated method. Matches become "True" and others are omitted. A
        /// null convert_LTLString throws NullReferenceException once customerValues is non-empty.
        /// </summary>
        public Dictionary<string, string> BatchConvertBool(List<string> customerValues, string convert_LTLString)
        {
            Dictionary<string, string> retdict = new Dictionary<string, string>();
            
            string[] synonyms;
            foreach (string s in customerValues)
            {
                // The split sits inside the loop, so an empty customerValues never touches
                // convert_LTLString and returns an empty dictionary even when it is null.
                synonyms = convert_LTLString.Split(';');
                for (int a = 0; a < synonyms.Length; a++)
                {
                    if (s.ToLower().Trim() == synonyms[a].Trim().ToLower())
                    {                        
                        retdict.Add(s, "True");
                    }
                }
            }            

            return retdict;
        }

        /// <summary>
        /// Overload for transit settings. It behaves the same as the rate-settings version but
        /// reads ResidentialConversion, and the compiler picks it by the type of the second
        /// argument.
        /// </summary>
        public Dictionary<string, string> BatchConvertResidential(List<string> customerValues, MIBEVIO_BatchTransitSettings itemTransit)
        {
            Dictionary<string, string> retdict = new Dictionary<string, string>();

            // Split before the loop, so a null ResidentialConversion throws even when
            // customerValues is empty, unlike BatchConvertBool.
            string[] synonyms = itemTransit.ResidentialConversion.Split(';');
            foreach (string s in customerValues)
            {
                for (int j = 0; j < synonyms.Length; j++)
                {
                    if (s.ToLower().Trim() == synonyms[j].Trim().ToLower())
                    {
                        retdict.Add(s, "True");
                    }
                }
            }

            return retdict;
        }

    }
}
