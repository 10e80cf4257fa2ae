/*
 * Gives the user control a Center point dependency property and copies each changed value onto the
 * toolGeo element's Center, keeping the inner geometry in step.
 */
using System.Windows;
using System.Windows.Controls;

namespace Spliner
{
    /// <summary>
    /// Interaction logic for Tool.xaml
    /// </summary>
    public partial class Tool : UserControl
    {
        public static readonly DependencyProperty CenterProperty =
            DependencyProperty.Register("Center", typeof(Point), 
            typeof(Tool), new PropertyMetadata(new Point(), OnCenterChanged));
        public Tool()
        {
            InitializeComponent();
        }

        public Point Center
        {
            get { return (Point)GetValue(CenterProperty); }
            set { SetValue(CenterProperty, value); }
        }

        /// <summary>
        /// WPF calls this only when the value actually changes, so toolGeo keeps its markup center
        /// until Center is first set.
        /// </summary>
        private static void OnCenterChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            (obj as Tool).toolGeo.Center = (Point)args.NewValue;
        }
    }
}
