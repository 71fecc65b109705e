/*
 * Checks one condition. A column value is read from a DataRow or a property path, passed through
 * the column's manipulations, and compared to fixed text or to a second column. The object and
 * DataRow overloads fetch the values in different ways. Both hand them to Evaluate(string,
 * string), which lowercases and trims both sides and then runs a string test or a date or numeric
 * ordering. LogicCombinedStatement chains the results by JoinCondition.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PriraVik.DataHelper.ImportTemplate;
using System.Data;

namespace PriraVik.DataHelper.Translation
{
    public class LogicItem
    {
        public DataColumn Column { get; set; }
        public JoinOperation JoinCondition { get; set; }
        public string ComparisonValue { get; set; }
        public string UniqueID { get; set; }
        public DataColumn ColumnComparision2 { get; set; }
        public LogicComparisons ComparisonOperator { get; set; }

        public LogicItem()
        {
            // A new item compares nothing: operator None makes every evaluation return false, and
            // a null ColumnComparision2 selects the fixed ComparisonValue.
            this.Column = new DataColumn();
            this.JoinCondition = JoinOperation.None;
            this.ComparisonValue = "";
            this.ComparisonOperator = LogicComparisons.None;
            this.UniqueID = Guid.NewGuid().ToString();

            this.ColumnComparision2 = null;
        }

        /// <summary>
        /// Evalutes the o object for the logic to determine if the outstring will be returned or the default.
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public bool Evaluate(object o, List<CustomTranslation> scripts, List<SavedTranslation> saved)
        {
            // Evaluation needs either a fixed value or a second column.
            if (this.ComparisonValue == null && this.ColumnComparision2 == null)
            {
                throw new Exception("Null value found");
            }
           

            ImportMapping im = new ImportMapping();
            im.Source.MappedColumn = this.Column;
            // Source names are paths with "->" separators. A leading "->" is dropped and the rest
            // become dots, so "->Order->Total" becomes "Order.Total".
            string text = Column.SourceColumnName.Trim();
            if (text.StartsWith("->"))
            {
                text = (text.Substring(2)).Trim();
            }
            text = text.Replace("->", ".").Trim();

            object oMapped = null;
            string outputValue = null;

            try
            {
                if (o is System.Data.DataRow)
                {
                    System.Data.DataRow dr = (System.Data.DataRow)o;
                    // A DataRow is read by column name. Failing that, a name such as
                    // "Orders⇒Total" uses the part after the first ⇒, here "Total", when that
                    // column exists; otherwise the raw value stays null.
                    if (dr.Table.Columns.Contains(text))
                    {
                        oMapped = ((System.Data.DataRow)o)[text];
                    }
                    else
                    {
                        string[] texts = text.Split('⇒');

                        if (text.Contains("⇒") && texts.Length > 1          
                            && dr.Table.Columns.Contains(texts[1]))
                        {
                            oMapped = dr[texts[1]];
                        }
                    }
                }
                else
                {
                    // Any other object is read through ObjectsToFields.GetField with the dotted
                    // path.
                    oMapped = ObjectsToFields.GetField(text, o);
                }
            }
            catch (Exception ex)
            {
                string err = ex.Message;
                // If the lookup threw, it is retried once through ObjectsToFields.GetField with
                // the path changed back to "->" separators; an exception from the retry is not
                // caught.
                if (oMapped == null || oMapped.ToString() == "")
                {
                    text = text.Replace(".", "->");
                    oMapped = ObjectsToFields.GetField(text, o);
                }
            }

            // The raw value goes through the column's Manipulations with the given scripts and
            // saved translations, and the resulting string is what gets compared.
            outputValue = this.Column.Manipulations.Apply(oMapped, scripts, saved);

            if (this.ColumnComparision2 == null)
            {
                return Evaluate(outputValue, this.ComparisonValue);
            }
            else
            {
                // The second column's name gets the same path cleanup and retry. Its value is
                // always read through ObjectsToFields, even for a DataRow, and no manipulations
                // are applied to it.
                string text2 = ColumnComparision2.SourceColumnName.Trim();
                if (text2.StartsWith("->"))
                {
                    text2 = (text2.Substring(2)).Trim();
                }
                text2 = text2.Replace("->", ".").Trim();

                object oMapped2 = null;
                try
                {
                    oMapped2 = ObjectsToFields.GetField(text2, o);

                }
                catch (Exception)
                {
                    if (oMapped2 == null || oMapped2.ToString() == "")
                    {
                        text2 = text2.Replace(".", "->");
                        oMapped2 = ObjectsToFields.GetField(text2, o);
                    }
                }
                return Evaluate(outputValue, oMapped2.ToString());
            }
        }

        /// <summary>
        /// Based on the logic setup, and the manipulated data, returns TRUE or FALSE.
        /// </summary>
        /// <param name="outputValue"></param>
        /// <returns></returns>
        public bool Evaluate(string outputValue, string value = null)
        {
            // A non-null value argument overrides ComparisonValue; this is how both other
            // overloads pass a second column's value.
            string v = this.ComparisonValue;

            if(value != null)
            {
                v = value;
            }

            if (this.ComparisonValue == null && this.ColumnComparision2 == null)
            {
                throw new Exception("Null value found");
            }

            //lower cases
            string lhs = v.Trim().ToLower();
            // Both sides are trimmed and lowercased, so "Abc " equals "abc" under Equal. Ordering
            // operators treat outputValue as the left side, so GreaterThan asks whether
            // outputValue exceeds the comparison value.
            outputValue = outputValue.Trim().ToLower();

            DateTime result;
            DateTime result2;
         

            switch (this.ComparisonOperator)
            {
                case LogicComparisons.Equal:
                    {
                        return outputValue == lhs;
                    }
                case LogicComparisons.NotEqual:
                    {
                        return outputValue != lhs;
                    }
                case LogicComparisons.Contains:
                    {
                        return outputValue.Contains(lhs);
                    }
                case LogicComparisons.DoesntContain:
                    {
                        return !outputValue.Contains(lhs);
                    }
                case LogicComparisons.StartsWith:
                    {
                        return outputValue.StartsWith(lhs);
                    }
                case LogicComparisons.DoesntStartWith:
                    {
                        return !outputValue.StartsWith(lhs);
                    }
                case LogicComparisons.EndsWith:
                    {
                        return outputValue.EndsWith(lhs);
                    }
                case LogicComparisons.DoesntEndWith:
                    {
                        return !outputValue.EndsWith(lhs);
                    }
                case LogicComparisons.None:
                    {
                        // None always evaluates to false.
                        return false;
                    }
                default:
                    {
                        // The remaining operators order the values. Dates are compared only when
                        // the two sides are not both numbers and both parse as dates, so "12"
                        // against "10" skips the date branch and GreaterThan compares 12 > 10 as
                        // numbers.
                        result = DateTime.Now;
                        result2 = DateTime.Now;
                        double dn;
                        // Numbers are told from dates without group separators, so a dotted date stays a date.
                        if(!(double.TryParse(lhs, System.Globalization.NumberStyles.Float, null, out dn) && double.TryParse(outputValue, System.Globalization.NumberStyles.Float, null, out dn))
                            && DateTime.TryParse(lhs, out result) && DateTime.TryParse(outputValue, out result2))
                        {
                            switch (this.ComparisonOperator)
                            {
                                case LogicComparisons.GreaterThan:
                                    {
                                        return result2 > result;
                                    }
                                case LogicComparisons.GreaterThanEqual:
                                    {
                                        return result2 >= result;
                                    }
                                case LogicComparisons.LessThanEqual:
                                    {
                                        return result2 <= result;
                                    }
                                case LogicComparisons.LessThen:
                                    {
                                        return result2 < result;
                                    }
                            }
                        }

                        // This numeric fallback uses the default number parsing, which also
                        // accepts group separators. If either side fails to parse the result is
                        // false, and an operator outside the four ordering cases also ends as
                        // false.
                        double d2 = 0;
                        double d3 = 0;
                        if (!double.TryParse(lhs, out d2) || !double.TryParse(outputValue, out d3))
                        {
                            return false;
                        }

                        //this logic looks a second time, just in case there is nothing returned.
                        switch (this.ComparisonOperator)
                        {
                            case LogicComparisons.GreaterThan:
                                {
                                    return d3 > d2;
                                }
                            case LogicComparisons.GreaterThanEqual:
                                {
                                    return d3 >= d2;
                                }
                            case LogicComparisons.LessThanEqual:
                                {
                                    return d3 <= d2;
                                }
                            case LogicComparisons.LessThen:
                                {
                                    return d3 < d2;
                                }
                        }

                        return false;
                    }
            }
        }

        /// <summary>
        /// Determines if the evaluation is true of false based on the data sent in DataRow.
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        public bool Evaluate(System.Data.DataRow row, List<CustomTranslation> scripts, List<SavedTranslation> saved)
        {
            if (this.ComparisonValue == null && this.ColumnComparision2 == null)
            {
                throw new Exception("Null value found");
            }

            string valueToCompare = this.ComparisonValue;

            // A second column with a non-empty source name replaces the fixed value with that
            // column's value from the same row, lowercased and trimmed.
            if (this.ColumnComparision2 != null && !string.IsNullOrEmpty( this.ColumnComparision2.SourceColumnName))
            {
                ImportMapping im2 = new ImportMapping();
                im2.Source.MappedColumn = this.ColumnComparision2;
                valueToCompare = im2.Source.GetValue(row, scripts, saved).ToLower().Trim();
            }

            
            ImportMapping im = new ImportMapping();
            im.Source.MappedColumn = this.Column;
            // Both values are read through ImportMapping.Source.GetValue with the column set as
            // its mapped column, passing the scripts and saved translations along.
            string outputValue = im.Source.GetValue(row, scripts,saved).ToLower().Trim();

            return Evaluate(outputValue, valueToCompare);
        }

        public override string ToString()
        {
            string returnValue = "";

            // With a second column the text is "[Col]  OP[Col2]  " plus the join keyword;
            // otherwise it is "[Col]  OP  `value`  " plus the join keyword. None adds no keyword,
            // and operator and join names come from EnumName.Convert in upper case.
            if (this.ColumnComparision2 != null)
            {
                string col2SourcwCol = "[" + this.ColumnComparision2.SourceColumnName + "]  ";

                returnValue += "[" + this.Column.SourceColumnName + "]  " + EnumName.Convert(this.ComparisonOperator).ToUpper() + col2SourcwCol;
               
                if(this.JoinCondition != JoinOperation.None)
                {
                    returnValue += EnumName.Convert(this.JoinCondition).ToUpper();
                }

                return returnValue;
            }

            returnValue += "[" + this.Column.SourceColumnName + "]  " + EnumName.Convert(this.ComparisonOperator).ToUpper() + "  `" + this.ComparisonValue + "`  ";

            if (this.JoinCondition != JoinOperation.None)
            {
                returnValue += EnumName.Convert(this.JoinCondition).ToUpper();
            }

            return returnValue;
        }
    }
}
