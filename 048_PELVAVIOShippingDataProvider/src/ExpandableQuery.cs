/*
 * Wraps an inner IQueryable so that the expression tree, enumeration and ToString all come
 * straight from the inner query, while the Provider that LINQ sees is an ExpandableQueryProvider
 * built around this wrapper, so operators composed on it are routed through that provider.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace PELVAVIO.Shipping.DataProvider
{
    /// <summary>
    /// Implementing IOrderedQueryable&lt;T&gt; lets the wrapper be passed where ThenBy expects an
    /// ordered query.
    /// </summary>
    public class ExpandableQuery<T> : IQueryable<T>, IOrderedQueryable<T>
    {
        ExpandableQueryProvider<T> _provider;
        IQueryable<T> _inner;

        internal IQueryable<T> InnerQuery
        {
            get { return _inner; }
        }

        internal ExpandableQuery(IQueryable<T> inner)
        {
            _inner = inner;
            _provider = new ExpandableQueryProvider<T>(this);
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

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _inner.GetEnumerator();
        }

        public override string ToString()
        {
            return _inner.ToString();
        }
    }
}
