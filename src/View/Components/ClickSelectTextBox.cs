/*
 * Makes a text box select all its text when it gains keyboard focus or is double-clicked, and
 * makes the first click on an unfocused box only focus it. The constructor registers its handlers
 * with handledEventsToo set to true, so they still run after the base TextBox has handled those
 * events. The click handler's Focus call then raises the focus event, whose handler selects the
 * text.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Lorvalor.Platform.Setup.View.Components
{
    class ClickSelectTextBox : TextBox
    {
        public ClickSelectTextBox()
        {
            AddHandler(PreviewMouseLeftButtonDownEvent,new MouseButtonEventHandler(SelectivelyIgnoreMouseButton),true);
            AddHandler(GotKeyboardFocusEvent,new RoutedEventHandler(SelectAllText),true);
            AddHandler(MouseDoubleClickEvent,new RoutedEventHandler(SelectAllText),true);
        }

        static void SelectivelyIgnoreMouseButton(object sender, MouseButtonEventArgs e)
        {
            // Walks up the visual tree from the clicked element to the enclosing TextBox; if there
            // is none, the click passes through untouched.
            DependencyObject parent = e.OriginalSource as UIElement;

            while (parent != null && !(parent is TextBox))
                parent = VisualTreeHelper.GetParent(parent);

            if (parent == null) return;

            TextBox textBox = (TextBox) parent;
            if (textBox.IsKeyboardFocusWithin) return;

            textBox.Focus();
            // Marking the click handled stops the TextBox from placing the caret, which would
            // clear the select-all done on focus.
            e.Handled = true;
        }

        static void SelectAllText(object sender, RoutedEventArgs e)
        {
            if (e.OriginalSource is TextBox textbox)
            {
                textbox.SelectAll();
            }
        }
    }
}
