/*
 * Wraps a property's getter and setter in delegates compiled once from expression trees, so later
 * Get and Set calls avoid reflection's Invoke. FastProperty takes the instance as object and casts
 * it inside the delegate, while FastProperty<T> takes T directly. The constructor builds both
 * delegates, so the property needs a public getter and a public setter, or construction throws.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;

namespace PriraVik.DataHelper.Reflection
{
    public class FastProperty
    {
        /// <summary>
        /// These delegates are public fields, so callers can invoke them directly without going
        /// through Get and Set.
        /// </summary>
        public Func<object, object> GetDelegate;
        public Action<object, object> SetDelegate;

        public PropertyInfo Property { get; set; }

        public FastProperty(PropertyInfo property)
        {
            Property = property;
            InitializeGet();
            InitializeSet();
        }


        private void InitializeSet()
        {
            ParameterExpression paramInstance = Expression.Parameter(typeof(object), "instance");
            ParameterExpression paramValue = Expression.Parameter(typeof(object), "value");

            // value as T is slightly faster than (T)value, so if it's not a value type, use that
            UnaryExpression instanceCast = (!Property.DeclaringType.IsValueType) ? Expression.TypeAs(paramInstance, Property.DeclaringType) :
            Expression.Convert(paramInstance, Property.DeclaringType);
            // For a reference-type property, a value of the wrong type becomes null through
            // TypeAs; for a value type, Convert unboxes, so a null or differently typed value
            // throws when the setter runs.
            UnaryExpression valueCast = (!Property.PropertyType.IsValueType) ? Expression.TypeAs(paramValue, Property.PropertyType) :
            Expression.Convert(paramValue, Property.PropertyType);

            // Setter
            SetDelegate = Expression.Lambda<Action<object, object>>
            (Expression.Call(instanceCast, Property.GetSetMethod(), valueCast), paramInstance, paramValue).Compile();
        }

        private void InitializeGet()
        {
            ParameterExpression paramInstance = Expression.Parameter(typeof(object), "instance");

            // value as T is slightly faster than (T)value, so if it's not a value type, use that
            UnaryExpression instanceCast = (!Property.DeclaringType.IsValueType) ? Expression.TypeAs(paramInstance, Property.DeclaringType) :
                Expression.Convert(paramInstance, Property.DeclaringType);

            // The result is cast to object, which boxes a value-type property.
            GetDelegate = Expression.Lambda<Func<object, object>>
            (Expression.TypeAs(Expression.Call(instanceCast, Property.GetGetMethod()), typeof(object)), paramInstance).Compile();
        }

        public object Get(object instance)
        {
            return GetDelegate(instance);
        }

        public void Set(object instance, object value)
        {
            SetDelegate(instance, value);
        }
    }

    public class FastProperty<T>
    {
        public Func<T, object> GetDelegate;
        public Action<T, object> SetDelegate;

        public PropertyInfo Property { get; set; }

        /// <summary>
        /// No cast is applied to the instance here, so T must be a type on which the property's
        /// getter and setter can be called.
        /// </summary>
        public FastProperty(PropertyInfo property)
        {
            Property = property;
            InitializeGet();
            InitializeSet();
        }

        private void InitializeSet()
        {
            ParameterExpression paramInstance = Expression.Parameter(typeof(T), "instance");
            ParameterExpression paramValue = Expression.Parameter(typeof(object), "value");

            UnaryExpression valueCast = (!Property.PropertyType.IsValueType) ? Expression.TypeAs(paramValue, Property.PropertyType) :
                Expression.Convert(paramValue, Property.PropertyType);

            // Setter
            SetDelegate = Expression.Lambda<Action<T, object>>
                (Expression.Call(paramInstance, Property.GetSetMethod(), valueCast), paramInstance, paramValue).Compile();
        }

        private void InitializeGet()
        {
            ParameterExpression paramInstance = Expression.Parameter(typeof(T), "instance");
            // Getter
            GetDelegate = Expression.Lambda<Func<T, object>>
            (Expression.TypeAs(Expression.Call(paramInstance, Property.GetGetMethod()), typeof(object)), paramInstance).Compile();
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
}
