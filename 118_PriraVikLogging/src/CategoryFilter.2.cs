/*
 * Holds a category filter, a FilterMode plus a list of category names, with setters that raise
 * PropertyChanged; LogSettings keeps one instance as CategoryFilters.
 */
using System;
using System.Collections.Generic;

namespace PriraVik.Logging
{
    [Serializable]
    public enum CategoryFilterMode
    {
        DenyAllExceptAllowed = 0,
        AllowAllExceptDenied = 1,
    }

    [Serializable]
    public class CategoryFilter : BaseLogItem
    {
        CategoryFilterMode _FilterMode;
        List<string> _Categories;

        public CategoryFilterMode FilterMode
        {
            get { return _FilterMode; }
            set
            {
                _FilterMode = value;
                this.OnPropertyChanged("FilterMode");
            }
        }

        public List<string> Categories
        {
            get { return _Categories; }
            set
            {
                _Categories = value;
                this.OnPropertyChanged("Categories");
            }
        }

        /// <summary>
        /// Defaults to AllowAllExceptDenied with an empty, non-null list, so names can be added to
        /// Categories straight away without assigning a list first.
        /// </summary>
        public CategoryFilter() 
        {
            this.FilterMode = CategoryFilterMode.AllowAllExceptDenied;
            this.Categories = new List<string>();
        }
    }
}
