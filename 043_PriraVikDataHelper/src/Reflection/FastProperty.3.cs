/*
 * Gives fast access to one property by compiling its public getter and setter into delegates once,
 * in the constructor, instead of invoking them through reflection on each call. The three classes
 * differ only in typing. FastProperty takes the instance and the value as object, FastProperty<T>
 * types the instance, and FastProperty<T, P> types both and adds no conversions. Property must be
 * set before InitializeGet and InitializeSet run, which each constructor ensures.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;

namespace PriraVik.DataHelper.Reflection
{
    public class FastProperty
    {
        public Func<object, object> GetDelegate;

        public Action<object, object> SetDelegate;
        #region data

        public PropertyInfo Property { get; set; }

        #endregion data

        #region constructor

        /// <summary>
        /// The property needs a public getter and setter; otherwise GetGetMethod or GetSetMethod
        /// returns null, building the call throws, and construction fails.
        /// </summary>
        public FastProperty(PropertyInfo property)
        {
            this.Property = property;
            this.InitializeGet();
            this.InitializeSet();
        }

        #endregion constructor

        #region initialization

        private void InitializeSet()
        {
            var instance = Expression.Parameter(typeof(object), "instance");
            var value = Expression.Parameter(typeof(object), "value");
            // Reference types use TypeAs, so an instance of the wrong type becomes null and the
            // call then fails; value types use Convert, which unboxes and throws on a wrong type.
            var instanceCast = (!(Property.DeclaringType.IsValueType)) ?
                Expression.TypeAs(instance, Property.DeclaringType) :
                Expression.Convert(instance, Property.DeclaringType);
            // The value follows the same rule: a value of the wrong reference type is passed to
            // the setter as null, and a wrong value type throws.
            var valueCast = (!(Property.PropertyType.IsValueType)) ?
                Expression.TypeAs(value, Property.PropertyType) :
                Expression.Convert(value, Property.PropertyType);

            SetDelegate = Expression.Lambda<Action<object, object>>(Expression.Call(instanceCast, Property.GetSetMethod(), valueCast), new ParameterExpression[] { instance, value }).Compile();
        }

        private void InitializeGet()
        {
            var instance = Expression.Parameter(typeof(object), "instance");
            var instanceCast = (!Property.DeclaringType.IsValueType) ? Expression.TypeAs(instance, Property.DeclaringType) : Expression.Convert(instance, Property.DeclaringType);

            // The getter's result is converted to object, which boxes value types.
            GetDelegate = Expression.Lambda<Func<object, object>>(Expression.TypeAs(Expression.Call(instanceCast, Property.GetGetMethod()), typeof(object)), instance).Compile();
        }

        #endregion initialization

        #region methods

        public object Get(object instance)
        {
            return GetDelegate(instance);
        }

        public void Set(object instance, object value)
        {
            SetDelegate(instance, value);
        }

        #endregion methods
    }

    /// <summary>
    /// The instance is typed as T, so only the value needs a cast, and the getter result is still
    /// boxed to object.
    /// </summary>
    public class FastProperty<T>
    {
        public Func<T, object> GetDelegate;

        public Action<T, object> SetDelegate;
        public System.Reflection.PropertyInfo Property { get; set; }

        public FastProperty(PropertyInfo property)
        {
            this.Property = property;
            this.InitializeGet();
            this.InitializeSet();
        }

        private void InitializeSet()
        {
            var instance = Expression.Parameter(typeof(T), "instance");
            var value = Expression.Parameter(typeof(object), "value");
            var valueCast = (!(Property.PropertyType.IsValueType)) ?
                Expression.TypeAs(value, Property.PropertyType) :
                Expression.Convert(value, Property.PropertyType);

            SetDelegate = Expression.Lambda<Action<T, object>>(Expression.Call(instance, Property.GetSetMethod(), valueCast), new ParameterExpression[] { instance, value }).Compile();
        }

        private void InitializeGet()
        {
            var instance = Expression.Parameter(typeof(T), "instance");
            GetDelegate = Expression.Lambda<Func<T, object>>(Expression.TypeAs(Expression.Call(instance, Property.GetGetMethod()), typeof(object)), instance).Compile();
        }

        public object Get(T instance)
        {
            return GetDelegate(instance);
        }

        public void Set(T instance, object value)
        {
            SetDelegate(instance, value);
        }
    }

    /// <summary>
    /// T and P must be compatible with the declaring type and the property type, because the calls
    /// are built without any conversion.
    /// </summary>
    public class FastProperty<T, P>
    {
        public Func<T, P> GetDelegate;

        public Action<T, P> SetDelegate;
        public System.Reflection.PropertyInfo Property { get; set; }

        public FastProperty(PropertyInfo property)
        {
            this.Property = property;
            this.InitializeGet();
            this.InitializeSet();
        }

        private void InitializeSet()
        {
            var instance = Expression.Parameter(typeof(T), "instance");
            var value = Expression.Parameter(typeof(P), "value");

            SetDelegate = Expression.Lambda<Action<T, P>>(Expression.Call(instance, Property.GetSetMethod(), value), new ParameterExpression[] { instance, value }).Compile();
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
