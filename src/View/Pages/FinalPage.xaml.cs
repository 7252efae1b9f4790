using System.Windows.Controls;

namespace Lorvalor.Platform.Setup.View.Pages
{
	/// <summary>
	/// Interaction logic for FinalPage.xaml
	/// </summary>
	public partial class FinalPage : Page
	{
		/// <summary>
		/// Has no logic of its own; content comes from the XAML.
		/// </summary>
		public FinalPage()
		{
			InitializeComponent();
		}
	}
}
