using System.Windows.Controls;

namespace Lorvalor.Platform.Setup.View.Pages
{
	/// <summary>
	/// Interaction logic for WelcomePage.xaml
	/// </summary>
	public partial class WelcomePage : Page
	{
		public WelcomePage()
		{
			InitializeComponent();
		}
	}
}
