/*
 * Dialog whose getters return the chosen output width and height, limited by its spin boxes to
 * 640–3000 and 480–3000.
 */
using System.Windows.Forms;

namespace collage
{
    public partial class OptionsForm : Form
    {
        public OptionsForm()
        {
            InitializeComponent();
        }

        public int getWidth()
        {
            return (int)nudWidth.Value;
        }

        public int getHeight()
        {
            return (int)nudHeight.Value;
        }
    }
}
