/*
 * Code-behind for a user control that builds its XAML content when constructed and exposes a
 * FileLoader that other code assigns.
 */
using System.Windows;
using System.Windows.Controls;
using Image = System.Windows.Controls.Image;

namespace Collage
{
    /// <summary>
    ///     Interaction logic for PageLoadingPanel.xaml
    /// </summary>
    public partial class PageLoadingPanel : UserControl
    {
        public PageLoadingPanel()
        {
            InitializeComponent();
        }

        public FileLoader FileLoader { get; set; }
    }
}
