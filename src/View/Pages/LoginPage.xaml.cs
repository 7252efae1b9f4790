using System.Windows;
using System.Windows.Controls;

namespace Lorvalor.Platform.Setup.View.Pages
{
	/// <summary>
	/// Interaction logic for LoginPage.xaml
	/// </summary>
	public partial class LoginPage : Page
	{
		/// <summary>
		/// Has no logic of its own; content comes from the XAML.
		/// </summary>
		public LoginPage()
		{
			InitializeComponent();
		}
	}
}
