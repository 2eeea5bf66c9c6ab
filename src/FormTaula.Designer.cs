using System.Drawing;
using System.Windows.Forms;

namespace facturacio
{
    partial class FormTaula
    {
        internal ToolStrip barra;
        internal ToolStripButton btnAlta, btnDesa, btnEsborra;
        internal Label Titol, Error;
        internal TextBox Codi;

        private void InitializeComponent()
        {
            barra = new ToolStrip();
            btnAlta = new ToolStripButton("Nuevo", null, btnAlta_Click);
            btnDesa = new ToolStripButton("Guardar", null, btnDesa_Click);
            btnEsborra = new ToolStripButton("Borrar", null, btnEsborra_Click);
            barra.Items.AddRange(new ToolStripItem[] { btnAlta, btnDesa, btnEsborra });
            Titol = new Label { Location = new Point(12, 35), AutoSize = true, Font = new Font(Font, FontStyle.Bold) };
            Codi = campText("Código:", 0, 80);
            Codi.KeyDown += Codi_KeyDown;
            Codi.Leave += Codi_Leave;
            Error = new Label { Dock = DockStyle.Bottom, Height = 24, ForeColor = Color.Red };
            Controls.AddRange(new Control[] { Titol, Error, barra });
            ClientSize = new Size(560, 400);
            StartPosition = FormStartPosition.CenterScreen;
        }

        /// <summary>
        /// A labelled text box on row fila of the fields, below the title, from x on.
        /// </summary>
        protected TextBox campText(string etiqueta, int fila, int ample, int x = 12)
        {
            TextBox camp = new TextBox { Location = new Point(x + 118, 65 + 30 * fila), Width = ample };
            Controls.Add(new Label { Text = etiqueta, Location = new Point(x, 68 + 30 * fila), AutoSize = true });
            Controls.Add(camp);
            return camp;
        }
    }
}
