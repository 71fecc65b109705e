// The base of this module's models (LogicItem, BatchModels,
// DesiredTransitTimes, SortOption, ...), as the other modules hold their own (090, 020, 021, 074).
using System.ComponentModel;

namespace PriraVik.Desktop.Integration.GUI.Models
{
    /// <summary>
    /// Base for models that raise PropertyChanged by name.
    /// </summary>
    [System.Serializable]
    public class BaseModel : INotifyPropertyChanged
    {
        [field: System.NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
