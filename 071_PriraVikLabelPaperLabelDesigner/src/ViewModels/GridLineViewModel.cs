/*
 * Holds the design-surface grid settings, meaning whether the grid is on, its spacing and the page
 * width and height, as bindable properties. Each setter stores the value and raises
 * PropertyChanged under the property's own name, even when the value is unchanged. A new instance
 * has the grid on with size 5, and both page dimensions start at 0.
 */
using PriraVik.Label.PaperLabelDesigner.Views;

namespace PriraVik.Label.PaperLabelDesigner.ViewModels
{
    public class GridLineViewModel : BaseViewModel
    {
        public GridLineViewModel()
        {
            isEnabled=true;
            gridSize=5;
        }
        bool _isEnabled;
        public bool isEnabled
        {
            get { return _isEnabled; }
            set { _isEnabled = value; OnPropertyChanged("isEnabled"); }
        }
        int _gridSize;
        public int gridSize
        {
            get { return _gridSize; }
            set { _gridSize = value; OnPropertyChanged("gridSize"); }
        }
        double _pageWidth;
        public double pageWidth
        {
            get { return _pageWidth; }
            set { _pageWidth = value; OnPropertyChanged("pageWidth"); }
        }
        double _pageHeight;
        public double pageHeight
        {
            get { return _pageHeight; }
            set { _pageHeight = value; OnPropertyChanged("pageHeight"); }
        }
    }
}
