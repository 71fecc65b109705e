/*
 * Category filter settings: the mode says whether Categories lists the only allowed names or the
 * only denied ones, and both raise change notifications.
 */
using System;
using System.Collections.Generic;

namespace PriraVik.Logging
{
	public enum CategoryFilterMode
	{
		DenyAllExceptAllowed,
		AllowAllExceptDenied
	}

	[Serializable()]
	public class CategoryFilter : BaseLogItem
	{
		#region Fields

		private CategoryFilterMode _FilterMode;

		private List<string> _Categories;

		#endregion Fields

		#region Properties

		public CategoryFilterMode FilterMode
		{
			get { return this._FilterMode; }
			set
			{
				this._FilterMode = value;
				this.OnPropertyChanged("FilterMode");
			}
		}

		public List<string> Categories
		{
			get { return this._Categories; }
			set
			{
				this._Categories = value;
				this.OnPropertyChanged("Categories");
			}
		}

		#endregion Properties

		#region Construction

		/// <summary>
		/// Defaults to allowing everything with an empty list, so a new filter excludes no
		/// category.
		/// </summary>
		public CategoryFilter()
		{
			FilterMode = CategoryFilterMode.AllowAllExceptDenied;
			Categories = new List<string>();
		}

		#endregion Construction
	}
}
