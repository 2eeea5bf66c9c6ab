using System.Drawing;
using System.Windows.Forms;

namespace facturacio
{
    partial class FormPrincipal
    {
        internal MenuStrip menu;

        private void InitializeComponent()
        {
            menu = new MenuStrip();
            menu.Items.Add("&Clientes", null, mnuClients_Click);
            menu.Items.Add("&Productos", null, mnuProductes_Click);
            menu.Items.Add("&Facturas", null, mnuFactures_Click);
            menu.Items.Add("C&onfiguración", null, mnuConfiguracio_Click);
            ClientSize = new Size(640, 400);
            Controls.Add(menu);
            MainMenuStrip = menu;
            Text = "Facturación";
        }
    }
}
