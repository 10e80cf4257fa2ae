/*
 * Code-behind for the main window; its constructor only loads the window's markup-defined content.
 */
using System.Windows;
using System.Windows.Controls;

namespace Spliner
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }
    }
}
