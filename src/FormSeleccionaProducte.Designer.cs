using System.Drawing;
using System.Windows.Forms;

namespace facturacio
{
    partial class FormSeleccionaProducte
    {
        internal ListBox Llista;
        internal Button btnAccepta;

        private void InitializeComponent()
        {
            Llista = new ListBox { Dock = DockStyle.Fill };
            Llista.DoubleClick += Llista_DoubleClick;
            btnAccepta = new Button { Dock = DockStyle.Bottom, Text = "Aceptar", DialogResult = DialogResult.OK };
            Controls.AddRange(new Control[] { Llista, btnAccepta });
            AcceptButton = btnAccepta;
            ClientSize = new Size(360, 300);
            StartPosition = FormStartPosition.CenterParent;
            Text = "Seleccionar producto";
        }
    }
}
