/*
 * Popup that shows a block of text and lets the user copy it or save it to a file. Text is
 * assigned from outside through its notifying property, and both commands read the backing field
 * at the moment they run.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Client.Events;
using PriraVik.Desktop.Client.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System.Windows;
using System.Windows.Input;
using PriraVik.Client.Infrastructure.Settings;
using System.Windows.Forms;
using System.IO;

namespace PriraVik.Desktop.Client.ViewModels
{
	public class TextViewerPopupViewModel : PopupViewModelBase, ITextViewerPopupViewModel
    {
        #region private fields
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        private string _text;
        #endregion

        #region constructor
        public TextViewerPopupViewModel(ITextViewerPopupView view,
            IEventAggregator eventaggregator,
            IUnityContainer container,
            ILogger logger,
            IUserSecurityPermissions securityRegistry)
            : base(view, container, "Text Viewer", "Shell", "TextViewer", PopupWindowState.Closed)
        {
            // Starts as an empty string rather than null, so the copy and save commands have text
            // to pass on before anything is assigned.
            Text = "";
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }
        #endregion

        #region public fields
        /// <summary>
        /// The backing field _text is what both commands read, so the last value assigned here is
        /// what gets copied or saved.
        /// </summary>
        public string Text { get { return _text; } set { _text = value; base.OnPropertyChanged("Text"); } }

        #region Copy cmd
        private RelayCommand _CopyCommand;
        public ICommand CopyCommand
        {
            get
            {
                if (_CopyCommand == null)
                {
                    _CopyCommand = new RelayCommand(
                        (param) =>
                        {
                            // Puts the current text on the system clipboard as plain text,
                            // replacing what was there.
                            System.Windows.Clipboard.SetText(_text, System.Windows.TextDataFormat.Text);
                        },
                        (param) => { return true; });
                }
                return _CopyCommand;
            }
        }
        #endregion

        #region Save cmd
        private RelayCommand _SaveCommand;
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand(
                        (param) =>
                        {
                            // Uses the Windows Forms save dialog, limited to .txt files.
                            // Cancelling writes nothing; OK writes the text to the chosen path and
                            // replaces any existing content in that file.
                            SaveFileDialog diag = new SaveFileDialog();
                            diag.Title = "Save Document";
                            diag.Filter = "Text Document|*.txt";
                            if (diag.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                            {
                                System.IO.File.WriteAllText(diag.FileName, _text);
                            }
                        },
                        (param) => { return true; });
                }
                return _SaveCommand;
            }
        }
        #endregion

        #endregion
    }
}
