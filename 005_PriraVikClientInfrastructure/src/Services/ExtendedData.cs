/*
 * Describes extra data fields. Each ExtendedDataItem has a group key, a unique key, a description
 * and a map of allowed values, which can be filled from an enum's member names and descriptions.
 * ExtendedData collects items and hands them out only as clones, so changes to what Items returns
 * do not reach the stored list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PriraVik.Client.Infrastructure.EnumHelpers;
namespace PriraVik.Client.Infrastructure.Services
{
	public class ExtendedDataItem : ICloneable
	{
		public string GroupingKey { get; set; }
		public string UniqueKey { get; set; }
		public string Description { get; set; }
		public Dictionary<string, string> AllowedValues { get; set; }
		public Type EnumeratedType { get; set; }

		public void SetEnumeratedValues(Type t)
		{
			// Clearing first means that a repeated call replaces the allowed values instead of
			// merging them. Enums where two names share a numeric value yield the same name twice,
			// and Add then throws.
			this.AllowedValues.Clear();
			this.EnumeratedType = t;
			var values = Enum.GetValues(t);
			foreach (Enum v in values)
			{
				this.AllowedValues.Add(v.ToString(), v.GetDescription());
			}
		}

		public ExtendedDataItem(string GroupKey, string key, string desc, Dictionary<string, string> allowedValues)
		{
			this.Description = desc;
			this.UniqueKey = key;
			// Keeps the caller's dictionary itself rather than a copy, so later changes on either
			// side show in both.
			this.AllowedValues = allowedValues;
			this.GroupingKey = GroupKey;
		}
		public ExtendedDataItem(string GroupKey, string key, string desc)
		{
			this.Description = desc;
			this.UniqueKey = key;
			this.GroupingKey = GroupKey;
			this.AllowedValues = new Dictionary<string, string>();
		}

		public ExtendedDataItem(string GroupKey, string key, string desc, Type t)
		{
			this.Description = desc;
			this.UniqueKey = key;
			this.GroupingKey = GroupKey;
			this.AllowedValues = new Dictionary<string, string>();
			this.SetEnumeratedValues(t);
		}

		public ExtendedDataItem()
		{
			this.Description = "";
			this.UniqueKey = "";
			this.GroupingKey = "";
			this.AllowedValues = new Dictionary<string, string>();
		}

		/// <summary>
		/// Copies the allowed values into the new item's own dictionary, so the clone can be edited
		/// without touching the source. EnumeratedType is the same Type object.
		/// </summary>
		public object Clone()
		{
			ExtendedDataItem i = new ExtendedDataItem();
			foreach (var k in this.AllowedValues)
				i.AllowedValues.Add(k.Key, k.Value);
			i.Description = this.Description;
			i.UniqueKey = this.UniqueKey;
			i.GroupingKey = this.GroupingKey;
			i.EnumeratedType = this.EnumeratedType;
			return i;

		}
	}


	public class ExtendedData : IExtendedData
	{
		private List<ExtendedDataItem> _items;

		public ExtendedData()
		{
			_items = new List<ExtendedDataItem>();
		}

		public ExtendedDataItem[] Items
		{
			get
			{
				// Each read builds fresh clones, so edits to returned items are lost unless a new
				// item is passed to Add.
				List<ExtendedDataItem> j = new List<ExtendedDataItem>();
				foreach (var i in this._items)
					j.Add((ExtendedDataItem)(i.Clone()));
				return j.ToArray();
			}
		}

		public void Add(ExtendedDataItem i)
		{
			// Stores the given instance as it is, not a clone, so the caller can still change it
			// after adding.
			this._items.Add(i);
		}

		public int Count
		{
			get { return this._items.Count; }
		}
	}

}
