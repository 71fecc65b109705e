/*
 * Gives models change notification: OnPropertyChanged raises PropertyChanged for the given name,
 * or for the calling member's name when none is passed, and does nothing when there are no
 * subscribers.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace PriraVik.BusinessObjects.ReturnsTechnology.Models
{
    public class BaseModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
