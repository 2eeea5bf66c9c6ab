/*
 * Main window whose menu opens a new, modeless instance of the clients, products, invoices or
 * settings form on each click, so several copies can be open at once.
 */
using System;
using System.Windows.Forms;

namespace facturacio
{
    public partial class FormPrincipal : Form
    {
        public FormPrincipal()
        {
            InitializeComponent();
        }

        void mnuClients_Click(object sender, EventArgs e) { new FormClients().Show(); }
        void mnuProductes_Click(object sender, EventArgs e) { new FormProductes().Show(); }
        void mnuFactures_Click(object sender, EventArgs e) { new FormFactures().Show(); }
        void mnuConfiguracio_Click(object sender, EventArgs e) { new FormConfiguracio().Show(); }
    }
}
