/*
 * Borderless window shown while the database opens.
 */
using System.Windows.Forms;

namespace facturacio
{
    public partial class SplashScreen : Form
    {
        public SplashScreen()
        {
            InitializeComponent();
        }
    }
}
