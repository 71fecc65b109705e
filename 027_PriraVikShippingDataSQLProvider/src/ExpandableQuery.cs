/*
 * Wraps an existing IQueryable<T>. Its expression, enumeration and ToString all come straight from
 * the inner query, while the Provider property returns an ExpandableQueryProvider<T> built for
 * this wrapper.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace PriraVik.Shipping.Data.SQLProvider
{
    public class ExpandableQuery<T> : IQueryable<T>, IOrderedQueryable<T>
	{
		ExpandableQueryProvider<T> _provider;
		IQueryable<T> _inner;

		internal IQueryable<T> InnerQuery
		{
			get { return this._inner; }
		}

		internal ExpandableQuery(IQueryable<T> inner)
		{
			this._inner = inner;
			// The provider is created once per wrapper and handed this instance; the constructor
			// is internal, so only this assembly creates wrappers.
			this._provider = new ExpandableQueryProvider<T>(this);
		}

		Expression IQueryable.Expression
		{
			get { return _inner.Expression; }
		}
		Type IQueryable.ElementType
		{
			get { return typeof(T); }
		}
		IQueryProvider IQueryable.Provider
		{
			get { return _provider; }
		}

		public IEnumerator<T> GetEnumerator()
		{
			return _inner.GetEnumerator();
		}
		IEnumerator IEnumerable.GetEnumerator()
		{
			return _inner.GetEnumerator();
		}

		public override string ToString()
		{
			return _inner.ToString();
		}
	}
}
