/*
 * Invoice form logic on top of StatusFactures. It moves the invoice header between the controls
 * and ds.Tables[0], binds the invoice lines in a second table to Grid, and checks the header
 * before saving. It also numbers new invoices from the parametres row with codi=1. For a new
 * invoice, inicialitzaAlta proposes the stored number plus one, and inserta writes the saved
 * number back, so the two keep the sequence. New rows are filled by ompleDataRow and loaded ones
 * by ompleDataTable. Both save paths first commit a grid row that still has pending edits.
 */
using System;
using System.Data;
using System.Drawing;
using System.Data.SQLite;
using System.Windows.Forms;

namespace facturacio
{
    class Factures : StatusFactures
    {
        
        public TextBox CodiClient;
        public DateTimePicker Data;
        public TextBox ImportNet;
        public ComboBox tipusIVA;
        /// <summary>
        /// Percentages have no control of their own. They are loaded from the invoice row
        /// (percentatgeIRPF also comes from parametres for a new invoice) and written back as they
        /// are.
        /// </summary>
        public decimal percentatgeIVA;
        public decimal percentatgeIRPF;
        public ComboBox tipusIRPF;
        public TextBox ImportIVA;
        public TextBox ImportIRPF;
        public TextBox ImportTotal;
        public TextBox BaseImposable;
        public TextBox NomClient;
        /// <summary>
        /// The client's address fields are held as plain strings. They are copied into and out of
        /// the invoice row, so the invoice stores the client details it was saved with.
        /// </summary>
        public string DireccioClient;
        public string CPclient;
        public string PoblacioClient;
        public string ProvinciaClient;
        public string PaisClient;
        public string CIFclient;
        public ComboBox FormaPagament;
        /// <summary>
        /// Amount already collected. It is loaded from the invoice row and subtracted from the
        /// total to get the pending amount.
        /// </summary>
        public decimal ImportCobrat;
        public string ObservacionsCobrament;
        public DataGridView Grid;

        /// <summary>
        /// Reads every header value from the first row of ds.Tables[0], so that row must exist.
        /// Columns read with Field&lt;T&gt; into non-nullable types (data, the percentages,
        /// tipusIRPF, importTotal, dataCobrament, importCobrat) must not hold DBNull, or the cast
        /// throws.
        /// </summary>
        protected override void ompleTextBox()
        {
            CodiClient.Text = ds.Tables[0].Rows[0]["codiClient"].ToString();
            Data.Value =  ds.Tables[0].Rows[0].Field<DateTime>("data");
            setStatusFactures(ds.Tables[0].Rows[0]["status"].ToString());
            ImportNet.Text = ds.Tables[0].Rows[0]["importNet"].ToString();
            tipusIVA.SelectedValue = ds.Tables[0].Rows[0]["tipusIVA"].ToString();
            percentatgeIVA = ds.Tables[0].Rows[0].Field<decimal>("percentatgeIVA");
            tipusIRPF.SelectedIndex = ds.Tables[0].Rows[0].Field<short>("tipusIRPF");
            percentatgeIRPF = ds.Tables[0].Rows[0].Field<decimal>("percentatgeIRPF");
            // Amounts are shown with two decimals and the current culture's separators: 1234.5
            // shows as 1,234.50 under an English culture and as 1.234,50 under a Spanish one.
            ImportIVA.Text = String.Format( "{0:#,##0.00}",ds.Tables[0].Rows[0]["importIVA"]);
            ImportIRPF.Text = String.Format("{0:#,##0.00}", ds.Tables[0].Rows[0]["importIRPF"]);
            BaseImposable.Text = String.Format("{0:#,##0.00}", ds.Tables[0].Rows[0]["baseImposable"]);
            decimal import = ds.Tables[0].Rows[0].Field<decimal>("importTotal");
            ImportTotal.Text = String.Format("{0:#,##0.00}", import);
            NomClient.Text = ds.Tables[0].Rows[0]["nomClient"].ToString();
            DireccioClient = ds.Tables[0].Rows[0]["direccioClient"].ToString();
            CPclient = ds.Tables[0].Rows[0]["CPclient"].ToString();
            PoblacioClient = ds.Tables[0].Rows[0]["poblacioClient"].ToString();
            ProvinciaClient = ds.Tables[0].Rows[0]["provinciaClient"].ToString();
            PaisClient = ds.Tables[0].Rows[0]["paisClient"].ToString();
            CIFclient = ds.Tables[0].Rows[0]["CIFclient"].ToString();
            DataCobrament.Text = ds.Tables[0].Rows[0].Field < DateTime>("dataCobrament").ToShortDateString();
            ImportCobrat = ds.Tables[0].Rows[0].Field<decimal>("importCobrat");
            // Pending amount is the total minus the collected amount: a total of 121.00 with 50.00
            // collected shows 71.00.
            ImportPendentCobrament.Text = String.Format("{0:#,##0.00}", import-ImportCobrat);
            ObservacionsCobrament = ds.Tables[0].Rows[0]["observacionsCobrament"].ToString();
            // When the combo has no current selection, it is set to 0 instead of the stored code.
            // Either way, its text is then overwritten with the stored payment-method name.
            if (FormaPagament.SelectedValue == null)
                FormaPagament.SelectedValue = 0;
            else
                FormaPagament.SelectedValue = ds.Tables[0].Rows[0].Field<short>("codiFormaPagament");
            FormaPagament.Text = ds.Tables[0].Rows[0]["nomFormaPagament"].ToString();
        }

        /// <summary>
        /// Fills row for a new invoice. The number comes from Codi as an integer, and amounts are
        /// parsed back from their formatted text with rutines.convertToDecimal. The collection
        /// fields always start as 1 January 1900, zero collected and no observations.
        /// </summary>
        protected override void ompleDataRow()
        {
            row["numero"] = Convert.ToInt32(Codi.Text);
            row["codiClient"] = CodiClient.Text;
            row["data"] = Data.Value.Date;
            row["status"] = "";
            row["importNet"] = rutines.convertToDecimal(ImportNet.Text);
            row["tipusIVA"] = tipusIVA.SelectedValue;
            row["percentatgeIVA"] = percentatgeIVA;
            row["tipusIRPF"] = tipusIRPF.SelectedIndex;
            row["percentatgeIRPF"] = percentatgeIRPF;
            row["importIVA"] = rutines.convertToDecimal(ImportIVA.Text);
            row["importIRPF"] = rutines.convertToDecimal(ImportIRPF.Text);
            row["baseImposable"] = rutines.convertToDecimal(BaseImposable.Text);
            row["importTotal"] = rutines.convertToDecimal(ImportTotal.Text);
            row["nomClient"] = NomClient.Text;
            row["direccioClient"] = DireccioClient;
            row["provinciaClient"] = ProvinciaClient;
            row["CPclient"] = CPclient;
            row["poblacioClient"] = PoblacioClient;
            row["paisClient"] = PaisClient;
            row["CIFclient"] = CIFclient;
            // Day and month are both 01, so this parse gives the same date whether the culture
            // reads the day or the month first.
            row["dataCobrament"] = DateTime.Parse("01/01/1900");
            row["ImportCobrat"] = 0;
            row["ObservacionsCobrament"] = "";
            // When no payment method is selected, code 0 is stored, together with whatever text
            // the combo shows as the name.
            if (FormaPagament.SelectedValue == null )
                row["codiFormaPagament"] = 0;
            else
                row["codiFormaPagament"] = FormaPagament.SelectedValue;
            row["nomFormaPagament"] = FormaPagament.Text;
        }
        /// <summary>
        /// Updates the loaded invoice's first row in place. numero, status and the collection
        /// fields are left untouched, so editing an invoice keeps its payment data. Unlike
        /// ompleDataRow, amounts are assigned as text for the column to convert.
        /// </summary>
        protected override void ompleDataTable()
        {
            ds.Tables[0].Rows[0]["codiClient"] = rutines.evitaNulls(ds.Tables[0].Rows[0]["codiClient"].GetType(), CodiClient.Text);
            ds.Tables[0].Rows[0]["data"] = Data.Value.Date;
            ds.Tables[0].Rows[0]["importNet"] = ImportNet.Text;
            ds.Tables[0].Rows[0]["tipusIVA"] = tipusIVA.SelectedValue;
            ds.Tables[0].Rows[0]["percentatgeIVA"] = percentatgeIVA;
            ds.Tables[0].Rows[0]["tipusIRPF"] = tipusIRPF.SelectedIndex;
            ds.Tables[0].Rows[0]["percentatgeIRPF"] = percentatgeIRPF;
            ds.Tables[0].Rows[0]["importIVA"] = ImportIVA.Text;
            ds.Tables[0].Rows[0]["importIRPF"] = ImportIRPF.Text;
            ds.Tables[0].Rows[0]["importTotal"] = ImportTotal.Text;
            ds.Tables[0].Rows[0]["baseImposable"] = BaseImposable.Text;
            ds.Tables[0].Rows[0]["nomClient"] = NomClient.Text;
            ds.Tables[0].Rows[0]["direccioClient"] = DireccioClient;
            ds.Tables[0].Rows[0]["provinciaClient"] = ProvinciaClient;
            ds.Tables[0].Rows[0]["CPclient"] = CPclient;
            ds.Tables[0].Rows[0]["poblacioClient"] = PoblacioClient;
            ds.Tables[0].Rows[0]["paisClient"] = PaisClient;
            ds.Tables[0].Rows[0]["CIFclient"] = CIFclient;
            if (FormaPagament.SelectedValue == null)
                ds.Tables[0].Rows[0]["codiFormaPagament"] = 0;
            else
                ds.Tables[0].Rows[0]["codiFormaPagament"] = FormaPagament.SelectedValue;
            ds.Tables[0].Rows[0]["nomFormaPagament"] = FormaPagament.Text;
        }

        /// <summary>
        /// Checks stop at the first failure, which sets Error and focuses the control. True comes
        /// back only when the client code is present and numeric and the grid holds a line.
        /// RowCount includes the blank new-row entry a DataGridView shows when users may add rows,
        /// so one real line plus that entry gives 2.
        /// </summary>
        protected override Boolean validaCamps()
        {
            bool retorna = false;
            if (string.IsNullOrWhiteSpace(CodiClient.Text))
            {
                this.Error.Text = "Falta el código de cliente.";
                this.CodiClient.Focus();
            }
              else if (!rutines.IsNumeric(CodiClient.Text))
            {

                this.Error.Text = "El código de cliente ha de ser numérico.";
                CodiClient.Focus();
            }
            else if (this.Grid.RowCount < 2)
            {
                    this.Error.Text = "La factura debe tener por lo menos una línea.";
                    this.Grid.Focus();
            }
            else
                retorna = true;

            return retorna;
        }


        protected override Boolean inserta()
        {
            // Form.Validate runs validation on the active control while the grid's current row has
            // uncommitted edits. error is checked afterwards, before anything is inserted.
            if(this.Grid.IsCurrentRowDirty)
                Formulari.Validate();
            
            if (!error)
            {
                 
                // After a successful insert, the invoice number is written to the parametres row
                // with codi=1, which inicialitzaAlta reads to propose the next number: saving
                // invoice 42 makes the next proposal 43. True comes back only if exactly one
                // parametres row was updated.
                if (base.inserta())
                {
                    int numeroFactura = Convert.ToInt32(Codi.Text);
                    SQLiteCommand cmd = new SQLiteCommand("UPDATE parametres SET numeroFactura=@numeroFactura WHERE codi=1", connexio.cnx);
                    cmd.Parameters.AddWithValue("@numeroFactura", numeroFactura);
                    
                    if (cmd.ExecuteNonQuery() == 1)
                        return true;
                    else

                        return false;
                             
                }
                else
                    return false;

               
            }
            return false;
        }


        /// <summary>
        /// Fills the lines into ds under the name Factures_linies and then addresses them as
        /// Tables[1], which relies on the header being the only table before it.
        /// </summary>
        protected override bool generaBuilder2(string Sql)
        {
            int iniciador = 1; 
            liniesCanviades = false;
            adapter2 = new SQLiteDataAdapter(Sql, connexio.cnx);
            adapter2.Fill(this.ds, "Factures_linies");
            // New lines take this invoice's number as their numero, and numerador is generated
            // locally by the DataTable.
            this.ds.Tables[1].Columns["numero"].DefaultValue = Codi.Text;
            this.ds.Tables[1].Columns["numerador"].AutoIncrement = true;

            //Insertem aquest codi per aconseguir que el numerador comenci desde l'ultim valor afegit i no des del 1
            if (ds.Tables[1].Rows.Count > 0)
                iniciador = Convert.ToInt32(ds.Tables[1].Compute("max(numerador)", String.Empty)) + 1;
            this.ds.Tables[1].Columns["numerador"].AutoIncrementSeed = iniciador;
            // The builder attaches itself to adapter2 and supplies its insert, update and delete
            // commands, so no reference to it needs to be kept.
            new SQLiteCommandBuilder(adapter2);
            //--------------Fi-----------------------

            this.Grid.Enabled = false;  //només activo el grid al final de tot per a que no faci events amb la commandbuilder encara no creada

            // Clearing DataSource and the columns before rebinding removes the bound columns and
            // both button columns from any earlier load, so a reload does not add them twice.
            this.Grid.DataSource = null;
            this.Grid.Columns.Clear();
            this.Grid.DataSource = ds;
            this.Grid.DataMember = "Factures_linies";
            this.Grid.Columns["numero"].Visible = false;
            this.Grid.Columns["numerador"].Visible = false;

            this.Grid.Columns["codiProducte"].HeaderText = "Producto";
            this.Grid.Columns["codiProducte"].Width = 75;
            this.Grid.Columns["nomProducte"].HeaderText = "Descripción";
            this.Grid.Columns["nomProducte"].Width = 468;
            this.Grid.Columns["quantitat"].HeaderText = "Cantidad";
            this.Grid.Columns["quantitat"].Width = 75;
            this.Grid.Columns["quantitat"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.Grid.Columns["preu"].HeaderText = "Precio";
            this.Grid.Columns["preu"].Width = 75;
            this.Grid.Columns["preu"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.Grid.Columns["importNet"].HeaderText = "Importe";
            this.Grid.Columns["importNet"].Width = 75;
            this.Grid.Columns["importNet"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.Grid.Columns["importNet"].ReadOnly = true;

            


           

            // Product-picker button column, placed at display position 3 rather than at the end.
            // With UseColumnTextForButtonValue set, every cell shows the column's Text.
            DataGridViewButtonColumn btnProducte = new DataGridViewButtonColumn();
            btnProducte.HeaderText = "";
            btnProducte.Name = "btnProducte";
            btnProducte.Text = "...";
            btnProducte.ToolTipText = "Seleccionar Producto";
            btnProducte.CellTemplate.Style.Font = new Font(Grid.Font.FontFamily, 8); 
            btnProducte.Width = 20;
            btnProducte.UseColumnTextForButtonValue = true;
            btnProducte.DisplayIndex = 3;
            this.Grid.Columns.Add(btnProducte);

            // Delete button column, added last under the name btnEsborra.
            DataGridViewButtonColumn btnDelete = new DataGridViewButtonColumn();
            btnDelete.HeaderText = "";
            btnDelete.Name = "btnEsborra";
            btnDelete.Text = "X";
            btnDelete.ToolTipText = "Borrar línea de factura";
            btnDelete.CellTemplate.Style.Font = new Font(Grid.Font.FontFamily, 8); 
            btnDelete.Width = 20;
            btnDelete.UseColumnTextForButtonValue = true;
            this.Grid.Columns.Add(btnDelete);

            this.Grid.Enabled = true;
            return true;
        }

        /// <summary>
        /// Proposes the next invoice number from the parametres row with codi=1 (numeroFactura 41
        /// gives 42). It also presets the IVA type, the IRPF percentage and type, and the payment
        /// method from that row. A number already present in factures only triggers a warning and
        /// is still proposed.
        /// </summary>
        protected override void inicialitzaAlta()
        {
            row = rutines.getFirstRow(connexio.cnx, "SELECT * FROM parametres WHERE codi=1");
            // A blank first column in the parametres row sends the code to the else branch, which
            // warns the user and closes the form. base.inicialitzaAlta runs only in this branch.
            if (!string.IsNullOrWhiteSpace(row[0].ToString()))
            {
                int n=row.Field<int>("numeroFactura")+1;
                if (rutines.RecordExists(connexio.cnx, "SELECT numero FROM factures WHERE numero=" + n))
                    MessageBox.Show("El siguiente número de factura ya esta en uso.\r\nPor favor, compruebe el número de la última factura en CONFIGURACIÓN","¡ATENCIÓN!",MessageBoxButtons.OK, MessageBoxIcon.Warning);
               
                Codi.Text = n.ToString();
                tipusIVA.SelectedValue = row["tipusIVA"].ToString();
                percentatgeIRPF = row.Field<decimal>("percentatgeIRPF");
                // exemptIRPF true selects index 0, otherwise index 1, and ompleDataRow stores that
                // index as tipusIRPF.
                if (row.Field<bool>("exemptIRPF"))
                    tipusIRPF.SelectedIndex = 0;
                else
                    tipusIRPF.SelectedIndex = 1;
                FormaPagament.SelectedValue = row["formaPagament"].ToString();
                base.inicialitzaAlta();
            }
            else
            {


                MessageBox.Show("Para poder hacer facturas es necesario introducir los datos de la empresa en el apartado Configuración.","ATENCIÓN",MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // CalComprovarCanvis is false only for the duration of the Close call and is
                // restored right after it.
                CalComprovarCanvis = false;
                this.Formulari.Close();
                CalComprovarCanvis = true;
            }
        }
        protected override Boolean actualitza()
        {
           
            // Same pending-row step as in inserta; nothing is updated when error is set.
            if (this.Grid.IsCurrentRowDirty)
                Formulari.Validate();
            
            if (!error)
            {
                return base.actualitza();
            }
            return false;
        }

    }
}
