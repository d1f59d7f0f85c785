using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Reflection;



namespace Collage
{
    public partial class ColorSelector : UserControl
    {
        #region constructors

        /// <summary>
        /// Setting the string after InitializeComponent fills InitialColors, and from that
        /// RecentColors, with the default colours.
        /// </summary>
        public ColorSelector()
        {
            InitializeComponent();
            this.InitialColorsString = DefaultInitialColorsString;
        }

        #endregion

        #region DepViz: Auto-generated methods

        #region SelectedColor property

        public static readonly DependencyProperty SelectedColorProperty = DependencyProperty.Register("SelectedColor", typeof(Color), typeof(ColorSelector), new PropertyMetadata(new PropertyChangedCallback(OnSelectedColorChanged)));

        public Color SelectedColor
        {
            get
            {
                return (Color)GetValue(SelectedColorProperty);
            }
            set
            {
                SetValue(SelectedColorProperty, value);
            }
        }

        private static void OnSelectedColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ColorSelector c = d as ColorSelector;
            if (c != null)
            {
                c.OnSelectedColorChanged(e);
            }
        }

        /// <summary>
        /// Keeps the most recent colours in a list of fixed length: the previous colour moves to
        /// the front.
        /// </summary>
        protected virtual void OnSelectedColorChanged(DependencyPropertyChangedEventArgs e)
        {
            Color oldColor = (Color)e.OldValue;
            Color newColor = (Color)e.NewValue;

            this.SelectedColorBrush = new SolidColorBrush(newColor);

            // RecentColors should currently contain a null color, which was the previous color
            // of the combo box when it was first loaded.
            if (oldColor != Color.FromArgb(0, 0, 0, 0))
            {
                // If the user had selected more than one
                if (this.RecentColors.Count > 0)
                {
                    // If the new color is already in the recent colors list, remove it.
                    if (this.RecentColors.Contains(newColor))
                    {
                        // If the new colour is already in the list it is removed so it does not
                        // appear twice; otherwise the oldest entry is dropped. Either way, the
                        // insert below keeps the count the same, unless the old colour was
                        // listed too.
                        this.RecentColors.Remove(newColor);
                    }
                    // Otherwise (and if the user had selected more than one color), remove the oldest color in the list,
                    // unless the old color is listed already and only moves.
                    else if (!this.RecentColors.Contains(oldColor))
                    {
                        this.RecentColors.RemoveAt(this.RecentColors.Count - 1);
                    }

                    // Add the old color back at the beginning of the recent colors combo box; one
                    // picked from the list while the first colour was unset is still listed, and
                    // moves there rather than appearing twice.
                    this.RecentColors.Remove(oldColor);
                    this.RecentColors.Insert(0, oldColor);
                }
            }

            ColorChangedEventArgs args = new ColorChangedEventArgs(oldColor, newColor);

            // Raised after RecentColors has been updated, so handlers see the new list.
            if (SelectedColorChanged != null) SelectedColorChanged(this, args);
        }

        #endregion

        #region SelectedColorBrush property

        public static readonly DependencyProperty SelectedColorBrushProperty = DependencyProperty.Register("SelectedColorBrush", typeof(SolidColorBrush), typeof(ColorSelector), new PropertyMetadata(new PropertyChangedCallback(OnSelectedColorBrushChanged)));

        public SolidColorBrush SelectedColorBrush
        {
            get
            {
                return (SolidColorBrush)GetValue(SelectedColorBrushProperty);
            }
            protected set
            {
                SetValue(SelectedColorBrushProperty, value);
            }
        }

        private static void OnSelectedColorBrushChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ColorSelector c = d as ColorSelector;
            if (c != null)
            {
                c.OnSelectedColorBrushChanged(e);
            }
        }

        protected virtual void OnSelectedColorBrushChanged(DependencyPropertyChangedEventArgs e)
        {
            // Brushes are frozen as they are set, which makes them read-only and lets them be
            // shared.
            if (e.NewValue != null)
            {
                ((SolidColorBrush)e.NewValue).Freeze();
            }
        }

        #endregion

        #region RecentColors property

        public static readonly DependencyProperty RecentColorsProperty = DependencyProperty.Register("RecentColors", typeof(ObservableCollection<Color>), typeof(ColorSelector), new PropertyMetadata(new PropertyChangedCallback(OnRecentColorsChanged)));

        public ObservableCollection<Color> RecentColors
        {
            get
            {
                return (ObservableCollection<Color>)GetValue(RecentColorsProperty);
            }
            set
            {
                SetValue(RecentColorsProperty, value);
            }
        }

        private static void OnRecentColorsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ColorSelector c = d as ColorSelector;
            if (c != null)
            {
                c.OnRecentColorsChanged(e);
            }
        }

        protected virtual void OnRecentColorsChanged(DependencyPropertyChangedEventArgs e)
        {
        }

        #endregion

        #region InitialColors property

        public static readonly DependencyProperty InitialColorsProperty = DependencyProperty.Register("InitialColors", typeof(ObservableCollection<Color>), typeof(ColorSelector), new PropertyMetadata(new PropertyChangedCallback(OnInitialColorsChanged)));

        public ObservableCollection<Color> InitialColors
        {
            get
            {
                return (ObservableCollection<Color>)GetValue(InitialColorsProperty);
            }
            set
            {
                SetValue(InitialColorsProperty, value);
            }
        }

        private static void OnInitialColorsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ColorSelector c = d as ColorSelector;
            if (c != null)
            {
                c.OnInitialColorsChanged(e);
            }
        }

        protected virtual void OnInitialColorsChanged(DependencyPropertyChangedEventArgs e)
        {
            // Assigns the same collection instance, so later changes to the recent colours also
            // change InitialColors.
            this.RecentColors = (ObservableCollection<Color>)e.NewValue;
        }

        #endregion

        #region InitialColorsString property

        public static readonly DependencyProperty InitialColorsStringProperty = DependencyProperty.Register("InitialColorsString", typeof(string), typeof(ColorSelector), new PropertyMetadata(new PropertyChangedCallback(OnInitialColorsStringChanged)));

        public string InitialColorsString
        {
            get
            {
                return (string)GetValue(InitialColorsStringProperty);
            }
            set
            {
                SetValue(InitialColorsStringProperty, value);
            }
        }

        private static void OnInitialColorsStringChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ColorSelector c = d as ColorSelector;
            if (c != null)
            {
                c.OnInitialColorsStringChanged(e);
            }
        }

        /// <summary>
        /// Builds the colour list from a comma-separated string of colour names. "Red, Green, Blue"
        /// gives three colours, and names that match nothing are skipped.
        /// </summary>
        protected virtual void OnInitialColorsStringChanged(DependencyPropertyChangedEventArgs e)
        {
            ObservableCollection<Color> colors = new ObservableCollection<Color>();
            
            if (e.NewValue != null)
            {
                string colorString = (string)e.NewValue;

                IList<string> colorStrings = colorString.Split(new char[] { ',' });

                foreach (string individualColor in colorStrings )
                {
                    string caseCorrectColorString = individualColor.Trim().ToLower();
                    PropertyInfo[] colorProperties = typeof(Colors).GetProperties();

                    foreach (PropertyInfo propertyInfo in colorProperties)
                    {
                        // Names are matched against the properties of Colors ignoring case, so
                        // "RED" and "red" both match Red.
                        if (caseCorrectColorString == propertyInfo.Name.ToLower())
                        {
                            colors.Add((Color)propertyInfo.GetValue(null, null));
                            break;
                        }
                    }
                }
            }

            // Null input results in an empty list rather than null.
            this.InitialColors = colors;
        }


        #endregion
        #endregion

        #region events

        /// <summary>
        /// A public static field, so changing it affects only ColorSelector controls created
        /// afterwards.
        /// </summary>
        public static string DefaultInitialColorsString = "Red, Green, Blue";

        public event EventHandler<ColorChangedEventArgs> SelectedColorChanged;

        #endregion

        private void ColorDialogButton_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.ColorDialog dialog = new System.Windows.Forms.ColorDialog();
            // The WPF colour is converted for the Windows Forms dialog and back again; alpha is
            // kept in both directions.
            dialog.Color = ColorToColor(this.SelectedColor);

            System.Windows.Forms.DialogResult colorResult = dialog.ShowDialog();
            // A cancelled dialog leaves the selected colour unchanged.
            if (colorResult == System.Windows.Forms.DialogResult.OK)
            {
                this.SelectedColor = ColorToColor(dialog.Color);
            }
        }

        private void RecentColorButton_Click(object sender, RoutedEventArgs e)
        {
            // Each recent-colour button carries its Color in its Tag, bound from the list item.
            Button sourceButton = (Button)e.Source;

            this.SelectedColor = (Color)sourceButton.Tag;
        }

        #region helper methods
        /// <summary>
        /// Converts <see cref="System" />.<see cref="System.Windows.Media" />.<see cref="System.Windows.Media.Color" /> to <see cref="System" />.<see cref="System.Drawing" />.<see cref="System.Drawing.Color" />.
        /// </summary>
        /// <param name="color">The <see cref="System" />.<see cref="System.Windows.Media" />.<see cref="System.Windows.Media.Color" /> to convert.</param>
        /// <returns>An equivalent <see cref="System"/>.<see cref="System.Drawing" />.<see cref="System.Drawing.Color" />.</returns>
        protected System.Drawing.Color ColorToColor(System.Windows.Media.Color color)
        {
            return System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B);
        }

        /// <summary>
        /// Converts <see cref="System" />.<see cref="System.Drawing" />.<see cref="System.Drawing.Color" /> to <see cref="System" />.<see cref="System.Windows.Media" />.<see cref="System.Windows.Media.Color" />.
        /// </summary>
        /// <param name="color">The <see cref="System" />.<see cref="System.Drawing" />.<see cref="System.Drawing.Color" /> to convert.</param>
        /// <returns>An equivalent <see cref="System"/>.<see cref="System.Windows.Media" />.<see cref="System.Windows.Media.Color" />.</returns>
        protected System.Windows.Media.Color ColorToColor(System.Drawing.Color color)
        {
            return System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B);
        }

        #endregion
    }
}
