/*
 * Invoice window: the designer's header, line grid and totals controls go to a Factures object,
 * and grid and list events keep the totals current. A product code set in a line fills in its name
 * and price. A change to quantity or price recomputes the line amount, and a change to the line
 * amount recomputes the totals, so one product pick cascades through all three steps. Every grid
 * change sets factures.liniesCanviades.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Windows.Forms;

namespace facturacio
{
    public partial class FormFactures : FormTaula
    {
        internal Factures factures;
        Connexio connexio = new Connexio();

        public FormFactures()
        {
            InitializeComponent();
            factures = new Factures
            {
                CodiClient = CodiClient, NomClient = NomClient, Data = Data, Grid = Grid,
                ImportNet = ImportNet, BaseImposable = BaseImposable, tipusIVA = tipusIVA, ImportIVA = ImportIVA,
                tipusIRPF = tipusIRPF, ImportIRPF = ImportIRPF, ImportTotal = ImportTotal, FormaPagament = FormaPagament,
                DataCobrament = DataCobrament, ImportPendentCobrament = ImportPendentCobrament, Status = Status,
                btnImprimeix = btnImprimeix, Adjectiu = "facturas", TancaAlDesar = true,
                SQLwhere = "SELECT * FROM factures WHERE numero=",
                SQLtop1 = "SELECT * FROM factures WHERE 0",
                SQL2where = "SELECT * FROM factures_linies WHERE numero=",
                SQL2top1 = "SELECT * FROM factures_linies WHERE 0"
            };
            // Both lists use the form's own connection, which fila also uses for client and
            // product lookups.
            rutines.ompleLlista(tipusIVA, connexio.cnx, "SELECT * FROM tipusIVA");
            rutines.ompleLlista(FormaPagament, connexio.cnx, "SELECT * FROM formesPagament");
            Grid.DoubleBuffered(true);
            uneix(factures);
        }

        DataRow fila(string sql, object codi)
        {
            SQLiteCommand cmd = new SQLiteCommand(sql, connexio.cnx);
            cmd.Parameters.AddWithValue("@codi", codi);
            return rutines.getFirstRow(cmd);
        }

        /// <summary>
        /// Anything that is not a boxed decimal, such as DBNull or an empty cell, counts as 0.
        /// </summary>
        static decimal import(object valor)
        {
            return valor is decimal ? (decimal)valor : 0;
        }

        /// <summary>
        /// Sums importNet over the grid's lines, skipping the new-line row, and derives IVA, IRPF
        /// and total from that sum; with a net of 100.00, IVA at 21 and retention at 15, it shows
        /// 21.00, 15.00 and 106.00.
        /// </summary>
        void calculaTotals()
        {
            decimal net = 0;
            foreach (DataGridViewRow linia in Grid.Rows)
                if (!linia.IsNewRow)
                    net += import(linia.Cells["importNet"].Value);
            decimal iva = Math.Round(net * factures.percentatgeIVA / 100, 2);
            // IRPF applies only when the second entry, Con retención, is selected; Exento or no
            // selection gives 0.
            decimal irpf = tipusIRPF.SelectedIndex == 1 ? Math.Round(net * factures.percentatgeIRPF / 100, 2) : 0;
            ImportNet.Text = BaseImposable.Text = String.Format("{0:#,##0.00}", net);
            ImportIVA.Text = String.Format("{0:#,##0.00}", iva);
            ImportIRPF.Text = String.Format("{0:#,##0.00}", irpf);
            ImportTotal.Text = String.Format("{0:#,##0.00}", net + iva - irpf);
        }

        void CodiClient_Leave(object sender, EventArgs e)
        {
            if (factures.getModus() == "C")
                return;
            // The address parts are kept on factures rather than shown here; an unknown client
            // code clears the name.
            DataRow client = fila("SELECT * FROM clients WHERE codi=@codi", CodiClient.Text);
            NomClient.Text = client["nom"].ToString();
            factures.DireccioClient = client["direccio"].ToString();
            factures.CPclient = client["CP"].ToString();
            factures.PoblacioClient = client["poblacio"].ToString();
            factures.ProvinciaClient = client["provincia"].ToString();
            factures.PaisClient = client["pais"].ToString();
            factures.CIFclient = client["CIF"].ToString();
        }

        void tipusIVA_SelectedIndexChanged(object sender, EventArgs e)
        {
            DataRowView iva = tipusIVA.SelectedItem as DataRowView;
            // SelectedItem is a row of the bound tipusIVA table; with nothing selected the rate
            // falls back to 0.
            factures.percentatgeIVA = iva == null ? 0 : (decimal)iva["percentatge"];
            calculaTotals();
        }

        void tipusIRPF_SelectedIndexChanged(object sender, EventArgs e)
        {
            calculaTotals();
        }

        void Grid_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
                return;
            if (Grid.Columns[e.ColumnIndex].Name == "btnProducte")
            {
                FormSeleccionaProducte selecciona = new FormSeleccionaProducte(connexio.cnx);
                if (selecciona.ShowDialog(this) != DialogResult.OK || selecciona.Producte == null)
                    return;
                // On the grid's new-line row, a real row is first added to the second table of
                // factures.ds, which holds the lines, so the product code has a row to land in.
                if (Grid.Rows[e.RowIndex].IsNewRow)
                    factures.ds.Tables[1].Rows.Add(factures.ds.Tables[1].NewRow());
                // Setting the code raises CellValueChanged, which fills in the name and price.
                Grid.Rows[e.RowIndex].Cells["codiProducte"].Value = selecciona.Producte;
            }
            else if (Grid.Columns[e.ColumnIndex].Name == "btnEsborra" && !Grid.Rows[e.RowIndex].IsNewRow)
            {
                ((DataRowView)Grid.Rows[e.RowIndex].DataBoundItem).Delete();
                factures.liniesCanviades = true;
                calculaTotals();
            }
        }

        void Grid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
                return;
            DataGridViewCellCollection linia = Grid.Rows[e.RowIndex].Cells;
            switch (Grid.Columns[e.ColumnIndex].Name)
            {
                case "codiProducte":
                    DataRow producte = fila("SELECT * FROM productes WHERE codi=@codi", linia["codiProducte"].Value);
                    linia["nomProducte"].Value = producte["nom"];
                    // Setting preu raises this handler again, which recomputes importNet.
                    linia["preu"].Value = producte["preu"];
                    break;
                case "quantitat":
                case "preu":
                    // Both factors go through import, so an empty quantity or price gives 0; 3 ×
                    // 2.50 gives 7.50.
                    linia["importNet"].Value = Math.Round(import(linia["quantitat"].Value) * import(linia["preu"].Value), 2);
                    break;
                case "importNet":
                    calculaTotals();
                    break;
            }
            factures.liniesCanviades = true;
        }

        void Grid_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            string columna = Grid.Columns[e.ColumnIndex].Name;
            if (columna != "quantitat" && columna != "preu")
                return;
            string text = Convert.ToString(e.FormattedValue);
            // An empty cell is accepted; only non-empty text that does not parse as a decimal is
            // refused.
            bool error = text != "" && !rutines.IsNumeric(text);
            // factures.error remembers the last refusal, so the message is cleared once that cell
            // is fixed, and Error is left alone when no refusal is pending.
            if (error || factures.error)
                Error.Text = error ? "La cantidad y el precio deben ser numéricos." : "";
            // Cancel keeps the user in the cell until its value is numeric.
            factures.error = e.Cancel = error;
        }

        /// <summary>
        /// Mono's grid leaves the edited line uncommitted, and adds an empty line when its new row
        /// is clicked: lines are committed and empty ones are not saved.
        /// </summary>
        protected override void btnDesa_Click(object sender, EventArgs e)
        {
            // Select returns an array, so rows can be ended or deleted while looping over it.
            foreach (DataRow linia in factures.ds.Tables[1].Select())
                linia.EndEdit();
            // Rows with all four fields null are the empty lines that must not be saved.
            foreach (DataRow linia in factures.ds.Tables[1].Select("codiProducte IS NULL AND nomProducte IS NULL AND quantitat IS NULL AND preu IS NULL"))
                linia.Delete();
            // The base save runs through factures only after the lines are tidied.
            base.btnDesa_Click(sender, e);
        }

        void btnImprimeix_Click(object sender, EventArgs e)
        {
            new ImprimeixForm(this);
        }
    }
}
