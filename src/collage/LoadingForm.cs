using System.Windows.Forms;

namespace collage
{
    /// <summary>
    /// Startup dialog: the border, shadow and reflection chosen here are the defaults of the
    /// pictures added afterwards.
    /// </summary>
    public partial class LoadingForm : Form
    {
        public LoadingForm()
        {
            InitializeComponent();
            rbSimple.Text = Border.getSimpleBorder().sDescription;
            rbPolaroid.Text = Border.getPolaroidBorder().sDescription;
            rbWhite.Text = Border.getWhiteBorder().sDescription;
            rbTorn.Text = Border.getTornBorder().sDescription;
        }

        /// <summary>
        /// deco is the sName of the chosen border, so Border.fromName finds it.
        /// </summary>
        public void setDefaultValues(out string deco, out bool shadow, out bool reflect)
        {
            Border border = Border.getPolaroidBorder();
            if (rbSimple.Checked) border = Border.getSimpleBorder();
            else if (rbWhite.Checked) border = Border.getWhiteBorder();
            else if (rbTorn.Checked) border = Border.getTornBorder();
            deco = border.sName;
            shadow = cbShadow.Checked;
            reflect = cbReflection.Checked;
        }
    }
}
