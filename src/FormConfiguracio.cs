/*
 * Edits the settings row with codi 1 in parametres. The constructor fills both lists and then
 * copies that row into the controls. The Guardar button checks the two numeric fields, copies the
 * controls back into the row and writes it through the same Dades object.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Windows.Forms;

namespace facturacio
{
    public partial class FormConfiguracio : Form
    {
        Dades dades;

        public FormConfiguracio()
        {
            InitializeComponent();
            SQLiteConnection cnx = new Connexio().cnx;
            // The lists are filled before the row is read, because setting SelectedValue further
            // down can only select an item that is already bound.
            rutines.ompleLlista(TipusIVA, cnx, "SELECT * FROM tipusIVA");
            rutines.ompleLlista(FormaPagament, cnx, "SELECT * FROM formesPagament");
            dades = new Dades(cnx);
            dades.getFirstRowEditable("SELECT * FROM parametres WHERE codi=1");
            Empresa.Text = dades.row[0].ToString();
            NumeroFactura.Text = dades.row["numeroFactura"].ToString();
            PercentatgeIRPF.Text = dades.row["percentatgeIRPF"].ToString();
            ExemptIRPF.Checked = dades.row.Field<bool>("exemptIRPF");
            // ompleLlista reads the codes as strings, so the stored code is passed as a string to
            // match a list item.
            TipusIVA.SelectedValue = dades.row["tipusIVA"].ToString();
            FormaPagament.SelectedValue = dades.row["formaPagament"].ToString();
        }

        void btnDesa_Click(object sender, EventArgs e)
        {
            Valida valida = new Valida
            {
                Camps = new List<object> { NumeroFactura, PercentatgeIRPF },
                Validacio = new List<Type> { typeof(int), typeof(decimal) },
                lblError = Error
            };
            // If a check fails, nothing is written to the row.
            if (!valida.ValidaCamps())
                return;
            dades.row[0] = Empresa.Text;
            dades.row["numeroFactura"] = NumeroFactura.Text;
            dades.row["percentatgeIRPF"] = PercentatgeIRPF.Text;
            dades.row["exemptIRPF"] = ExemptIRPF.Checked;
            dades.row["tipusIVA"] = Convert.ToString(TipusIVA.SelectedValue);
            dades.row["formaPagament"] = Convert.ToString(FormaPagament.SelectedValue);
            dades.setDataRow();
            Error.Text = "¡Guardado!";
        }
    }
}
