using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace PriraVik.Desktop.Controls
{
    /// <summary>
    /// A base view model that fires OnPropertyChanged events as needed
    /// </summary>
    public class ViewModelBase : System.ComponentModel.INotifyPropertyChanged
    {
    /// <summary>
    /// Raised when a property on this object has a new value.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;

    public ViewModelBase()
    {}

    /// <summary>
    /// Raises this object's PropertyChanged event.
    /// </summary>
    /// <param name="propName">The property that has a new value.</param>
    protected virtual void OnPropertyChanged(string propName)
    {
      if (this.PropertyChanged != null)
        this.PropertyChanged(this, new PropertyChangedEventArgs(propName));
    }

    /// <summary>
    /// Raises the PropertyChanged event for the member named by the expression.
    /// Expressions that are not a member access are ignored.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="propertyExpression"></param>
    protected void OnPropertyChanged<T>(Expression<Func<T>> propertyExpression)
    {
        // Only a member access yields a name, and it is the last member in the chain. Example: ()
        // => Title raises "Title", while () => Title.Length raises "Length".
        if (propertyExpression.Body.NodeType == ExpressionType.MemberAccess)
        {
            MemberExpression temp = (propertyExpression.Body as MemberExpression);
            string name = temp.Member.Name;

            OnPropertyChanged(name);
        }
    }


    }
}
