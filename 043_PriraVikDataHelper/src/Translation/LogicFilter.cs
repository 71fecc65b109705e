/*
 * Describes and evaluates row filters. LogicItem compares one source column's value, after its
 * manipulations, with either a fixed ComparisonValue or a second column. It uses a
 * LogicComparisons operator on trimmed, lower-cased text, with numeric or date ordering for the
 * range operators. LogicCombinedStatement holds a list of items and folds their results left to
 * right, where each item's JoinCondition decides how the next result is merged. Both types read a
 * DataRow through ImportMapping.Source.GetValue, and any other object through
 * ObjectsToFields.GetField with a dotted field path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PriraVik.DataHelper.ImportTemplate;
using System.Xml.Serialization;
using System.IO;
using System.Data;

namespace PriraVik.DataHelper.Translation
{
    /// <summary>
    /// An individual logic statement specific as to which data column to compare to a stippulated (static value or another data column) comparision using
    /// LogicComparisons enumeration.
    /// </summary>
    public class LogicItem
    {
        /// <summary>
        /// The source data column used as the comparison (left side of the equation)
        /// </summary>
        public DataColumn Column { get; set; }
        /// <summary>
        /// The logic join condition (if none specified then it contains a single logic condition only) 
        /// </summary>
        public JoinOperation JoinCondition { get; set; }
        /// <summary>
        /// The comparison string value to compare where the source column is the left hand side of the equation.
        /// </summary>
        public string ComparisonValue { get; set; }
        /// <summary>
        /// Unique ID of this logic item.
        /// </summary>
        public string UniqueID { get; set; }
        /// <summary>
        /// The second comparison column (right hand side of the equation) use this instead of a static comparison value if the 
        /// source is being compared to another source column vs. a single static value.
        /// </summary>
        public DataColumn ColumnComparision2 { get; set; }
        /// <summary>
        /// The logic comparison operator notated by LogicComparison enumeration.
        /// </summary>
        public LogicComparisons ComparisonOperator { get; set; }
        /// <summary>
        /// Creates a new instance of LogicItem.  By Default will have an assigned new UniqueID and all other entries
        /// will need to be provided.  You can clone an existing LogicItem or LogicCombinedStatement to get a new UniqueID.
        /// </summary>
        public LogicItem()
        {
            // No operator is set by default, and the None operator makes Evaluate(string, string)
            // return false. ColumnComparision2 is null, which selects the fixed ComparisonValue.
            // The ID keeps the Guid's hyphens.
            this.Column = new DataColumn();
            this.JoinCondition = JoinOperation.None;
            this.ComparisonValue = "";     
            this.ComparisonOperator = LogicComparisons.None;
            this.UniqueID = System.Guid.NewGuid().ToString();
            this.ColumnComparision2 = null;
        }
        /// <summary>
        /// Evaluates the logic item based on a data source object, translations (scripts) all the saved extractions.  The data 
        /// source object can be an XML document or a DataRow.  If the columns are a mapped importmapping object in the DataColumn
        /// then it will utilize the entire data source for instance of checking an item against another column or if this is
        /// part of a larger combined statement, the applicable child columns specified in the DataColumn.
        /// </summary>
        /// <param name="o">The data source (.net) of either an XML Document or Data Row</param>
        /// <param name="scripts">Any custom translations required</param>
        /// <param name="saved">Any saved extractions required</param>
        /// <returns>True or False if the evaluation passes the stipulations of the LogicItem</returns>
        public bool Evaluate(object o, List<CustomTranslation> scripts,List<SavedTranslation> saved)
        {
            // At least one right-hand side is required: a fixed value (even an empty one) or a
            // second column.
            if (this.ComparisonValue==null &&  this.ColumnComparision2==null)
            {
                throw new Exception("Null value found");
            }
            ImportMapping im = new ImportMapping();
            im.Source.MappedColumn = this.Column;

             string outputValue;
            // Column names may use '->' as a path separator and may start with it, and both forms
            // are turned into the dotted form. Example: '->Order->Total' becomes 'Order.Total'.
            string test = this.Column.SourceColumnName.Trim();
            if(test.StartsWith("->"))
            {
                test = test.Substring(2).Trim();
            }
            test = test.Replace("->", ".").Trim();
            object cVal = null;
            try
            {
                if (o is DataRow)
                {
                    var dr = (DataRow)o;
                    // A DataRow is first read by the whole normalized name. If that column is
                    // missing and the name contains '⇒', the part after the first '⇒' is tried, so
                    // 'Source⇒Amount' reads column 'Amount'. If neither matches, cVal stays null.
                    if (dr.Table.Columns.Contains(test))
                    {
                        cVal = ((DataRow)o)[test];
                    }
                    else
                    {
                        string[] splts = test.Split('⇒');
                        if (test.Contains("⇒") && splts.Length > 1)
                        {
                            if (dr.Table.Columns.Contains(splts[1]))
                            {
                                cVal = dr[splts[1]];
                            }
                        }
                    }
                }
                else
                {
                    // Any other source, such as an XmlDocument, is read by its field path.
                    cVal = ObjectsToFields.GetField(test, o);
                }
            }
            catch(Exception)
            {
                // When the lookup throws, it is retried once with the '->' separators restored. An
                // exception from the retry escapes this method.
                if(cVal==null || cVal.ToString()=="")
                {
                test = test.Replace(".", "->");
                cVal=  ObjectsToFields.GetField(test, o);
                }
            }
            // The comparison uses the column's manipulated output, not the raw value.
            outputValue = this.Column.Manipulations.Apply(cVal, scripts, saved);
            if (this.ColumnComparision2 == null)
            {
                // With no second column, the value is compared against ComparisonValue.
                return this.Evaluate(outputValue, this.ComparisonValue);
            }
            else
            {
                // The second column's name is normalized the same way and read with GetField for
                // every source type. Its value is compared as found, without manipulations.
                string test2 = this.ColumnComparision2.SourceColumnName.Trim();
                if (test2.StartsWith("->"))
                {
                    test2 = test2.Substring(2).Trim();
                }
                test2 = test2.Replace("->", ".").Trim();
   
            object cVal2 = null;
            try
            {
                cVal2 = ObjectsToFields.GetField(test2, o);
            }
            catch(Exception)
            {
                if(cVal2==null || cVal2.ToString()=="")
                {
                   test2 = test2.Replace(".", "->");
                    cVal2 = ObjectsToFields.GetField(test2, o);
                }
            }

            return this.Evaluate(outputValue, cVal2.ToString());
            }
        }
        /// <summary>
        /// Evalutes the LogicItem based on a compare output value and value to the LogicComparison enumeration operator.
        /// </summary>
        /// <param name="outputValue">Source Outputvalue to compare against another value LHS EQUALS RHS</param>
        /// <param name="value">The value in which the source column output value is being compared, usually a hard code value that is set in the LogicItem.ComparisonValue property</param>
        /// <returns>True or False if the evaluation passes or fails the LogicItem LogicComparison enumerated operator logic condition</returns>
        public bool Evaluate(string outputValue, string value = null)
        {
            // A non-null value replaces ComparisonValue, which is how the other overloads pass a
            // second column's value. The null check below still tests the properties, not this
            // argument.
            string compValue = this.ComparisonValue;
            if (value != null)
            {
                compValue = value;
            }
            if (this.ComparisonValue == null && this.ColumnComparision2 == null)
            {
                throw new Exception("Null value found");
            }
            // Both sides are trimmed and lower-cased, so text operators ignore case and
            // surrounding spaces: ' ABC ' Equal 'abc' is true. An empty comparison value makes
            // Contains, StartsWith and EndsWith true and their negations false.
            string cv = compValue.Trim().ToLower();
            outputValue = outputValue.Trim().ToLower();
            switch (this.ComparisonOperator)
            {
                case LogicComparisons.Equal:                 
                        return outputValue == cv;                
                case LogicComparisons.NotEqual:                   
                         return outputValue != cv;                   
                case LogicComparisons.Contains:
                    return outputValue.Contains(cv);                     
                case LogicComparisons.DoesntContain:                 
                            return !outputValue.Contains(cv);                
                case LogicComparisons.StartsWith:                
                            return outputValue.StartsWith(cv);              
                case LogicComparisons.DoesntStartWith:                    
                        return !outputValue.StartsWith(cv);           
                case LogicComparisons.EndsWith:               
                            return outputValue.EndsWith(cv);               
                case LogicComparisons.DoesntEndWith:                  
                           return !outputValue.EndsWith(cv);          
                // None always fails the item.
                case LogicComparisons.None:                 
                        return false;              
                default:
                // Only the ordering operators reach this point. Date comparison is used only when
                // the two values don't both parse as plain numbers but do both parse as dates;
                // otherwise the numeric check below decides.
                DateTime checkDate = DateTime.Now;
                DateTime outputDate = DateTime.Now;
                   double checkNum = 0;
                   double outputNum = 0;
                    // Numbers are told from dates without group separators, so a dotted date stays a date.
                    if (!(Double.TryParse(cv, System.Globalization.NumberStyles.Float, null, out checkNum) && Double.TryParse(outputValue, System.Globalization.NumberStyles.Float, null, out outputNum)) && DateTime.TryParse(cv,out checkDate) && DateTime.TryParse(outputValue,out outputDate))
                    {
                        switch (this.ComparisonOperator)
                        {
                            case LogicComparisons.GreaterThan:
                                return outputDate > checkDate;
                            case LogicComparisons.GreaterThanEqual:
                                return outputDate >= checkDate;
                            case LogicComparisons.LessThanEqual:
                                return outputDate <= checkDate;
                            case LogicComparisons.LessThen:
                                return outputDate < checkDate;
                        }
                    }
                   // Numeric ordering makes '10' GreaterThan '9' true, where text order would say
                   // otherwise. This parse uses the default style and the current culture, which
                   // also accept group separators. So in a culture that groups with ',', '1,000'
                   // is compared as a number here after failing the plain parse above.
                   if (Double.TryParse(cv, out checkNum) && Double.TryParse(outputValue, out outputNum))
                   {
                       switch (this.ComparisonOperator)
                       {
                           case LogicComparisons.GreaterThan:
                               return outputNum > checkNum;
                           case LogicComparisons.GreaterThanEqual:
                               return outputNum >= checkNum;
                           case LogicComparisons.LessThanEqual:
                               return outputNum <= checkNum;
                           case LogicComparisons.LessThen:
                               return outputNum < checkNum;
                       }
                   }
                   
                
                    // Values that parse neither way, and operators not handled above, end as
                    // false.
                    break;

            }
            return false;
        }
        /// <summary>
        /// Evaluates the LogicItem based on a data source object, translations (scripts) all the saved extractions.  The data 
        /// source object can be an XML document or a DataRow.  If the columns are a mapped importmapping object in the DataColumn
        /// then it will utilize the entire data source for instance of checking an item against another column or if this is
        /// part of a larger combined statement, the applicable child columns specified in the DataColumn.  NOTE: This evaluate requires a DataRow WHICH will perform faster then the
        /// validate with an object so please use this when possible.  It does support mapped column collections and other complex source mappings but will perform slower then using a
        /// DataRow only as the source.
        /// </summary>
        /// <param name="row">The data source Data Row</param>
        /// <param name="scripts">Any custom translations required</param>
        /// <param name="saved">Any saved extractions required</param>
        /// <returns>True or False if the evaluation passes the stipulations of the LogicItem</returns>     
        public bool Evaluate(DataRow row, List<CustomTranslation> scripts,List<SavedTranslation> saved)
        {
            if (this.ComparisonValue==null &&  this.ColumnComparision2==null)
            {
                throw new Exception("Null value found");
            }
            string cv = this.ComparisonValue;
            // The second column is used only when it has a source name; otherwise the fixed
            // ComparisonValue is compared. Each side is read by wrapping its column in a temporary
            // ImportMapping and calling GetValue on the row.
            if(this.ColumnComparision2!=null && !String.IsNullOrEmpty(this.ColumnComparision2.SourceColumnName))
            {
                ImportMapping im1 =new ImportMapping();
                im1.Source.MappedColumn= this.ColumnComparision2;
                cv = im1.Source.GetValue(row, scripts, saved).ToLower().Trim();
            }
            ImportMapping im = new ImportMapping();
            im.Source.MappedColumn =this.Column;
            string outputValue = im.Source.GetValue(row, scripts, saved);      
            outputValue = outputValue.ToLower().Trim();
            return Evaluate(outputValue, cv);
        }

      
        /// <summary>
        /// Produces '[column]  OPERATOR  `value`  ' for a fixed value, or '[column]
        /// OPERATOR[column2]  ' for a column comparison. Operator names come from EnumName.Convert
        /// in upper case, and the join name follows unless it is None.
        /// </summary>
        public override string ToString()
        {
            string value = "";
            if (this.ColumnComparision2 != null)
            {
                string stream2 = "[" + this.ColumnComparision2.SourceColumnName + "]  ";
                value = value + "[" + this.Column.SourceColumnName + "]  " +
                                   EnumName.Convert(this.ComparisonOperator).ToUpper() + stream2;
                if(this.JoinCondition!=JoinOperation.None)
                {
                    value+= EnumName.Convert(this.JoinCondition).ToUpper();
                }
                return value;
            }
           else
            {
                value = value + "[" + this.Column.SourceColumnName + "]  " +
                                   EnumName.Convert(this.ComparisonOperator).ToUpper() + "  `" + this.ComparisonValue + "`  ";
                if (this.JoinCondition != JoinOperation.None)
                {
                    value += EnumName.Convert(this.JoinCondition).ToUpper();
                }
                return value;
            }
        }
    }
    /// <summary>
    /// Combined statements of LogicItems that perform mutliple operations (logic) against a source data row.
    /// </summary>
    [Serializable]
    public class LogicCombinedStatement
    {
        /// <summary>
        /// A statement is considered populated if it has items added (logic operations) to perform logic processoin on.
        /// </summary>
        public bool Populated
        {
            get
            {
                // A null list and an empty list both count as not populated.
                if (this.Items == null) { return false; }
                if (this.Items.Count < 1) { return false; }
                return true;
            }
        }
        /// <summary>
        /// Clones the entire logic statement and assigns the clone a new unique id.
        /// </summary>
        /// <returns>LogicCombinedStatement</returns>
        public LogicCombinedStatement Clone()
        {
            // Deep copy by serializing to XML text and reading it back, so the copy shares no
            // items with the original. If either step throws, the empty catch leaves lcs as a new
            // empty statement. Only the statement's UniqueID is replaced; item IDs come through
            // unchanged.
            LogicCombinedStatement lcs=new LogicCombinedStatement();
            try 
            {
                StringBuilder stringWriter = new StringBuilder();

                using (var writer = new System.IO.StringWriter(stringWriter))
                {
                    var serializer = new XmlSerializer(typeof(LogicCombinedStatement));
                    serializer.Serialize(writer, this);
                   
                }
                using (var reader = new System.IO.StringReader(stringWriter.ToString()))
                {
                    var serializer = new XmlSerializer(typeof(LogicCombinedStatement));
                    lcs = (LogicCombinedStatement)serializer.Deserialize(reader);
                }
            }catch(Exception)
            {
            }
            lcs.UniqueID = System.Guid.NewGuid().ToString();
            return lcs;
        }
        /// <summary>
        /// Unique ID of the combined statement.
        /// </summary>
        public string UniqueID { get; set; }
        /// <summary>
        /// The collection of individual logic items to be evaluated.
        /// </summary>
        public List<LogicItem> Items { get; set; }
        /// <summary>
        /// You can provide an import mapping column thats the result of the true comparison.  If provided, it will force
        /// the data source column to be overwritten with whatever is provided/poplated in this parameter.  Therefore, you
        /// can check the entire data column against many criteria to result in a new value or keep the original value.
        /// </summary>
        public ImportMapping TrueReturnDataColumn { get; set; }
       /// <summary>
        /// Creates a new instance of LogicCombinedStatement
       /// </summary>
        public LogicCombinedStatement()
        {
            // A new statement has an empty item list, an empty ImportMapping for the true result
            // and a fresh ID with hyphens.
            this.Items = new List<LogicItem>();
            this.TrueReturnDataColumn = new ImportMapping();
            this.UniqueID = System.Guid.NewGuid().ToString();
        }
        /// <summary>
        /// Displays each logic item, if more then one, on its own line.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Builds one line per item, then trims the text and drops a trailing join word so the
            // display doesn't end on AND, OR or NONE. The OR branch cuts three characters, which
            // removes the space before the word as well.
            string retVal = "";
            foreach (LogicItem li in this.Items)
            {
                retVal += li.ToString() + "\n";
            }
            retVal = retVal.Trim();
            if(retVal.ToUpper().EndsWith("AND"))
            {
                retVal = retVal.Substring(0, retVal.Length - 3);
            }
            else if(retVal.ToUpper().EndsWith("OR"))
            {
                 retVal = retVal.Substring(0, retVal.Length - 3);
            }
            else if(retVal.ToUpper().EndsWith("NONE"))
            {
                retVal = retVal.Substring(0, retVal.Length - 4);
            }
            return retVal;
        }
        /// <summary>
        /// Evaluates the combined statement based on DataRow which will work faster then the object method,  This evaluates every logic item from beginning
        /// to end join conditions are true or false appropriately and the result set is the aggragrate of an OR or an AND.  No join condition (None) will
        /// evaluate based on the last condition logged in the chain.  Use this method when the data source is a DataRow as it will outperform the
        /// object method dramitically.
        /// </summary>
        /// <param name="row">DataRow of the source data</param>
        /// <param name="scripts">Any custom scripts</param>
        /// <param name="saved">Any saved extrationss</param>
        /// <returns>True or False</returns>
        public bool Evaluate(DataRow row,List<CustomTranslation> scripts,List<SavedTranslation> saved)
        {
            bool returnValue = false;
            // Null script and saved lists are replaced by empty ones, so every item receives a
            // list.
            if (scripts == null){scripts = new List<CustomTranslation>();}
            if(saved==null){saved = new List<SavedTranslation>();}
           
            // A statement with no items evaluates to false.
            if(this.Items==null || this.Items.Count==0)
            {
                return returnValue;
            }
            // The join stored on item i-1 decides how item i's result merges: And keeps a false,
            // Or keeps a true, and None discards the result so far. There is no precedence, and
            // every item is evaluated. Example: true (Or), false (And), false gives (true or
            // false) and false, which is false. The last item's join is never read.
            returnValue = this.Items[0].Evaluate(row, scripts, saved);
            var join = this.Items[0].JoinCondition;
            for (int i = 1; i < this.Items.Count; i++)
            {
                bool tempValue = this.Items[i].Evaluate(row, scripts, saved);
                switch (join)
                {
                    case JoinOperation.And:
                        returnValue = (returnValue == false) ? false : tempValue;
                        break;
                    case JoinOperation.None:
                        returnValue = tempValue;
                        break;
                    case JoinOperation.Or:
                        returnValue = (returnValue) ? true : tempValue;
                        break;
                }
                // Read after merging, so it applies to the following item.
                join = this.Items[i].JoinCondition;
            }
            return returnValue;
        }
        /// <summary>
        /// Evaluates the combined statement based on an object which will work slower then the DataRow method,  This evaluates every logic item from beginning
        /// to end join conditions are true or false appropriately and the result set is the aggragrate of an OR or an AND.  No join condition (None) will
        /// evaluate based on the last condition logged in the chain. Use this method when the data source is an XmlDocument and you will be querying values off of it.
        /// </summary>
        /// <param name="o">The data source as an object</param>
        /// <param name="scripts">Any custom scripts</param>
        /// <param name="saved">Any saved extrationss</param>
        /// <returns>True or False</returns>
        public bool Evaluate(object o,List<CustomTranslation> scripts, List<SavedTranslation> saved)
        {
            bool returnValue = false;
            if (scripts == null) { scripts = new List<CustomTranslation>(); }
            if (saved == null) { saved = new List<SavedTranslation>(); }

            if (this.Items == null || this.Items.Count == 0)
            {
                return returnValue;
            }
            // Same fold as the DataRow overload, with each item reading its values through the
            // object path.
            returnValue = this.Items[0].Evaluate(o, scripts, saved);
            var join = this.Items[0].JoinCondition;
            for (int i = 1; i < this.Items.Count; i++)
            {
                bool tempValue = this.Items[i].Evaluate(o, scripts, saved);
                switch (join)
                {
                    case JoinOperation.And:
                        returnValue = (returnValue == false) ? false : tempValue;
                        break;
                    case JoinOperation.None:
                        returnValue = tempValue;
                        break;
                    case JoinOperation.Or:
                        returnValue = (returnValue) ? true : tempValue;
                        break;
                }
                join = this.Items[i].JoinCondition;
            }
            return returnValue;
        }
    }
}
