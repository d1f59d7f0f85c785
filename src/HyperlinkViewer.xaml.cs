/*
 * Shows the given URI in the window's MediaElement, setting it only after the XAML components
 * exist.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Collage
{
    /// <summary>
    /// Interaction logic for HyperlinkViewer.xaml
    /// </summary>
    /// 
    public partial class HyperlinkViewer : Window
    {
        public HyperlinkViewer(Uri hyperlinkUri)
        {
            InitializeComponent();
            MediaElement.Source = hyperlinkUri;
        }
    }
}
