/*
 * Hosts the setup UI, with a new SetupMainWindowViewModel as its data context. Maximizing is
 * undone by resetting the state to Normal on every state change. A left-button press anywhere on
 * the window drags it, and click handlers minimize or close it.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Lorvalor.Platform.Setup.ViewModel;

namespace Lorvalor.Platform.Setup.View
{
	/// <summary>
	/// Interaction logic for SetupMainWindow.xaml
	/// </summary>
	public partial class SetupMainWindow : Window
	{
		public SetupMainWindow()
		{
			InitializeComponent();

            DataContext = new SetupMainWindowViewModel();
            StateChanged += OnWindowStateChanged;
		}
        private void OnWindowStateChanged(Object sender, EventArgs eventArgs)
        {
            if (WindowState == WindowState.Maximized)
                WindowState = WindowState.Normal;
        }

        private void MinimizeSetupOnClick(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }

        private void CloseSetupOnClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
	        base.OnMouseLeftButtonDown(e);

	        // DragMove needs the left button held down, which is true inside this handler.
	        DragMove();
        }
	}
}
