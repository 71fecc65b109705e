#region using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;

#endregion

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// A wrapper around a list of Commodity with totals for weight and customs value. Items hands
    /// out the live list, while its setter copies from the list it is given.
    /// </summary>
    [Serializable()]
    public class Commodities:ICloneable 
    {
        List<Commodity> _Commodities;

        /// <summary>
        /// public list of commodities
        /// </summary>
        [FSMSProperty("FSMSCommodities")]
        [Description("Items")]
        public List<Commodity> Items
        {
            get { return _Commodities; }
            // Each incoming item is cloned, so the caller's list and its objects are never shared
            // with this collection. A null value throws once the existing items have been cleared,
            // which leaves the collection empty.
            set
            {
                //have to iterate items in case collection is in use
                _Commodities.Clear();
                foreach(Commodity C in value)
                {
                    _Commodities.Add(C.CloneObject());
                }
            }
        }

        /// <summary>
        /// Creates a copy of this object
        /// </summary>
        /// <returns>The newly created Commodities object</returns>
        public Commodities CloneObject()
        {
            // The list L is built and then never used. R is filled through its own Items getter,
            // which appends to R's live list.
            List<Commodity> L = new List<Commodity>();
            foreach (Commodity C in _Commodities)
                L.Add(C.CloneObject());
            Commodities R = new Commodities();
            //iterate collection in case in use
            foreach (Commodity C in this.Items)
            {
                R.Items.Add(C.CloneObject());
            }
            return R;
        }
        //implementing interface
        public object Clone()
        {
            return (this.CloneObject());
        }
        /// <summary>
        /// Provides the total weight of commodities included, in specified measurements
        /// </summary>
        /// <param name="t">The weight units to apply</param>
        /// <returns>The total weight for the collection of commodities contained within this object</returns>
        /// <remarks>
        /// If conversions are needed then they are applied, however, a conversion from a square unit of measure
        /// into a cubic unit of measure cannot be converted.
        /// </remarks>
        /// <seealso cref="Weights"/>
        /// <seealso cref="WeightType"/>

        public Weights TotalWeight(WeightType t)
        {
            double TotalWeight = 0;
            Weights R = new Weights();

            R.Units = t;
            try
            {
                //cycle through items and add up weights for those that match
                // the requested target weight
                //NOTE: some error checking can be done but is not necessary - up to user to make sure data is valid
                foreach (Commodity C in _Commodities)
                {
                    try
                    {
                        // Example: asking for LBS with items of 2 KGS and 3 LBS gives
                        // ConvertKGtoLBS(2) + 3.
                        switch (t)
                        {
                            case WeightType.KGS:
                                switch (C.ItemWeight.Units)
                                {
                                    case WeightType.KGS:
                                        TotalWeight += C.ItemWeight.Weight;
                                        break;
                                    case WeightType.LBS:
                                        TotalWeight += Weight_Conversions.ConvertLBStoKG(C.ItemWeight.Weight);
                                        break;
                                }
                                break;
                            case WeightType.LBS:
                                switch (C.ItemWeight.Units)
                                {
                                    case WeightType.KGS:
                                        TotalWeight += Weight_Conversions.ConvertKGtoLBS(C.ItemWeight.Weight);
                                        break;
                                    case WeightType.LBS:
                                        TotalWeight += C.ItemWeight.Weight;
                                        break;

                                }
                                break;
                        }
                    }
                    catch (Exception)
                    {
                    }

                }
            }
            catch (Exception)
            {
            }
            R.Weight = TotalWeight;
            return (R);
        }


        /// <summary>
        /// Total count of Commodities included in collection
        /// </summary>
        public int TotalCommodityCount
        {
            get { return this.Count; }
        }

        /// <summary>
        /// Provides the total value of commodities if the charges are using the same currency type.
        /// </summary>
        public string TotalCommodityValue
        {
            get
            {
                string strret = "";
                //check for matching currencies find total value
                try
                {
                    CurrencyOptions CO = _Commodities[0].CustomsValue.Currency;
                    decimal totals;
                    totals = 0;
                    foreach (Commodity C in _Commodities)
                    {
                        // The first mismatch returns at once, so no partial total is ever shown.
                        if (CO != C.CustomsValue.Currency)
                        {
                            return ("Currencies do not match.");
                        }
                        else
                        {
                            totals += C.CustomsValue.Amount;
                        }
                    }
                    // The ".00" format drops a leading zero, so 0.5 becomes ".50" and 12.5 becomes
                    // "12.50".
                    strret = totals.ToString(".00") + " " + CO.ToString();
                }
                catch (Exception)
                {
                    strret = "0 USD";
                }
                return strret;
            }
        }

        /// <summary>
        /// Provides the total value amount of commodities, without checking their currency types.
        /// </summary>
        public decimal TotalCommodityValueAmount
        {
            get
            {
                decimal totals;
                totals = 0;

                foreach (Commodity C in _Commodities)
                {
                    totals += C.CustomsValue.Amount;
                }
                return totals;
            }
        }
        public Commodities()
        {
            _Commodities = new List<Commodity>();
        }
        /// <summary>
        /// number or commodities in collection
        /// </summary>
        public int Count
        {
            get { return _Commodities.Count; }
        }

        /// <summary>
        /// add a Commodity to the collection
        /// </summary>
        /// <param name="c">The Commodity to Add</param>
        public void Add(Commodity c)
        {
            _Commodities.Add(c);
        }

        /// <summary>
        /// remove a Commodity from the collection
        /// </summary>
        /// <param name="c">The commodity to remove</param>
        public void Remove(Commodity c)
        {
            _Commodities.Remove(c);
        }

        /// <summary>
        /// Removes all commodities from the collection
        /// </summary>
        public void Clear()
        {
            _Commodities.Clear();
        }

        /// <summary>
        /// Removes the specified commodity from collection based on it's ID
        /// </summary>
        /// <param name="strID">The ID of the commodity to remove</param>
        public void Remove(string strID)
        {
            _Commodities.Remove(_Commodities.Find(e => e.ID == strID));
        }

        /// <summary>
        /// Returns a string representation of this object
        /// </summary>
        /// <returns></returns>
        public override String ToString()
        {
            string str = "Commodities Collection\n";
            foreach (Commodity C in _Commodities)
            {
                str += C.ToString() + "\n";
            }
            return str;

        }
    }
}
