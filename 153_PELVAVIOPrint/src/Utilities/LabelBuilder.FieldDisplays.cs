using System;
using System.Linq;
using System.Text;
using System.Reflection;
using PELVAVIO.Shipping.BusinessObjects.Print;
using PELVAVIO.Shipping.BusinessObjects.Print.Template;
using PELVAVIO.Print.Models.Belrono;
using Unity;
using System.Xml.Serialization;

namespace PELVAVIO.Print.Utilities
{
    internal partial class LabelBuilder
    {

        #region Private Method
        /// <summary>
        /// Gets the value of a template text field from an object
        /// </summary>
        /// <param name="o">Object to read the value from</param>
        /// <param name="v">Template text value holding the property path</param>
        /// <returns>The property value as string</returns>
        private string GetPropertyValueFromObject(object o, TemplateTextValue v)
        {
            // Stays null when a lookup in one of the three path branches finds nothing, so callers
            // can get null rather than an empty string.
            string _ReturnValue = null;

            // The "]." form has to be tested before the plain "." form, because an indexed path
            // such as "items[2].name" also contains a dot and would otherwise be read as a
            // two-level property path.
            if (v.Value.Contains("]."))
            {
                string propertyName = v.Value.Split(Convert.ToChar("["))[0];
                object _propertyObject = _Reflection.GetPropertyFromObjectByXmlElementAttributeValue(o, propertyName);
                if (_propertyObject != null)
                {
                    string fieldLabel = v.Value.Split(Convert.ToChar("."))[1];
                    // Takes the text between the first "[" and the first "]" as the index. For
                    // example, "items[2].name" gives "2".
                    string index = v.Value.Substring(v.Value.IndexOf('[') + 1, v.Value.IndexOf(']') - v.Value.IndexOf('[') - 1);
                    // Convert.ToInt32 throws if what is left after stripping is not a whole
                    // number.
                    _propertyObject = _Reflection.GetPropertyValueFromListObjectByIndex(_propertyObject, Convert.ToInt32(index), fieldLabel);
                    if (_propertyObject != null)
                        _ReturnValue += _propertyObject.ToString();
                }

            }
            else
                if (v.Value.Contains("."))
                {
                    object _propertyObject = _Reflection.GetPropertyFromObjectByXmlElementAttributeValue(o, v.Value.Split(Convert.ToChar("."))[0]);
                    if (_propertyObject != null)
                    {
                        _propertyObject = _Reflection.GetPropertyValueFromObjectByXmlElementAttributeValue(_propertyObject, v.Value.Split(Convert.ToChar("."))[1]);
                        if (_propertyObject != null)
                            _ReturnValue += _propertyObject.ToString();
                    }
                }
                else
                    if (v.Value.Contains("["))
                    {
                        string propertyName = v.Value.Split(Convert.ToChar("["))[0];
                        object _propertyObject = _Reflection.GetPropertyFromObjectByXmlElementAttributeValue(o, propertyName);

                        if (_propertyObject != null)
                        {
                            string index = v.Value.Replace(propertyName, "").Replace("[", "").Replace("]", "");
                            _propertyObject = _Reflection.GetPropertyValueFromListObjectByIndex(_propertyObject, Convert.ToInt32(index), "");
                            if (_propertyObject != null)
                                _ReturnValue += _propertyObject.ToString();
                        }
                    }
                    else
                        _ReturnValue += _Reflection.GetPropertyValueFromObjectByXmlElementAttributeValue(o, v.Value);

            return _ReturnValue;


        }
        #endregion

        #region Public Method

        /// <summary>
        /// Gets the market display value for a given shipment ( if available)
        /// </summary>
        /// <param name="myObject">Shipment containing market display information</param>
        /// <returns>string</returns>
        public string[] GetMarketDisplay(PELVAVIO.Print.Models.Belrono.labelResponseConsignment myObject)
        {
            // Every getter returns a two-entry array: entry 0 is the text to print and entry 1 is
            // the print instruction ("yes", "highlighted" or "no", or the instruction as received
            // where noted).
            string[] s = new string[2];

            if (myObject.consignmentLabelData.marketDisplay != null)
            {
                // Empty and missing instructions both become "", which takes the "no" branch
                // below. Comparisons are made on the lower-cased form, so "YES" and "Highlighted"
                // are also accepted.
                string renderInstructions = (myObject.consignmentLabelData.marketDisplay.renderInstructions != null && myObject.consignmentLabelData.marketDisplay.renderInstructions != "") ?
                    myObject.consignmentLabelData.marketDisplay.renderInstructions.ToLower() : "";

                // The single "|" evaluates both comparisons. With bool operands the result is the
                // same as "||".
                if (renderInstructions == "yes" | renderInstructions == "highlighted")
                {
                    string sMarketDisplayValue = (myObject.consignmentLabelData.marketDisplay.Value != null && myObject.consignmentLabelData.marketDisplay.Value != "") ?
                        myObject.consignmentLabelData.marketDisplay.Value.ToUpper() : "";
                    s[0] = sMarketDisplayValue;
                    s[1] = renderInstructions;
                }
                else
                {
                    s[0] = "";
                    s[1] = "no";
                }
            }
            else
            {
                s[0] = "";
                s[1] = "no";
            }

            return s;
        }

        /// <summary>
        /// Gets the transport display value for a given shipment
        /// </summary>
        /// <param name="myObject">Shipment containing transport display information</param>
        /// <returns>string</returns>
        public string[] GetTransportDisplay(PELVAVIO.Print.Models.Belrono.labelResponseConsignment myObject)
        {
            string[] s = new string[2];

            if (myObject.consignmentLabelData.transportDisplay != null)
            {
                string renderInstructions = (myObject.consignmentLabelData.transportDisplay.renderInstructions != null && myObject.consignmentLabelData.transportDisplay.renderInstructions != "") ?
                   myObject.consignmentLabelData.transportDisplay.renderInstructions.ToLower() : "";

                string sText = (myObject.consignmentLabelData.transportDisplay.Value != null && myObject.consignmentLabelData.transportDisplay.Value != "") ?
                    myObject.consignmentLabelData.transportDisplay.Value.ToUpper() : "";

                if (renderInstructions == "yes" | renderInstructions == "highlighted")
                {
                    // Transport text shares a line with the market text. When market text is
                    // present, the transport text gets a "/ " prefix, so market "ABC" and
                    // transport "XYZ" print as "ABC" then "/ XYZ".
                    string[] sMarketDiaplay = GetMarketDisplay(myObject);

                    if (sMarketDiaplay[0].Trim() != "")
                    {
                        s[0] = "/ " + sText;
                        s[1] = renderInstructions;
                    }
                    else
                    {
                        s[0] = sText;
                        s[1] = renderInstructions;
                    }

                }
                else
                {
                    s[0] = "";
                    s[1] = "no";
                }

            }
            else
            {
                s[0] = "";
                s[1] = "no";
            }

            return s;
        }

        /// <summary>
        /// Gets the hazardous indicator for a given shipment
        /// </summary>
        /// <param name="myObject">Shipment containing option information</param>
        /// <returns>string</returns>
        public string[] GetHazardous(PELVAVIO.Print.Models.Belrono.labelResponseConsignment myObject)
        {
            string[] s = new string[2];

            if (myObject.consignmentLabelData.option != null)
            {
                // The break stops at the first "hz" option, so a hazardous option wins wherever it
                // sits in the list. Each non-matching option only resets the result to "no".
                for (int o = 0; o < myObject.consignmentLabelData.option.Length; o++)
                {
                    string op = myObject.consignmentLabelData.option[o].id.ToString();
                    // Matched without regard to case, so "HZ" and "hz" both count.
                    if (op.ToLower() == "hz")
                    {
                        s[0] = "HAZARDOUS";
                        s[1] = "highlighted";
                        break;
                    }
                    else
                    {
                        s[0] = "";
                        s[1] = "no";
                    }
                }
            }
            else
            {
                s[0] = "";
                s[1] = "no";
            }
            return s;
        }

        /// <summary>
        /// Gets the xrayDisplay value for a given shipment (if existing)
        /// </summary>
        /// <param name="myObject">Shipment containing xray display information</param>
        /// <returns>The value of xrayDisplay</returns>
        public string[] GetXrayDisplay(PELVAVIO.Print.Models.Belrono.labelResponseConsignment myObject)
        {
            string[] s = new string[2];

            if (myObject.consignmentLabelData.xrayDisplay != null)
            {
                string renderInstructions = (myObject.consignmentLabelData.xrayDisplay.renderInstructions != null && myObject.consignmentLabelData.xrayDisplay.renderInstructions != "") ?
                    myObject.consignmentLabelData.xrayDisplay.renderInstructions.ToLower() : "";

                string sText = (myObject.consignmentLabelData.xrayDisplay.Value != null && myObject.consignmentLabelData.xrayDisplay.Value != "") ?
                    myObject.consignmentLabelData.xrayDisplay.Value.ToUpper() : "";

                if (renderInstructions == "yes" | renderInstructions == "highlighted")
                {
                    s[0] = sText;
                    s[1] = renderInstructions;
                }
                else
                {
                    s[0] = "";
                    s[1] = "no";
                }

            }
            else
            {
                s[0] = "";
                s[1] = "no";
            }

            return s;
        }

        /// <summary>
        /// Gets the value of the free circulation display
        /// </summary>
        /// <param name="myObject">Shipment containing free circulation information</param>
        /// <returns>The value of freeCirculationDisplay</returns>
        public string[] GetFreeCirculationDisplay(PELVAVIO.Print.Models.Belrono.labelResponseConsignment myObject)
        {
            string[] s = new string[2];

            if (myObject.consignmentLabelData.freeCirculationDisplay != null)
            {
                string renderInstructions = (myObject.consignmentLabelData.freeCirculationDisplay.renderInstructions != null && myObject.consignmentLabelData.freeCirculationDisplay.renderInstructions != "") ?
                    myObject.consignmentLabelData.freeCirculationDisplay.renderInstructions.ToLower() : "";

                string sText = (myObject.consignmentLabelData.freeCirculationDisplay.Value != null && myObject.consignmentLabelData.freeCirculationDisplay.Value != "") ?
                    myObject.consignmentLabelData.freeCirculationDisplay.Value.ToUpper() : "";

                if (renderInstructions == "yes" | renderInstructions == "highlighted")
                {
                    s[0] = sText;
                    s[1] = renderInstructions;
                }
                else
                {
                    s[0] = "";
                    // Unlike the other display getters, a non-printing instruction is passed
                    // through as received instead of being replaced with "no".
                    s[1] = renderInstructions;
                }
            }
            else
            {
                s[0] = "";
                s[1] = "no";
            }
            return s;
        }

        /// <summary>
        /// Gets the value of the Sort Split Text (SST)
        /// </summary>
        /// <param name="myObject">Shipment containing sort split text information</param>
        /// <returns>The value of sortSplitText</returns>
        public string[] GetSortSplitText(PELVAVIO.Print.Models.Belrono.labelResponseConsignment myObject)
        {
            string[] s = new string[2];

            if (myObject.consignmentLabelData.sortSplitText != null)
            {
                string sstValue = (myObject.consignmentLabelData.sortSplitText != null && myObject.consignmentLabelData.sortSplitText != "") ?
                    myObject.consignmentLabelData.sortSplitText.ToString() : "";

                //check that it's not an Hazardous shipment
                string[] checkHaz = GetHazardous(myObject);
                // Sort split text is never printed on a hazardous shipment, even when the response
                // supplies one. This relies on GetHazardous returning exactly "HAZARDOUS".
                if (checkHaz[0] != "HAZARDOUS")
                {
                    if (myObject.consignmentLabelData.sortSplitText != "")
                    {
                        s[0] = sstValue;
                        s[1] = "yes";
                    }
                    else
                    {
                        s[0] = "";
                        s[1] = "no";
                    }
                }
                else
                {
                    s[0] = "";
                    s[1] = "no";
                }
            }
            else
            {
                s[0] = "";
                s[1] = "no";
            }
            return s;
        }

        /// <summary>
        /// Gets the value of the consignmentNumber
        /// </summary>
        /// <param name="myObject">Shipment containing the consignment number</param>
        /// <returns>The value of consignmentNumber</returns>
        public string[] GetConsignmentNumber(PELVAVIO.Print.Models.Belrono.labelResponseConsignment myObject)
        {
            string[] s = new string[2];
            s[0] = myObject.consignmentLabelData.consignmentNumber.ToString();
            s[1] = "yes";
            return s;
        }

        /// <summary>
        /// Gets the Piece number.
        /// </summary>
        /// <param name="myObject">Shipment containing Piece Number/ Total.</param>
        /// <returns>Returns the Piece no/total pieces.</returns>
        public string[] GetpieceNumber(PELVAVIO.Print.Models.Belrono.labelResponseConsignment myObject, int pieceLabelData, DocumentType myDocumentType, string Consolidation)
        {
            string[] s = new string[2];


            // Consolidation arrives as text and is compared without regard to case, so "True" and
            // "TRUE" also select the consolidated format.
            if (Consolidation.ToLower() == "true")
            {
                if (myDocumentType == DocumentType.LABELS)
                {
                    // A consolidated ETD piece prints with a total of "0", for example "3/0".
                    // Other consolidated documents print "C" instead of the total, for example
                    // "3/C".
                    s[0] = myObject.pieceLabelData[pieceLabelData].pieceNumber.ToString() + "/0";
                    s[1] = "yes";
                }
                else
                {
                    s[0] = myObject.pieceLabelData[pieceLabelData].pieceNumber.ToString() + "/C";
                    s[1] = "yes";
                }
            }
            else
            {
                // Non-consolidated pieces print as piece number over the consignment total, for
                // example "3/5".
                s[0] = myObject.pieceLabelData[pieceLabelData].pieceNumber.ToString() + "/" + myObject.consignmentLabelData.totalNumberOfPieces.ToString();
                s[1] = "yes";
            }


            return s;
        }

        /// <summary>
        /// Gets the Weight Display value.
        /// </summary>
        /// <param name="myObject">Shipment containing the piece weight.</param>
        /// <returns>Returns the Weight.</returns>
        public string[] GetweightDisplay(PELVAVIO.Print.Models.Belrono.labelResponseConsignment myObject, int pieceLabelData)
        {
            string[] s = new string[2];

            // The piece index must be within pieceLabelData. The instruction is lower-cased, and
            // for a non-printing value it is passed through rather than replaced with "no".
            string renderInstructions = myObject.pieceLabelData[pieceLabelData].weightDisplay.renderInstructions.ToLower();


            if (renderInstructions == "yes" | renderInstructions == "highlighted")
            {
                s[0] = myObject.pieceLabelData[pieceLabelData].weightDisplay.Value;
                s[1] = renderInstructions;
            }
            else
            {
                s[0] = "";
                s[1] = renderInstructions;
            }

            return s;
        }


        /// <summary>
        /// Gets the product value for a given shipment
        /// </summary>
        /// <param name="myObject">Shipment to read the product value</param>
        /// <returns>The present product value</returns>
        public string[] Getproduct(PELVAVIO.Print.Models.Belrono.labelResponseConsignment myObject)
        {
            string[] s = new string[2];

            s[0] = myObject.consignmentLabelData.product.Value.ToString();
            s[1] = "highlighted";
            return s;

        }

        /// <summary>
        /// Gets the options value for a given shipment
        /// </summary>
        /// <param name="myObject">Shipment to read the option value</param>
        /// <returns>The present option value</returns>
        public string[] Getoptions(PELVAVIO.Print.Models.Belrono.labelResponseConsignment myObject)
        {
            string[] s = new string[2];
            string op = "";
            if (myObject.consignmentLabelData.option != null)
            {
                for (int i = 0; i < myObject.consignmentLabelData.option.Length; i++)
                {
                    // Each option id is followed by a space, so ids "A" and "B" give "A B " with a
                    // trailing space. The field is highlighted even when it is empty.
                    op = op + myObject.consignmentLabelData.option[i].id.ToString() + " ";
                }

                s[0] = op;
                s[1] = "highlighted";
            }
            else
            {
                s[0] = "";
                s[1] = "highlighted";
            }
            return s;
        }

        /// <summary>
        /// Gets the originDepot value for a given shipment
        /// </summary>
        /// <param name="myObject">Shipment to read the originDepot value</param>
        /// <returns>The present originDepot value</returns>
        public string[] GetoriginDepot(PELVAVIO.Print.Models.Belrono.labelResponseConsignment myObject)
        {
            string[] s = new string[2];
            if (myObject.consignmentLabelData.originDepot != null)
            {
                if (myObject.consignmentLabelData.originDepot.depotCode != null)
                {
                    s[0] = myObject.consignmentLabelData.originDepot.depotCode.ToString();
                    s[1] = "yes";
                }
                else
                {
                    s[0] = "";
                    s[1] = "no";
                }
            }
            else
            {
                s[0] = "";
                s[1] = "no";
            }

            return s;
        }

        /// <summary>
        /// Gets the collectionDate value for a given shipment
        /// </summary>
        /// <param name="myObject">Shipment to read the collectionDate value</param>
        /// <returns>The present collectionDate value</returns>
        public string[] GetcollectionDate(PELVAVIO.Print.Models.Belrono.labelResponseConsignment myObject)
        {
            string[] s = new string[2];

            // A fixed en-US culture keeps the month abbreviation in English whatever the culture
            // of the machine.
            s[0] = myObject.consignmentLabelData.collectionDate.ToString("dd MMM yyyy", System.Globalization.CultureInfo.GetCultureInfo("en-US"));
            s[1] = "yes";
            return s;

        }

        /// <summary>
        /// Gets the pieceReference value for a given shipment
        /// </summary>
        /// <param name="myObject">Shipment to read the pieceReference value</param>
        /// <returns>The present pieceReference value</returns>
        public string[] GetpieceReference(PELVAVIO.Print.Models.Belrono.labelResponseConsignment myObject, int pieceLabelData)
        {
            string[] s = new string[2];

            s[0] = myObject.pieceLabelData[pieceLabelData].pieceReference.ToString();
            s[1] = "yes";

            return s;
        }

        /// <summary>
        /// Gets the accountNumber value for a given shipment
        /// </summary>
        /// <param name="myObject">Shipment to read the accountNumber value</param>
        /// <returns>The present accountNumber value</returns>
        public string[] GetaccountNumber(PELVAVIO.Print.Models.Belrono.labelResponseConsignment myObject, PrintedAccountType myPrintedAccountType)
        {

            string[] s = new string[2];
            // The account number is printed only when the printed account type is Sender or Payer.
            // Any other type suppresses it.
            if (myPrintedAccountType == PrintedAccountType.Sender | myPrintedAccountType == PrintedAccountType.Both)
            {
                s[0] = myObject.consignmentLabelData.account.accountNumber.ToString();
                s[1] = "yes";
            }
            else
            {
                s[0] = "";
                s[1] = "no";
            }

            return s;
        }

        /// <summary>
        /// Gets the Sender Name for a given shipment
        /// </summary>
        /// <param name="myObject">Shipment to read the senderName value</param>
        /// <returns>The present senderName value</returns>
        public string[] GetSenderName(PELVAVIO.Print.Models.Belrono.labelResponseConsignment myObject)
        {
            string[] s = new string[2];

            s[0] = myObject.consignmentLabelData.sender.name.ToString();
            s[1] = "yes";


            return s;
        }

        /// <summary>
        /// Gets the Sender Address Line1 for a given shipment
        /// </summary>
        /// <param name="myObject">Shipment to read the senderAddressLine1 value</param>
        /// <returns>The present senderAddressLine1 value</returns>
        public string[] GetSenderAddressLine1(PELVAVIO.Print.Models.Belrono.labelResponseConsignment myObject)
        {
            string[] s = new string[2];
            if (myObject.consignmentLabelData.sender.addressLine1 != null)
            {
                s[0] = myObject.consignmentLabelData.sender.addressLine1.ToString();
                s[1] = "yes";
            }
            else
            {
                s[0] = "";
                s[1] = "no";
            }


            return s;
        }

        /// <summary>
        ///Gets the Sender Address Line 2 for a given shipment
        /// </summary>
        /// <param name="myObject">Shipment to read the senderAddressLine2 value</param>
        /// <returns>The present senderAddressLine2 value</returns>
        public string[] GetSenderAddressLine2(PELVAVIO.Print.Models.Belrono.labelResponseConsignment myObject)
        {
            string[] s = new string[2];


            if (myObject.consignmentLabelData.sender.addressLine2 != null)
            {
                s[0] = myObject.consignmentLabelData.sender.addressLine2.ToString();
                s[1] = "yes";
            }
            else
            {
                s[0] = "";
                s[1] = "no";
            }




            return s;

        }

        /// <summary>
        ///Gets the Sender Town Sender Postcode for a given shipment
        /// </summary>
        /// <param name="myObject">Shipment to read the senderTown and senderPostcode values</param>
        /// <returns>The present senderTown and senderPostcode value</returns>
        public string[] GetSenderTownSenderPostcode(PELVAVIO.Print.Models.Belrono.labelResponseConsignment myObject)
        {
            string[] s = new string[2];

            if (myObject.consignmentLabelData.sender.town != null)
            {
                // Only the town is null-checked here; the postcode is appended after a single
                // space.
                s[0] = myObject.consignmentLabelData.sender.town.ToString() + " " + myObject.consignmentLabelData.sender.postcode.ToString();
                s[1] = "yes";
            }
            else
            {
                s[0] = "";
                s[1] = "no";
            }
            return s;

        }

        /// <summary>
        ///Gets the Sender Country for a given shipment
        /// </summary>
        /// <param name="myObject">Shipment to read the senderCountry value</param>
        /// <returns>The present senderCountry value</returns>
        public string[] GetSenderCountry(PELVAVIO.Print.Models.Belrono.labelResponseConsignment myObject)
        {
            string[] s = new string[2];

            s[0] = myObject.consignmentLabelData.sender.country.ToString();
            s[1] = "yes";


            return s;
        }

        /// <summary>
        ///Gets the Delivery Name for a given shipment
        /// </summary>
        /// <param name="myObject">Shipment to read the deliveryName value</param>
        /// <returns>The present deliveryName value</returns>
        public string[] GetDeliveryName(PELVAVIO.Print.Models.Belrono.labelResponseConsignment myObject)
        {
            string[] s = new string[2];

            s[0] = myObject.consignmentLabelData.delivery.name.ToString();
            s[1] = "yes";

            return s;
        }

        /// <summary>
        ///Gets the Delivery Address Line 1 for a given shipment
        /// </summary>
        /// <param name="myObject">Shipment to read the deliveryLine1 value</param>
        /// <returns>The present deliveryLine1 value</returns>
        public string[] GetDeliveryAddressLine1(PELVAVIO.Print.Models.Belrono.labelResponseConsignment myObject)
        {
            string[] s = new string[2];
            if (myObject.consignmentLabelData.delivery.addressLine1 != null)
            {
                s[0] = myObject.consignmentLabelData.delivery.addressLine1.ToString();
                s[1] = "yes";
            }
            else
            {
                s[0] = "";
                s[1] = "no";
            }
            return s;

        }

        /// <summary>
        ///Gets the Delivery Address Line 2 for a given shipment
        /// </summary>
        /// <param name="myObject">Shipment to read the deliveryLine2 value</param>
        /// <returns>The present deliveryLine2 value</returns>
        public string[] GetDeliveryAddressLine2(PELVAVIO.Print.Models.Belrono.labelResponseConsignment myObject)
        {
            string[] s = new string[2];

            if (myObject.consignmentLabelData.delivery.addressLine2 != null)
            {
                s[0] = myObject.consignmentLabelData.delivery.addressLine2.ToString();
                s[1] = "yes";
            }
            else
            {
                s[0] = "";
                s[1] = "no";
            }

            return s;

        }

        /// <summary>
        ///  Gets the Delivery Town / Delivery Postcode for a given shipment
        /// </summary>
        /// <param name="myObject">Shipment to read the deliveryTown and deliveryPostcode values</param>
        /// <returns>The present deliveryTown and deliveryPostcode value</returns>
        public string[] GetDeliveryTownDeliveryPostcode(PELVAVIO.Print.Models.Belrono.labelResponseConsignment myObject)
        {
            string[] s = new string[2];

            if (myObject.consignmentLabelData.delivery.town != null)
            {
                string p = "";
                // A missing postcode leaves the town followed by one trailing space.
                if (myObject.consignmentLabelData.delivery.postcode != null)
                {
                    p = myObject.consignmentLabelData.delivery.postcode.ToString();
                }
                s[0] = myObject.consignmentLabelData.delivery.town.ToString() + " " + p;
                s[1] = "yes";
            }
            else
            {
                s[0] = "";
                s[1] = "no";
            }

            return s;
        }

        /// <summary>
        ///Gets the Delivery Country for a given shipment
        /// </summary>
        /// <param name="myObject">Shipment to read the deliveryCountry value</param>
        /// <returns>The present deliveryCountry value</returns>
        public string[] GetDeliveryCountry(PELVAVIO.Print.Models.Belrono.labelResponseConsignment myObject)
        {
            string[] s = new string[2];

            s[0] = myObject.consignmentLabelData.delivery.country.ToString();
            s[1] = "yes";

            return s;
        }

        /// <summary>
        /// Gets the clusterCode for a given shipment
        /// </summary>
        /// <param name="myObject">Shipment to read the clusterCode value</param>
        /// <returns>The present clusterCode value</returns>
        public string[] GetclusterCode(PELVAVIO.Print.Models.Belrono.labelResponseConsignment myObject)
        {
            string[] s = new string[2];

            if (myObject.consignmentLabelData.clusterCode != null)
            {
                s[0] = myObject.consignmentLabelData.clusterCode.ToString();
                s[1] = "highlighted";
                // A cluster code that is present but blank falls back to the delivery postcode,
                // the same as a missing one. The field is always highlighted, even when it ends up
                // empty.
                if (s[0].Trim() == "")
                {
                    if (myObject.consignmentLabelData.delivery != null && myObject.consignmentLabelData.delivery.postcode != null)
                    {
                        s[0] = myObject.consignmentLabelData.delivery.postcode.ToString();
                        s[1] = "highlighted";
                    }
                    else
                    {
                        s[0] = "";
                        s[1] = "highlighted";
                    }
                }
            }
            else
            {
                if (myObject.consignmentLabelData.delivery != null && myObject.consignmentLabelData.delivery.postcode != null)
                {
                    s[0] = myObject.consignmentLabelData.delivery.postcode.ToString();
                    s[1] = "highlighted";
                }
                else
                {
                    s[0] = "";
                    s[1] = "highlighted";
                }
            }

            return s;
        }
        /// <summary>
        /// Gets the transitDepots value for a given shipment
        /// </summary>
        /// <param name="myObject">Shipment to read the depotCode,sortCellIndicator and actionDayOfWeek values</param>
        /// <param name="nTransitDepotsReq">Specifies the index of the Transit Depot to be returned</param>
        /// <returns>The present transitDepots value</returns>
        public string[] GettransitDepots(PELVAVIO.Print.Models.Belrono.labelResponseConsignment myObject, int nTransitDepotsReq)
        {
            string[] s = new string[2];

            if (myObject.consignmentLabelData.transitDepots != null)
            {
                labelResponseConsignmentConsignmentLabelDataTransitDepots transitDepotObj = myObject.consignmentLabelData.transitDepots;

                if (transitDepotObj.Items != null)
                {

                    // Get items in tansitDepotObj
                    object[] transitDepotItems = transitDepotObj.Items.ToArray();
                    // Holds one assembled entry per transit depot, up to five depots. The caller's
                    // index selects one of these.
                    string[] sb = new string[5];

                    //Loop for collecting Values
                    for (int d = 0; d < transitDepotItems.Length; d++)
                    {
                        // Loop for items in transitDepotItems
                        for (int i = 0; i < transitDepotItems[d].GetType().GetProperties().Count(); i++)
                        {
                            string name = transitDepotItems[d].GetType().GetProperties()[i].Name;
                            if (transitDepotItems[d].GetType().GetProperty(name).GetValue(transitDepotItems[d], null) != null)
                            {
                                string value = transitDepotItems[d].GetType().GetProperty(name).GetValue(transitDepotItems[d], null).ToString();
                                // Any property value longer than three characters is blanked
                                // before use, so long codes never reach the label.
                                if (value.Length > 3)
                                {
                                    value = "";
                                }
                                //Selecting Values to show on the Given Transit Depot
                                if (name == "depotCode")
                                {
                                    // Assigning the depot code replaces the whole entry. It
                                    // therefore has to be met before the sort cell and day parts
                                    // are appended, or those parts are lost.
                                    sb[d] = value;
                                }
                                else
                                {
                                    if (name == "sortCellIndicator")
                                    {
                                        object scI = transitDepotItems[d].GetType().GetProperty(name).GetValue(transitDepotItems[d], null);

                                        string scIval = "";
                                        string scIInstructions = "";

                                        PropertyInfo[] scIprop = scI.GetType().GetProperties();
                                        foreach (PropertyInfo sc in scIprop)
                                        {

                                            if (sc.Name == "renderInstructions")
                                            {
                                                scIInstructions = sc.GetValue(scI).ToString();
                                            }

                                            if (sc.Name == "Value")
                                            {
                                                scIval = sc.GetValue(scI).ToString();
                                            }



                                        }

                                        // The sort cell is appended as "-value" unless its
                                        // instruction is exactly "no", compared with case. For
                                        // example, depot "ABC", cell "2" and day "MO" build
                                        // "ABC-2-MO".
                                        if (scIInstructions != "no" && !String.IsNullOrEmpty(scIval))
                                        {
                                            sb[d] = sb[d] + "-" + scIval;
                                        }

                                    }
                                    if (name == "actionDayOfWeek")
                                    {
                                        if (name != "")
                                        {
                                            sb[d] = sb[d] + "-" + value;
                                        }
                                    }
                                }
                            }

                        }
                    }

                    // Depots that were never filled become "" instead of null, so a missing depot
                    // prints as empty text.
                    for (int i = 0; i < sb.Length; i++)
                    {
                        if (String.IsNullOrEmpty(sb[i]))
                        {
                            sb[i] = "";
                        }
                    }
                    // nTransitDepotsReq must lie between 0 and 4 to fit the five-entry buffer.
                    s[0] = sb[nTransitDepotsReq];
                    s[1] = "yes";
                }
                else
                {
                    s[0] = "";
                    // The field stays "yes" even with no transit depots; it simply prints empty
                    // text.
                    s[1] = "yes";
                }
            }
            else
            {
                s[0] = "";
                s[1] = "yes";
            }

            return s;
        }

        /// <summary>
        /// Gets the transitDepots.sortLocationCode value for a given shipment
        /// </summary>
        /// <param name="myObject">Shipment to read the transitDepot.sortLocationCode value</param>
        /// <returns>The present sortLocationCode value</returns>
        public string[] GetsortLocationCode(PELVAVIO.Print.Models.Belrono.labelResponseConsignment myObject)
        {
            string[] s = new string[2];

            //Setting Default value for slc 

            string slc = "";
            if (myObject.consignmentLabelData.transitDepots != null)
            {
                labelResponseConsignmentConsignmentLabelDataTransitDepots transitDepotObj = myObject.consignmentLabelData.transitDepots;

                if (transitDepotObj.Items != null)
                {
                    // Get items in tansitDepotObj
                    object[] transitDepotItems = transitDepotObj.Items.ToArray();
                    // Walks the depots the same way as GettransitDepots, but only the sort
                    // location code is returned here.
                    string[] sb = new string[5];

                    //Loop for collecting Values
                    for (int d = 0; d < transitDepotItems.Length; d++)
                    {
                        // Loop for items in transitDepotItems
                        for (int i = 0; i < transitDepotItems[d].GetType().GetProperties().Count(); i++)
                        {
                            string name = transitDepotItems[d].GetType().GetProperties()[i].Name;
                            if (transitDepotItems[d].GetType().GetProperty(name).GetValue(transitDepotItems[d], null) != null)
                            {
                                string value = transitDepotItems[d].GetType().GetProperty(name).GetValue(transitDepotItems[d], null).ToString();
                                if (value.Length > 3)
                                {
                                    value = "";
                                }
                                //Selecting Values to show on the Given Transit Depot
                                if (name == "depotCode")
                                {
                                    sb[d] = value;
                                }
                                else
                                {
                                    if (name == "sortCellIndicator")
                                    {
                                        object scI = transitDepotItems[d].GetType().GetProperty(name).GetValue(transitDepotItems[d], null);

                                        string scIval = "";
                                        string scIInstructions = "";

                                        PropertyInfo[] scIprop = scI.GetType().GetProperties();
                                        foreach (PropertyInfo sc in scIprop)
                                        {

                                            if (sc.Name == "renderInstructions")
                                            {
                                                scIInstructions = sc.GetValue(scI).ToString();
                                            }

                                            if (sc.Name == "Value")
                                            {
                                                scIval = sc.GetValue(scI).ToString();
                                            }



                                        }

                                        if (scIInstructions != "no" && !String.IsNullOrEmpty(scIval))
                                        {
                                            sb[d] = sb[d] + "-" + scIval;
                                        }

                                    }
                                    if (name == "sortLocationCode")
                                    {
                                        // When several depots carry a sort location code, the last
                                        // one visited wins. The three-character limit above
                                        // applies here as well.
                                        slc = value;
                                    }
                                    if (name == "actionDayOfWeek")
                                    {
                                        if (name != "")
                                        {
                                            sb[d] = sb[d] + "-" + value;
                                        }
                                    }
                                }
                            }

                        }
                    }
                    s[0] = slc;
                    s[1] = "yes";
                }
                else
                {
                    s[0] = "";
                    s[1] = "yes";
                }
            }
            else
            {
                s[0] = "";
                s[1] = "yes";
            }

            return s;
        }

        /// <summary>
        /// Gets the destinationDepot.depotCode/ destinationDepot.dueDayOfMonth value for a given shipment
        /// </summary>
        /// <param name="myObject">Shipment to read the depotCode/ dueDayOfMonth value</param>
        /// <returns>The present depotCode/ dueDayOfMonth value</returns>
        public string[] GetDDdepotCodeDDdueDayOfMonth(PELVAVIO.Print.Models.Belrono.labelResponseConsignment myObject)
        {
            string[] s = new string[2];
            if (myObject.consignmentLabelData.destinationDepot != null)
            {
                string dDdCode = ""; string dD0Day = "";
                if (myObject.consignmentLabelData.destinationDepot.depotCode != null)
                {
                    dDdCode = myObject.consignmentLabelData.destinationDepot.depotCode.ToString();



                    // The due day is read only when a depot code exists, so a day without a code
                    // yields "".
                    if (myObject.consignmentLabelData.destinationDepot.dueDayOfMonth != null)
                    {

                        dD0Day = myObject.consignmentLabelData.destinationDepot.dueDayOfMonth.ToString();

                    }
                }
                // Trim removes the separating space when the day is missing. For example, code
                // "ABC" with no day gives "ABC", not "ABC ".
                s[0] = (dDdCode + " " + dD0Day).Trim();
                s[1] = "yes";

            }
            else
            {
                s[0] = "";
                s[1] = "no";
            }

            return s;
        }

        /// <summary>
        /// Gets the barcode value for a given piece of a shipment
        /// </summary>
        /// <param name="myObject">Shipment to read the pieceLabelData value</param>
        /// <returns>The present barcode value</returns>
        public string[] Getbarcode(PELVAVIO.Print.Models.Belrono.labelResponseConsignment myObject, int pieceLabelData, DocumentType myDocumentType, PELVAVIOAccountType myPELVAVIOEntityType)
        {
            string[] s = new string[2];

            //For ETD 
            if (myDocumentType == DocumentType.LABELS)
            {
                // ETD documents use the per-piece barcode value exactly as supplied by the
                // response.
                s[0] = myObject.pieceLabelData[pieceLabelData].barcode.Value;
                s[1] = "yes";
            }
            else
            {
                switch (myPELVAVIOEntityType)
                {
                    case PELVAVIOAccountType.French_Domestic:
                        //Getting Data to Create DADL Barcode value
                        int originDepotNumeric = System.Convert.ToInt32(myObject.consignmentLabelData.originDepotNumericCode);
                        int destinationDepotNumeric = System.Convert.ToInt32(myObject.consignmentLabelData.destinationDepotNumericCode);
                        System.Text.StringBuilder sb = new System.Text.StringBuilder();

                        string DADLBarcodeVal = "";

                        if (myObject.consignmentLabelData.account != null && myObject.consignmentLabelData.account.accountNumber != null)
                        {
                            string consignmentNumber = myObject.consignmentLabelData.consignmentNumber.ToString();
                            // The piece number is the zero-based piece index plus one, so index 0
                            // prints as "001".
                            int pieceNumber = pieceLabelData + 1;
                            // The account number is filled to 10 characters with "0", as passed to
                            // FillString.
                            string accountNumber = _Utilities.FillString(myObject.consignmentLabelData.account.accountNumber.ToString(), 10, true, "0");

                            // The layout is "6", then the 3-digit origin depot, the 10-character
                            // account, the first 8 consignment characters, the 3-digit piece and
                            // the 3-digit destination depot, 28 characters in all. For example,
                            // origin 12 becomes "012".
                            sb.Append("6");
                            sb.Append(originDepotNumeric.ToString("000"));
                            sb.Append(accountNumber);
                            // The consignment number must have at least 8 characters, or Substring
                            // throws.
                            sb.Append(consignmentNumber.Substring(0, 8));
                            sb.Append(pieceNumber.ToString("000"));
                            sb.Append(destinationDepotNumeric.ToString("000"));

                            DADLBarcodeVal = sb.ToString();
                        }
                        // Without an account number, the barcode text is empty but still marked
                        // for printing.
                        s[0] = DADLBarcodeVal;
                        s[1] = "yes";
                        break;
                    default:
                        // Document types other than ETD, for any other account type, use the
                        // consignment number as the barcode text.
                        s[0] = myObject.consignmentLabelData.consignmentNumber.ToString();
                        s[1] = "yes";
                        break;
                }


            }
            return s;
        }

        /// <summary>
        /// Gets the specialInstructions value for a given shipment
        /// </summary>
        /// <param name="myObject">Shipment to read the specialInstructions value</param>
        /// <returns>The present specialInstructions value</returns>
        public string[] GetspecialInstructions(PELVAVIO.Print.Models.Belrono.labelResponseConsignment myObject)
        {
            string[] s = new string[2];


            if (myObject.consignmentLabelData.specialInstructions != null)
            {
                s[0] = myObject.consignmentLabelData.specialInstructions.ToString();
                s[1] = "yes";
            }
            else
            {
                s[0] = "";
                s[1] = "no";
            }

            return s;
        }

        /// <summary>
        /// Gets the Sender Province for a given shipment
        /// </summary>
        /// <param name="myObject">Shipment to read the senderProvince value</param>
        /// <returns>The present senderProvince value</returns>
        public string[] GetSenderProvince(PELVAVIO.Print.Models.Belrono.labelResponseConsignment myObject)
        {
            string[] s = new string[2];

            if (myObject.consignmentLabelData.sender.province != null)
            {
                s[0] = myObject.consignmentLabelData.sender.province.ToString();
                s[1] = "yes";
            }
            else
            {
                s[0] = "";
                s[1] = "no";
            }

            return s;
        }

        /// <summary>
        ///Gets the Delivery Province for a given shipment
        /// </summary>
        /// <param name="myObject">Shipment to read the deliveryProvince value</param>
        /// <returns>The present deliveryProvince value</returns>
        public string[] GetDeliveryProvince(PELVAVIO.Print.Models.Belrono.labelResponseConsignment myObject)
        {
            string[] s = new string[2];

            if (myObject.consignmentLabelData.delivery.province != null)
            {
                s[0] = myObject.consignmentLabelData.delivery.province.ToString();
                s[1] = "yes";
            }
            else
            {
                s[0] = "";
                s[1] = "no";
            }


            return s;
        }

        /// <summary>
        /// Gets the accountCountry value for a given shipment
        /// </summary>
        /// <param name="myObject">Shipment to read the accountCountry value</param>
        /// <returns>The present accountCountry value</returns>
        public string[] GetaccountCountry(PELVAVIO.Print.Models.Belrono.labelResponseConsignment myObject)
        {
            string[] s = new string[2];

            s[0] = myObject.consignmentLabelData.account.accountCountry.ToString();
            s[1] = "yes";


            return s;
        }

        /// <summary>
        /// Gets the microzone for a given shipment
        /// </summary>
        /// <param name="myObject">Shipment to read the microzone value</param>
        /// <returns>The present microzone value</returns>
        public string[] Getmicrozone(PELVAVIO.Print.Models.Belrono.labelResponseConsignment myObject)
        {
            string[] s = new string[2];

            if (myObject.consignmentLabelData.microzone != null)
            {

                // The instruction is read without a null check, so the microzone object must carry
                // one. A printed microzone is always highlighted, whichever instruction allowed
                // it.
                string renderInstructions = myObject.consignmentLabelData.microzone.renderInstructions.ToLower();
                if (renderInstructions == "yes" | renderInstructions == "highlighted")
                {
                    s[0] = myObject.consignmentLabelData.microzone.code;
                    s[1] = "highlighted";
                }
                else
                {
                    s[0] = "";
                    s[1] = renderInstructions;

                }


            }
            else
            {
                s[0] = "";
                s[1] = "no";
            }


            return s;
        }

        /// <summary>
        /// Gets the cashAmount for a given shipment
        /// </summary>
        /// <param name="myObject">Shipment to read the cashAmount value</param>
        /// <returns>The present cashAmount value</returns>
        public string[] GetcashAmount(PELVAVIO.Print.Models.Belrono.labelResponseConsignment myObject)
        {

            string[] s = new string[2];

            if (myObject.consignmentLabelData.cashAmount != null)
            {
                // As with the weight and microzone, the instruction must be non-null. A
                // non-printing instruction is passed through as received.
                string renderInstructions = myObject.consignmentLabelData.cashAmount.renderInstructions.ToLower();

                if (renderInstructions == "yes" | renderInstructions == "highlighted")
                {
                    s[0] = myObject.consignmentLabelData.cashAmount.Value;
                    s[1] = renderInstructions;
                }
                else
                {
                    s[0] = "";
                    s[1] = renderInstructions;

                }

            }
            else
            {
                s[0] = "";
                s[1] = "no";
            }


            return s;
        }

        /// <summary>
        /// Gets the bulkShipment for a given shipment
        /// </summary>
        /// <param name="myObject">Shipment to read the bulkShipment value</param>
        /// <returns>The present bulkShipment value</returns>
        public string[] GetbulkShipment(PELVAVIO.Print.Models.Belrono.labelResponseConsignment myObject)
        {
            string[] s = new string[2];

            if (myObject.consignmentLabelData.bulkShipment != null)
            {

                string renderInstructions = myObject.consignmentLabelData.bulkShipment.renderInstructions.ToLower();


                if (renderInstructions == "yes" | renderInstructions == "highlighted")
                {
                    // The bulk marker prints a fixed "P", highlighted, rather than any value from
                    // the response.
                    s[0] = "P";
                    s[1] = "highlighted";
                }
                else
                {
                    s[0] = "";
                    s[1] = renderInstructions;

                }
            }
            else
            {
                s[0] = "";
                s[1] = "no";
            }


            return s;
        }


        /// <summary>
        /// Gets the legalComments value for a given shipment
        /// </summary>
        /// <param name="myObject">Shipment to read the legalComments value</param>
        /// <returns>The present legalComments value</returns>
        public string[] GetlegalComments(PELVAVIO.Print.Models.Belrono.labelResponseConsignment myObject)
        {

            string[] s = new string[2];

            if (myObject.consignmentLabelData.legalComments != null)
            {
                s[0] = myObject.consignmentLabelData.legalComments.ToString();
                s[1] = "yes";
            }
            else
            {
                s[0] = "";
                s[1] = "no";
            }

            return s;
        }

        /// <summary>
        /// Gets the Delivery Address Line 3 for a given shipment
        /// </summary>
        /// <param name="myObject">Shipment to read the deliveryLine3 value</param>
        /// <returns>The present deliveryLine3 value</returns>
        public string[] GetDeliveryAddressLine3(PELVAVIO.Print.Models.Belrono.labelResponseConsignment myObject)
        {
            string[] s = new string[2];

            if (myObject.consignmentLabelData.delivery.addressLine3 != null)
            {
                s[0] = myObject.consignmentLabelData.delivery.addressLine3.ToString();
                s[1] = "yes";
            }
            else
            {
                s[0] = "";
                s[1] = "no";
            }

            return s;

        }

        /// <summary>
        /// Gets the InfToolBox value
        /// </summary>
        /// <param name="infoFromToolBox">Text to read the InfToolBox value</param>
        /// <returns>The present InfToolBox value</returns>
        public string[] GetinfToolBox(string infoFromToolBox)
        {
            string[] s = new string[2];

            // Surrounding whitespace is removed, so input made only of spaces prints as empty
            // text. The input must not be null.
            s[0] = infoFromToolBox.Trim();
            s[1] = "yes";

            return s;
        }




        #endregion


    }
}
