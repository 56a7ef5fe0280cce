/*
 * Dialog window whose layout is loaded from its XAML markup when constructed.
 */
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace SunriseLauncher.Views
{
    public class EditServerView : Window
    {
        public EditServerView()
        {
            InitializeComponent();
        }

        void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }

        /// <summary>
        /// Close(result) hands this value back to whoever awaited ShowDialog.
        /// </summary>
        public void CloseWithResult(object result)
        {
            Close(result);
        }
    }
}
