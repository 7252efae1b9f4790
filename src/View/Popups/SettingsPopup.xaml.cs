using System.Windows;
using System.Windows.Controls;

namespace Lorvalor.Platform.Setup.View.Popups
{
	/// <summary>
	/// Interaction logic for SettingsPopup.xaml
	/// </summary>
	public partial class SettingsPopup : UserControl
	{
		/// <summary>
		/// Bound through the inherited DataContext; this class holds no logic of its own.
		/// </summary>
		public SettingsPopup()
		{
			InitializeComponent();
        }
	}
}
