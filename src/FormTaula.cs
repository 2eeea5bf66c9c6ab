/*
 * Base record form: uneix hands the shared controls to the Taula and starts it in mode C. After
 * that, the code box triggers reads and the tool strip buttons call the Taula's actions. uneix
 * must run before any of these handlers, because they all use the taula field.
 */
using System;
using System.Windows.Forms;

namespace facturacio
{
    /// <summary>
    /// Record form: joins a Taula to the code lookup, the tool strip and the closing check.
    /// </summary>
    public partial class FormTaula : Form
    {
        Taula taula;

        public FormTaula()
        {
            InitializeComponent();
        }

        internal void uneix(Taula t)
        {
            taula = t;
            t.Codi = Codi;
            t.Titol = Titol;
            t.Error = Error;
            t.Formulari = this;
            t.btnAlta = btnAlta;
            t.btnDesa = btnDesa;
            t.btnEsborra = btnEsborra;
            t.setModus("C");
        }

        void Codi_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                Codi_Leave(sender, e);
        }

        void Codi_Leave(object sender, EventArgs e)
        {
            // A record is read only in mode C with a code typed in; pressing Enter in the code box
            // takes the same path as leaving it.
            if (taula.getModus() == "C" && Codi.Text != "")
                taula.llegeix();
        }

        void btnAlta_Click(object sender, EventArgs e) { taula.setModus("A"); }
        protected virtual void btnDesa_Click(object sender, EventArgs e) { taula.desa(); }
        void btnEsborra_Click(object sender, EventArgs e) { taula.esborra(); }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Closing is cancelled only when there are unsaved changes and the user answers No.
            e.Cancel = taula.hiHaCanvis() && MessageBox.Show("Hay cambios sin guardar. ¿Cerrar sin guardar?", "ATENCIÓN",
                MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No;
            base.OnFormClosing(e);
        }
    }
}
