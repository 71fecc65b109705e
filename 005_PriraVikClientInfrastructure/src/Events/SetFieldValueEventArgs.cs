/*
 * Pairs a field name with an object value; with no constructor, both start null.
 */
using System.Windows;
using PriraVik.Client.Infrastructure.Events;
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Client.Infrastructure.Events
{
    public class SetFieldValueEventArgs
    {
        public string FieldName { get; set; }
        public object FieldValue { get; set; }
    }
}
