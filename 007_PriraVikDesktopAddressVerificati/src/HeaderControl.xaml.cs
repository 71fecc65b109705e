/*
 * A WPF user control that shows a caption label and a border line. Its properties keep no state of
 * their own: each one reads or writes a property on the lblCaption or llBorder element that
 * InitializeComponent builds from the XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace PriraVik.Desktop.AddressVerification
{
	/// <summary>
	/// Interaction logic for HeaderControl.xaml
	/// </summary>
	public partial class HeaderControl : UserControl
	{		
		public HeaderControl()
		{
			this.InitializeComponent();
		}

		public string Caption
		{
			get
			{
				// A direct cast: it returns null when Content is null, and throws if Content holds
				// a non-string object.
				return (string)this.lblCaption.Content;
			}

			set
			{
				this.lblCaption.Content = value;
			}
		}

		public double LineThickNess
		{
			get 
			{ 
				// Only the top edge is reported, because the setter controls only that edge.
				return this.llBorder.BorderThickness.Top; 
			}

			set 
			{ 
				// Setting 2 gives Thickness(0, 2, 0, 0), so any left, right or bottom thickness
				// set in XAML becomes zero.
				this.llBorder.BorderThickness = new Thickness(left : 0.0, top : value, right : 0.0, bottom : 0.0);
			}
		}

		public FontWeight Caption_FontWeight
		{
			get 
			{ 
				return this.lblCaption.FontWeight; 
			}
			
			set 
			{ 
				this.lblCaption.FontWeight = value; 
			}
		}

		public FontStyle Caption_FontStyle
		{
			get 
			{ 
				return this.lblCaption.FontStyle; 
			}
			
			set 
			{ 
				this.lblCaption.FontStyle = value; 
			}
		}

		public FontFamily Caption_FontFamily
		{
			get 
			{ 
				return this.lblCaption.FontFamily; 
			}
			
			set 
			{ 
				this.lblCaption.FontFamily = value; 
			}
		}

		public double Caption_FontSize
		{
			get 
			{ 
				return this.lblCaption.FontSize; 
			}
			
			set 
			{ 
				this.lblCaption.FontSize = value; 
			}
		}

		public Brush Caption_Foreground
		{
			get 
			{ 
				return this.lblCaption.Foreground; 
			}
			
			set 
			{ 
				this.lblCaption.Foreground = value; 
			}
		}
	}
}
