/*
 * Backs the text-entry controls: a language switch for the rich text box, buttons that step the
 * font size, and detection at construction of which input languages are installed. Each language
 * radio button carries its CultureInfo in Tag. InitializeInputLanguages fills the Tag in, and the
 * Checked handler reads it back.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Collage
{
    /// <summary>
    /// Interaction logic for TextInputter.xaml
    /// </summary>
    public partial class TextInputter : InteractionEnabler
    {
        public TextInputter()
            : this(null)
        {
        }

        public TextInputter(PageViewer pageViewer)
            : base(pageViewer)
        {
            InitializeComponent();
            InitializeInputLanguages();
        }

        public void LanguageRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton languageButton = (RadioButton)e.Source;
            // Tag stays null for a button whose language was not found, so checking it leaves the
            // input language unchanged.
            CultureInfo inputLanguage = languageButton.Tag as CultureInfo;
            if (inputLanguage != null)
                InputLanguageManager.SetInputLanguage(TextInputRichTextBox, inputLanguage);
        }

        public void FontSizeDecreaseButton_Click(object sender, RoutedEventArgs e)
        {
            // The slider keeps the stepped value within its Minimum and Maximum.
            this.FontSizeSlider.Value -= 2.0;
        }

        public void FontSizeIncreaseButton_Click(object sender, RoutedEventArgs e)
        {
            this.FontSizeSlider.Value += 2.0;
        }

        public void InitializeInputLanguages()
        {
            // Both buttons start disabled and are enabled only if a matching language is
            // installed. If both en-GB and en-US are present, the one enumerated last ends up in
            // the English button's Tag.
            EnglishRadioButton.IsEnabled = false;
            KannadaRadioButton.IsEnabled = false;

            foreach (CultureInfo inputLanguage in InputLanguageManager.Current.AvailableInputLanguages)
            {
                if (inputLanguage.Name == "en-GB" ||
                    inputLanguage.Name == "en-US")
                {
                    this.EnglishRadioButton.Tag = inputLanguage;
                    this.EnglishRadioButton.IsEnabled = true;
                }

                if (inputLanguage.Name == "kn-IN")
                {
                    this.KannadaRadioButton.Tag = inputLanguage;
                    this.KannadaRadioButton.IsEnabled = true;
                }
            }
        }
    }
}
