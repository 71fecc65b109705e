/*
 * Wraps one property of T in delegates compiled from expression trees, so it can be read and
 * written as type P without calling PropertyInfo.GetValue or SetValue each time. The constructor
 * compiles both delegates once, and Get and Set then only invoke them.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;

namespace PriraVik.DataHelper.Reflection
{
    public class FastProperty<T, P>
    {
        public Func<T, P> GetDelegate;
        public Action<T, P> SetDelegate;

        public PropertyInfo Property { get; set; }

        /// <summary>
        /// This constructor is used to build methods using
        /// IL for get and setting property values
        /// </summary>
        public FastProperty(PropertyInfo property)
        {
            Property = property;

            // Both delegates are built here, so the property needs a public getter and a public
            // setter typed P. Otherwise GetGetMethod or GetSetMethod returns null and building the
            // expression throws.
            InitializeGet();
            InitializeSet();
        }

        private void InitializeSet()
        {
            var instance = Expression.Parameter(typeof(T), "instance");
            var value = Expression.Parameter(typeof(P), "value");
            SetDelegate = Expression.Lambda<Action<T, P>>(Expression.Call(instance, Property.GetSetMethod(), value), instance, value).Compile();
        }

        private void InitializeGet()
        {
            var instance = Expression.Parameter(typeof(T), "instance");
            GetDelegate = Expression.Lambda<Func<T, P>>(Expression.Call(instance, Property.GetGetMethod()), instance).Compile();
        }

        public P Get(T instance)
        {
            return GetDelegate(instance);
        }

        public void Set(T instance, P value)
        {
            SetDelegate(instance, value);
        }
    }
}
