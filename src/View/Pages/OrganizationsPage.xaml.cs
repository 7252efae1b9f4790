/*
 * Code-behind for the organizations page; the constructor only loads the XAML-defined layout and
 * adds no logic.
 */
using System.Windows;
using System.Windows.Controls;
using Lorvalor.Platform.Setup.Properties;

namespace Lorvalor.Platform.Setup.View.Pages
{
    /// <summary>
    /// Interaction logic for OrganizationsPage.xaml
    /// </summary>
    internal partial class OrganizationsPage : Page
    {

        internal OrganizationsPage()
        {
            InitializeComponent();
        }
    }
}
