using System.Drawing;
using System.Windows.Forms;

namespace facturacio
{
    partial class SplashScreen
    {
        private Label lblTitol;

        private void InitializeComponent()
        {
            lblTitol = new Label();
            lblTitol.Dock = DockStyle.Fill;
            lblTitol.Font = new Font(Font.FontFamily, 14);
            lblTitol.Text = "Facturación\n\nAbriendo la base de datos...";
            lblTitol.TextAlign = ContentAlignment.MiddleCenter;
            ClientSize = new Size(360, 160);
            Controls.Add(lblTitol);
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
        }
    }
}
