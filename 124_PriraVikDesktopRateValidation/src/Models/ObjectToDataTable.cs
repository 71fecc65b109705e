/*
 * Flattens objects into DataTables by turning each public property into a string value keyed by a
 * dotted path. GetValues walks the properties by reflection and recurses into class-typed
 * properties, adding a prefix to each child's path and description, and it fills a shared list of
 * ObjectValue entries. ObjectToTable and ObjectsToTable turn that list into columns and give a
 * repeated path a numeric suffix. ObjectsToTable takes its columns from the first object and then
 * matches each object's values to columns by path. Floating-point values get two decimals unless
 * their description names a size or weight.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace PriraVik.Desktop.RateValidation.Models
{
	public static class ObjectToDataTable
	{

		/// <summary>
		/// Joins a parent description to a child description, as in "Customer ▷ Name".
		/// </summary>
		public const string Arrow = " ▷ ";

		public static DataTable ObjectToTable(Object o)
		{
			// Only a single object becomes a row here; collections are refused.
			if (o is ICollection)
				throw new Exception("To export a collection of items use ObjectsToTable<T>");

			var dt = new DataTable(o.GetType().Name);
			var values = new List<ObjectValue>();

			GetValues(ref o, "", ref values);

			var vals = new List<string>();
			foreach (var value in values)
			{
				var colName = value.Path;
				// A repeated path tries "Name1", "Name2" and so on until a free name is found;
				// vals keeps list order, so row cells still line up with columns by position.
				if (dt.Columns.Contains(value.Path))
				{
					var i = 1;
					for (; dt.Columns.Contains(colName + i); i++) ;
					dt.Columns.Add(colName + i);
				}
				else
				{
					dt.Columns.Add(value.Path);
				}

				vals.Add(value.Value);
			}

			dt.Rows.Add(vals.ToArray());

			return dt;
		}

		public static DataTable ObjectsToTable(List<Object> objects, Type objectType)
		{
			// This fresh instance supplies the schema when the list is null, empty or starts with
			// null; it needs a parameterless constructor.
			Object o = Activator.CreateInstance(objectType);
			if (objects != null)
			{
				if (objects.Count > 0)
				{
					if (objects[0] != null)
					{
						o = objects[0];
					}
				}
			}

			var values = new List<ObjectValue>();

			var dt = new DataTable(o.GetType().Name);
			GetValues(ref o, "", ref values);

			foreach (var value in values)
			{
				var colName = value.Path;
				if (dt.Columns.Contains(value.Path))
				{
					var i = 1;
					for (; dt.Columns.Contains(colName + i); i++) ;
					dt.Columns.Add(colName + i);
				}
				else
				{
					dt.Columns.Add(value.Path);
				}
			}

			if (objects != null)
			{
				foreach (var o_row in objects)
				{
					values.Clear();
					var o_item = o_row;
					GetValues(ref o_item, "", ref values);

					var vals2 = new List<string>();
					// Each column takes the first value whose path equals the column name exactly;
					// a column this object has no value for gets "".
					foreach (System.Data.DataColumn column in dt.Columns)
					{
						if (values.Count(k => k.Path == column.ColumnName) < 1)
						{
							vals2.Add("");
						}
						else
						{
							vals2.Add(values.First(k => k.Path == column.ColumnName).Value);
						}
					}

					dt.Rows.Add(vals2.ToArray());
				}
			}
			return dt;
		}

		/// <summary>
		/// Writes floats, doubles and decimals with two decimals, so 3.14159 becomes "3.14"; null
		/// gives "" and any other type uses ToString.
		/// </summary>
		private static string formatValue(Object o)
		{
			if (o == null)
				return "";

			try
			{
				if (o is decimal)
				{
					decimal dec = (decimal)o;
					return dec.ToString("0.00");
				}
				if (o is decimal?)
				{
					decimal? dec = (decimal?)o;
					if (dec != null)
						return dec.Value.ToString("0.00");
					return "0.00";
				}
				if (o is double)
				{
					double dbl = (double)o;
					return dbl.ToString("0.00");
				}
				if (o is double?)
				{
					double? dbl = (double?)o;
					if (dbl != null)
						return dbl.Value.ToString("0.00");
					return "0.00";
				}
				if (o is float)
				{
					float flt = (float)o;
					return flt.ToString("0.00");
				}
				if (o is float?)
				{
					float? flt = (float?)o;
					if (flt != null)
						return flt.Value.ToString("0.00");
					return "0.00";
				}


			}
			catch (Exception)
			{


			}

			return o.ToString();
		}

		/// <summary>
		/// item is the name of the property being visited and pathStart holds the path of its
		/// ancestors. A null object is replaced by "", and string's only non-indexed property,
		/// Length, has no setter, so no value is added for it.
		/// </summary>
		public static void GetValues(ref Object o, string item, ref List<ObjectValue> values, string DescriptionStart = "", string pathStart = "")
		{
			if (o == null)
				o = "";

			
			if (values == null)
				values = new List<ObjectValue>();

			Type oType = o.GetType();
			PropertyInfo[] infos = oType.GetProperties();
			foreach (PropertyInfo info in infos)
			{
				// Indexers are skipped because GetValue with no index arguments cannot read them.
				if (info.GetIndexParameters().Length > 0)
					continue;
				var name = info.PropertyType.FullName;
				bool importable = true;
				// Each entry of a string-keyed dictionary becomes the path Prop.Key. A dictionary
				// whose values are not object fails the cast, and the catch skips it.
				if (name.StartsWith("System.Collections.Generic.Dictionary`2[[System.String,"))
				{
					try
					{
						var items = (Dictionary<string, object>)oType.GetProperty(info.Name).GetValue(o, null);
						foreach (var items_item in items)
						{
							var value = new ObjectValue();
							if (item == null || item.Trim() == "")
								value.Path = info.Name;
							else
								value.Path = item + "." + info.Name;
							value.Path = value.Path + "." + items_item.Key;

							value.Value = items_item.Value.ToString();
							value.Description = info.Name;

							values.Add(value);
						}
					}
					catch (Exception ex)
					{
						var x = ex.Message;
					}
				}
				else if (name.Contains("KeyValuePair"))
				{
					try
					{
						var items = (List<KeyValuePair<string, string>>)oType.GetProperty(info.Name).GetValue(o, null);

						foreach (var item_value in items)
						{
							var value = new ObjectValue();
							if (item == null || item.Trim() == "")
								value.Path = info.Name;
							else
								value.Path = item + "." + info.Name;
							value.Path = value.Path + "." + item_value.Key;
							value.Value = item_value.Value;
							values.Add(value);
						}
					}
					catch(Exception)
					{
					}
				}
				else if ((info.PropertyType.BaseType == typeof(Array) || name.StartsWith("System.Collections")) == false && name.StartsWith("System.Data.SerializationFormat") == false)
				{
					// System types and enums are leaves, so they are written as values rather than
					// walked.
					if (name.StartsWith("System.") || info.PropertyType.IsEnum)
					{
						if (info.PropertyType.IsPublic)
						{
							var value = new ObjectValue();
							if (item == null || item.Trim() == "")
								value.Path = info.Name;
							else
								value.Path = item + "." + info.Name;
							if (pathStart != null && pathStart.Trim() != "")
								value.Path = pathStart.Trim() + "." + value.Path;

							var attArr = info.GetCustomAttributes(false);
							value.Description = "";

							foreach (var att in attArr)
							{
								if (att is DescriptionAttribute)
								{
									// A Description of exactly "NOTIMPORTABLE" keeps the property
									// out of the result.
									if ((att as DescriptionAttribute).Description == "NOTIMPORTABLE")
										importable = false;
								}
							}

							// The description is the DescriptionAttribute text, or else the
							// property name, prefixed by the parent chain; for example "Shipper"
							// and "Weight" give "Shipper ▷ Weight".
							if (attArr.Length == 0)
								value.Description = info.Name;
							else
							{
								foreach (var att in attArr)
								{
									if (att is DescriptionAttribute)
										value.Description = (att as DescriptionAttribute).Description;
									else
									{
										var eee = att.GetType().ToString();
									}
								}
								if (value.Description == null || value.Description == "")
									value.Description = info.Name;
							}
							if (DescriptionStart != null && DescriptionStart.Trim() != "")
								value.Description = DescriptionStart.Trim() + Arrow + value.Description;

							value.Description = value.Description.Trim();

							var val = oType.GetProperty(info.Name).GetValue(o, null);
							if (val == null)
								value.Value = "";
							else
								if (val is double || val is double? || val is float || val is float? || val is decimal || val is decimal?)
							{
								// Sizes and weights keep their full text, so 12.3456 stays
								// "12.3456", while a price of 12.3456 becomes "12.35".
								if (value.Description.ToLower().Contains("weight") || value.Description.ToLower().Contains("length") || value.Description.ToLower().Contains("width") || value.Description.ToLower().Contains("height"))
								{
									value.Value = val.ToString();
								}
								else
									value.Value = formatValue(val);
							}
							else
								value.Value = val.ToString();

							var info_sm = info.GetSetMethod();
							// A property with no public setter is left out, so only settable
							// properties become columns.
							if (info_sm == null || info_sm.IsPrivate)
								importable = false;

							if (importable == true)
								values.Add(value);
							// Public System types stop here, so string and other System classes
							// are not walked.
							continue;
						}
					}

					{
						// Other class-typed properties are walked recursively.
						if (info.PropertyType.IsClass)
						{
							var _DescriptionStart = "";

							if (infos.Count(k => k.PropertyType == info.PropertyType) > 0)
							{
								try
								{
									// The child prefix comes from the first attribute's
									// description, or else from the property name. It is joined
									// without a separator, so "Order" and "Customer" give
									// "OrderCustomer". If the first attribute is not a
									// DescriptionAttribute, the catch falls back to the name
									// alone.
									var attArr = info.GetCustomAttributes(false);
									if (attArr.Length == 0)
										_DescriptionStart = DescriptionStart + info.Name;
									else
									{
										bool desc = false;
										foreach (var att in attArr)
										{
											if (att is DescriptionAttribute)
											{
												_DescriptionStart = DescriptionStart.Trim() + " " + (attArr[0] as DescriptionAttribute).Description;
												_DescriptionStart = _DescriptionStart.Trim();
												desc = true;
											}
										}
										if (desc == false)
											_DescriptionStart = DescriptionStart + info.Name;
									}
								}
								catch (Exception)
								{
									_DescriptionStart = info.Name;
								}

							}
							object aproperty = oType.GetProperty(info.Name).GetValue(o, null);
							// The current item is added to the ancestor path. Customer.Address
							// therefore recurses with item "Address" and pathStart "Customer", and
							// yields paths such as "Customer.Address.City".
							var _pathStart = item;
							if (pathStart != null && pathStart.Trim() != "")
							{
								_pathStart = pathStart.Trim() + "." + _pathStart;
								_pathStart = _pathStart.Trim();
							}
							// A null child adds no values, so ObjectsToTable leaves its columns
							// empty for that row.
							if (aproperty != null)
								GetValues(ref aproperty, info.Name, ref values, _DescriptionStart,_pathStart);
						}
					}

				}
				

			}
			var hh = values.Count;

		}
		/// <summary>
		/// Adds each column of the row as a value named after the column, with the given prefixes;
		/// an error on one column skips only that column.
		/// </summary>
		public static void GetValues(ref DataRow row, string item, ref List<ObjectValue> values, string DescriptionStart = "", string pathStart = "")
		{
			if (values == null)
				values = new List<ObjectValue>();
			foreach (System.Data.DataColumn column in row.Table.Columns)
			{
				try
				{
					var desDescriptionStart = column.ColumnName;
					var phthStart = column.ColumnName;
					if (DescriptionStart != null && DescriptionStart.Trim() != "")
						desDescriptionStart = DescriptionStart.Trim() + Arrow + column.ColumnName;
					if (pathStart != null && pathStart.Trim() != "")
						phthStart = pathStart.Trim() + "." + phthStart;
					values.Add(new ObjectValue() { Description = desDescriptionStart, Path = phthStart, Value = row[column.ColumnName].ToString() });
				}
				catch (Exception)
				{
				}
			}
			var hh = values.Count;
		}

		/// <summary>
		/// All three strings start as "", so callers never see null here.
		/// </summary>
		public class ObjectValue
		{
			public string Value { get; set; }
			public string Description { get; set; }
			public string Path { get; set; }
			public ObjectValue()
			{
				this.Value = "";
				this.Description = "";
				this.Path = "";
			}
		}
	}
}
