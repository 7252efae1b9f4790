using System.Windows.Controls;

namespace Lorvalor.Platform.Setup.View.Pages
{
	/// <summary>
	/// Interaction logic for LicenseAgreementPage.xaml
	/// </summary>
	public partial class LicenseAgreementPage : Page
	{
		public LicenseAgreementPage()
		{
			InitializeComponent();
		}
	}
}
