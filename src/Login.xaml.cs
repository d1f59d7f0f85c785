/*
 * A login window that fills the name and subject boxes from the last saved login, then on OK
 * stores the teacher, subject and chosen purpose and closes; Cancel shuts the whole application
 * down.
 */
namespace Collage
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.IO;

    /// <summary>
    /// Interaction logic for Login.xaml
    /// </summary>
    public partial class Login : Window
    {
        public string Teacher;
        public string Subject;
        public string Purpose;
        public Login()
        {
            this.InitializeComponent();
            
            // Insert code required on object creation below this point.
            UsageCombo.SelectedIndex = 0;

            // Any failure while reading the saved login is swallowed, so the window still opens
            // with empty boxes.
            try
            {
                if (File.Exists(App.DataPath + "/Log/LastLogin.txt"))
                {
                    FileStream fs = new FileStream(App.DataPath + "/Log/LastLogin.txt", FileMode.Open, FileAccess.Read);
                    StreamReader sr = new StreamReader(fs);

                    // The file holds the name on its first line and the subject on its second.
                    TextName.Text = sr.ReadLine();
                    TextSubject.Text = sr.ReadLine();
                    sr.Close();
                    fs.Close();
                }
            }
            catch (Exception) { }
        }


        private void ok_btn_Click(object sender, RoutedEventArgs e)
        {
            // Only the first two usage entries map to a purpose; any other index, such as -1 with
            // nothing selected, shows a message and keeps the window open.
            if (UsageCombo.SelectedIndex == 0)
            {
                Purpose = "Preparation";
            }
            else if (UsageCombo.SelectedIndex == 1)
            {
                Purpose = "Teaching";
            }
            else
            {
                MessageBox.Show("Please select a Usage");
                return;
            }
            Teacher = TextName.Text;
            Subject = TextSubject.Text;
            this.Close();
        }

        private void cancel_btn_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.Shutdown();
        }
        
    }
}
