/*
 * Holds an ordered list of LogicItem conditions and evaluates them against a DataRow or any
 * object. Each item's JoinCondition decides how its result combines with the next item's result.
 * There is no precedence: results fold strictly left to right. Clone copies through XML, ToString
 * joins the item texts, and TrueReturnDataColumn is only carried along here.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using PriraVik.DataHelper.ImportTemplate;
using System.IO;
using System.Xml.Serialization;

namespace PriraVik.DataHelper.Translation
{
    /// <summary>
    /// An object that holds the logic items for a data base join.
    /// </summary>
    [Serializable]
    public class LogicCombinedStatement
    {
        /// <summary>
        /// False for a null or empty list.
        /// </summary>
        public bool Populated
        {
            get
            {
                if(this.Items == null)
                {
                    return false;
                }
                if(this.Items.Count<1)
                {
                    return false;
                }
                return true;
            }
        }

        public LogicCombinedStatement Clone()
        {
            // If the XML round trip fails, this fresh empty statement is returned instead, so
            // Clone never throws from serialization.
            LogicCombinedStatement l = new LogicCombinedStatement();

            try
            {
                // Copies by writing this statement to XML and reading it back, so only members
                // that XmlSerializer handles are carried over.
                StringBuilder sb = new StringBuilder();
                using (StringWriter textWriter = new StringWriter(sb))
                {
                    Type t = typeof(LogicCombinedStatement);

                    XmlSerializer Serializer = new XmlSerializer(t);
                    Serializer.Serialize(textWriter, this);
                }

                using (StringReader sr = new StringReader(sb.ToString()))
                {
                    Type t = typeof(LogicCombinedStatement);

                    XmlSerializer Serializer = new XmlSerializer(t);
                    l = (LogicCombinedStatement)Serializer.Deserialize(sr);
                }
            }
            catch (Exception)
            {

            } 

            // The copy always gets a new UniqueID, so it never shares one with its source.
            l.UniqueID = Guid.NewGuid().ToString();

            return l;
        }

        public string UniqueID { get; set; }

        /// <summary>
        /// List of items that will be evaluted.
        /// </summary>
        public List<LogicItem> Items { get; set; }

        /// <summary>
        /// Used if the combined statements selects best choice.
        /// </summary>
        public ImportMapping TrueReturnDataColumn { get; set; }

        /// <summary>
        /// Sets UP.
        /// </summary>
        public LogicCombinedStatement()
        {
            // Items starts empty, so Evaluate returns false until items are added.
            this.Items = new List<LogicItem>();
            this.TrueReturnDataColumn = new ImportMapping();
            UniqueID = Guid.NewGuid().ToString();
        }

        public override string ToString()
        {
            string returnValue = "";

            // Each item's text ends with its join keyword when it has one, so the last item's
            // trailing keyword is cut off below.
            foreach (LogicItem item in  this.Items)
            {
                returnValue += item.ToString() + "\n";
            }
            returnValue = returnValue.Trim();
            // The check is case-insensitive because of ToUpper.
            if (returnValue.ToUpper().EndsWith("AND"))
            {
                returnValue = returnValue.Substring(0, returnValue.Length - 3);
            }
            else if (returnValue.ToUpper().EndsWith("OR"))
            {
                returnValue = returnValue.Substring(0, returnValue.Length - 3);
            }
            else if (returnValue.ToUpper().EndsWith("NONE"))
            {
                returnValue = returnValue.Substring(0, returnValue.Length - 4);
            }

            return returnValue;
        }

        /// <summary>
        /// Evalutes the datarow for the logic to determine if the outstring will be returned or the default
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        public bool Evaluate(System.Data.DataRow row, List<CustomTranslation> scripts, List<SavedTranslation> saved)
        {
            bool triggerReturn = false;
            // Null script and saved lists are replaced by empty ones so items can pass them on
            // without null checks.
            if(scripts == null)
            {
                scripts = new List<CustomTranslation>();
            }
            if(saved == null)
            {
                saved = new List<SavedTranslation>();
            }

            if(this.Items == null || this.Items.Count == 0)
            {
                return false;
            }
            if(this.Items.Count == 0)
            {
                return this.Items[0].Evaluate(row, scripts, saved);
            }

            // The join of item i decides how item i+1 is combined. With A joined And, B joined Or
            // and C last, the result is (A and B) or C; A Or B And C gives (A or B) and C.
            triggerReturn = this.Items[0].Evaluate(row, scripts, saved);
            JoinOperation lastOperation = this.Items[0].JoinCondition;

            //there is more than one logic
            for(int i = 1; i <  this.Items.Count; i++)
            {
                // Every item is evaluated even after the result is settled, so an exception from
                // any item, such as its null-value check, still surfaces.
                bool evaluted = this.Items[i].Evaluate(row, scripts, saved);

                switch(lastOperation)
                {
                    case JoinOperation.And:
                        {
                            triggerReturn = triggerReturn && evaluted;
                            break;
                        }
                    case JoinOperation.Or:
                        {
                            triggerReturn = triggerReturn || evaluted;
                            break;
                        }
                    case JoinOperation.None:
                        {
                            // None discards the result so far, and the fold restarts from this
                            // item.
                            triggerReturn = evaluted;
                            break;
                        }
                }
                // The last item's own JoinCondition is never used.
                lastOperation = this.Items[i].JoinCondition;  
            }

            return triggerReturn;

        }

        /// <summary>
        /// Evalutes the o object for the logic to determine if the outstring will be returned or the default
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public bool Evaluate(object o, List<CustomTranslation> scripts, List<SavedTranslation> saved)
        {
            // Same left-to-right folding as the DataRow overload, calling each item's object-based
            // Evaluate instead.
            bool triggerReturn = false;

            if (scripts == null)
            {
                scripts = new List<CustomTranslation>();
            }
            if (saved == null)
            {
                saved = new List<SavedTranslation>();
            }


            if (this.Items == null || this.Items.Count == 0)
            {
                return false;
            }
            if (this.Items.Count == 0)
            {
                return this.Items[0].Evaluate(o, scripts, saved);
            }

            triggerReturn = this.Items[0].Evaluate(o, scripts, saved);
            JoinOperation lastOperation = this.Items[0].JoinCondition;


            //there is more than one logic
            for (int i = 1; i < this.Items.Count; i++)
            {
                bool evaluted = this.Items[i].Evaluate(o, scripts, saved);

                switch (lastOperation)
                {
                    case JoinOperation.And:
                        {
                            triggerReturn = triggerReturn && evaluted;
                            break;
                        }
                    case JoinOperation.Or:
                        {
                            triggerReturn = triggerReturn || evaluted;
                            break;
                        }
                    case JoinOperation.None:
                        {
                            triggerReturn = evaluted;
                            break;
                        }
                }
                lastOperation = this.Items[i].JoinCondition;
            }

            return triggerReturn;

        }
    }
}
