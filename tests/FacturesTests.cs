/*
 * Exercises the invoice form on a fresh database seeded with settings, one client and two
 * products. Helpers type into the grid the way a user does, create an invoice with two lines, or
 * look invoice 58 up by its code. Each test then checks the totals on screen, what reaches the
 * factures and factures_linies tables, and which message boxes Entorn.respon answered. The tests
 * cover saving, consulting, editing and deleting, refusing incomplete input, and keeping unsaved
 * changes after a failed save.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace facturacio
{
    public class FacturesTests
    {
        static void dadesInicials()
        {
            Entorn.baseDadesNova();
            // These values drive every later total, and numeroFactura 57 makes the next invoice
            // number 58.
            Entorn.executa("UPDATE parametres SET empresa='ACME SL', numeroFactura=57, tipusIVA='21', percentatgeIRPF=15, formaPagament='2' WHERE codi=1");
            Entorn.executa("INSERT INTO clients VALUES (1, 'Ana', 'c/ Major 1', 'Vic', 'Barcelona', '08500', 'España', 'B12345678', '')");
            Entorn.executa("INSERT INTO productes VALUES (1, 'Tornillo', 10.00), (2, 'Tuerca', 5.60)");
        }

        /// <summary>
        /// Types a value in a cell of the current line, as the user does.
        /// </summary>
        static void escriu(DataGridView grid, string columna, object valor)
        {
            grid.CurrentCell = grid.CurrentRow.Cells[columna];
            // Editing through the editing control, rather than setting Value, raises the grid's
            // edit events as typing would.
            grid.BeginEdit(true);
            grid.EditingControl.Text = valor.ToString();
            // Marking the cell dirty makes EndEdit commit the typed text as a change.
            grid.NotifyCurrentCellDirty(true);
            grid.EndEdit();
        }

        /// <summary>
        /// Clicks an empty line (Mono's grid leaves one when its new row is clicked) or the new row,
        /// then types the product code and the quantity.
        /// </summary>
        static void afegeixLinia(FormFactures form, int producte, decimal quantitat)
        {
            // Bound rows hold DBNull for an unset product code, which marks a blank line.
            DataGridViewRow buida = form.Grid.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => !r.IsNewRow && r.Cells["codiProducte"].Value is DBNull);
            form.Grid.CurrentCell = (buida ?? form.Grid.Rows[form.Grid.NewRowIndex]).Cells["codiProducte"];
            escriu(form.Grid, "codiProducte", producte);
            escriu(form.Grid, "quantitat", quantitat);
        }

        static FormFactures novaFactura()
        {
            FormFactures form = new FormFactures();
            form.Show();
            form.btnAlta.PerformClick();
            // Typing the client code and then moving focus to the date leaves the field as a user
            // would; the later NomClient assertion depends on it.
            form.CodiClient.Focus();
            form.CodiClient.Text = "1";
            form.Data.Focus();
            // The two lines are product 1 at 10.00 × 2 and product 2 at 5.60 × 1, for a net of
            // 25.60.
            afegeixLinia(form, 1, 2);
            afegeixLinia(form, 2, 1);
            return form;
        }

        static FormFactures consulta58()
        {
            FormFactures form = new FormFactures();
            Entorn.consulta(form, "58", form.CodiClient);
            return form;
        }

        [Fact]
        public void NovaFactura_EsDesaAmbLiniesTotalsIultimNumero()
        {
            dadesInicials();
            FormFactures form = novaFactura();
            // 58 is one past the stored 57.
            Assert.Equal("58", form.Codi.Text);
            Assert.Equal("Ana", form.NomClient.Text);
            Assert.Equal("25.60", form.ImportNet.Text);
            // 21% of 25.60 is 5.376, which rounds to 5.38; 15% of 25.60 is 3.84; the total is
            // 25.60 + 5.38 − 3.84 = 27.14.
            Assert.Equal("5.38", form.ImportIVA.Text);
            Assert.Equal("3.84", form.ImportIRPF.Text);
            Assert.Equal("27.14", form.ImportTotal.Text);
            // Index 0 leaves IRPF out of the total (25.60 + 5.38 = 30.98); index 1 puts it back
            // before the save.
            form.tipusIRPF.SelectedIndex = 0;
            Assert.Equal("30.98", form.ImportTotal.Text);
            form.tipusIRPF.SelectedIndex = 1;
            form.btnDesa.PerformClick();

            // A successful save disposes the form.
            Assert.True(form.IsDisposed);
            // Expected values are typed to match what each column reads back as: decimal for
            // amounts, long for COUNT and int for numeroFactura.
            Assert.Equal(27.14m, Entorn.valor("SELECT importTotal FROM factures WHERE numero=58"));
            Assert.Equal("B12345678", Entorn.valor("SELECT CIFclient FROM factures WHERE numero=58"));
            Assert.Equal(20m, Entorn.valor("SELECT importNet FROM factures_linies WHERE numero=58 AND codiProducte=1"));
            Assert.Equal(2L, Entorn.valor("SELECT COUNT(*) FROM factures_linies WHERE numero=58"));
            // The stored last number advances to the one just used.
            Assert.Equal(58, Entorn.valor("SELECT numeroFactura FROM parametres"));
        }

        [Fact]
        public void FacturaConsultada_EsMostraIesTancaSensePreguntar()
        {
            dadesInicials();
            novaFactura().btnDesa.PerformClick();
            FormFactures form = consulta58();
            Assert.Equal("M", form.factures.getModus());
            Assert.Equal("Ana", form.NomClient.Text);
            Assert.Equal("27.14", form.ImportTotal.Text);
            Assert.Equal("27.14", form.ImportPendentCobrament.Text);
            Assert.Equal("Transferencia bancaria", form.FormaPagament.Text);
            // The count is the two saved lines plus one more grid row.
            Assert.Equal(3, form.Grid.RowCount);
            // An unchanged consulted invoice closes without any message box, so respon returns an
            // empty list.
            Assert.Empty(Entorn.respon(DialogResult.No, () => form.Close()));
            Assert.True(form.IsDisposed);

            form = consulta58();
            form.Grid.CurrentCell = form.Grid.Rows.Cast<DataGridViewRow>().First(r => r.Cells["nomProducte"].Value.Equals("Tuerca")).Cells["quantitat"];
            // Setting Tuerca to 3 gives a net of 20.00 + 16.80 = 36.80, IVA of 7.73, IRPF of 5.52
            // and a total of 39.01.
            escriu(form.Grid, "quantitat", 3);
            Assert.Equal("39.01", form.ImportTotal.Text);
            form.btnDesa.PerformClick();
            Assert.True(form.IsDisposed);
            Assert.Equal(3m, Entorn.valor("SELECT quantitat FROM factures_linies WHERE numero=58 AND codiProducte=2"));
            Assert.Equal(39.01m, Entorn.valor("SELECT importTotal FROM factures WHERE numero=58"));
        }

        [Fact]
        public void Borrar_EliminaLaFacturaAmbLesLinies_IelClientNoEsPotEsborrar()
        {
            dadesInicials();
            novaFactura().btnDesa.PerformClick();
            FormClients clients = new FormClients();
            // The client form stays open for a second delete attempt later.
            Entorn.consulta(clients, "1", clients.Nom);
            Entorn.respon(DialogResult.Yes, () => clients.btnEsborra.PerformClick());
            // Invoice 58 still refers to client 1, so answering Yes does not remove the client.
            Assert.Equal(1L, Entorn.valor("SELECT COUNT(*) FROM clients"));

            FormFactures form = consulta58();
            // Deleting the invoice removes its lines as well and disposes the form.
            Entorn.respon(DialogResult.Yes, () => form.btnEsborra.PerformClick());
            Assert.True(form.IsDisposed);
            Assert.Equal(0L, Entorn.valor("SELECT COUNT(*) FROM factures"));
            Assert.Equal(0L, Entorn.valor("SELECT COUNT(*) FROM factures_linies"));
            // With no invoice left, the ATENCIÓN confirmation appears and Yes deletes the client.
            Assert.Equal(new[] { "ATENCIÓN" }, Entorn.respon(DialogResult.Yes, () => clients.btnEsborra.PerformClick()));
            Assert.Equal(0L, Entorn.valor("SELECT COUNT(*) FROM clients"));
        }

        [Fact]
        public void SenseLiniesOsenseClient_NoEsDesa()
        {
            dadesInicials();
            FormFactures form = new FormFactures();
            form.Show();
            form.btnAlta.PerformClick();
            form.CodiClient.Text = "1";
            // The client is present but there are no lines, so the line message is the one shown.
            form.btnDesa.PerformClick();
            Assert.Equal("La factura debe tener por lo menos una línea.", form.Error.Text);
            afegeixLinia(form, 1, 1);
            // Now a line exists and the client is blank, so the client message shows instead.
            form.CodiClient.Text = "";
            form.btnDesa.PerformClick();
            Assert.Equal("Falta el código de cliente.", form.Error.Text);
            Assert.Equal(0L, Entorn.valor("SELECT COUNT(*) FROM factures"));
            // Yes answers any prompt that Close raises about the unsaved invoice.
            Entorn.respon(DialogResult.Yes, () => form.Close());
        }

        [Fact]
        public void SenseDadesDeLempresa_AvisaITancaElFormulari()
        {
            // A fresh database has an empty empresa, so adding an invoice warns under ATENCIÓN and
            // closes the form.
            Entorn.baseDadesNova();
            FormFactures form = new FormFactures();
            form.Show();
            Assert.Equal(new[] { "ATENCIÓN" }, Entorn.respon(DialogResult.OK, () => form.btnAlta.PerformClick()));
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void UnCanviDeLiniaEsConservaDespresdUnDesatFallit()
        {
            dadesInicials();
            novaFactura().btnDesa.PerformClick();
            FormFactures form = consulta58();
            // Setting Value directly changes the first line's product name without the typing
            // helper.
            form.Grid.Rows[0].Cells["nomProducte"].Value = "Tornillo largo";
            form.CodiClient.Text = "";
            form.btnDesa.PerformClick();
            Assert.Equal("Falta el código de cliente.", form.Error.Text);
            form.CodiClient.Text = "1";
            // The line change survives the failed save, so Close still asks; answering No keeps
            // the form open.
            Assert.Equal(new[] { "ATENCIÓN" }, Entorn.respon(DialogResult.No, () => form.Close()));
            Assert.False(form.IsDisposed);
        }

        [Fact]
        public void CapçaleraQueNoEsPotDesar_NoEsDonaPerDesada()
        {
            dadesInicials();
            FormFactures form = novaFactura();
            // No client 99 exists, so the save shows a message box and the form stays open.
            form.CodiClient.Text = "99";
            Entorn.respon(DialogResult.OK, () => form.btnDesa.PerformClick());
            Assert.False(form.IsDisposed);
            form.CodiClient.Text = "1";
            // With a valid client the next save closes silently, so the failed attempt was not
            // taken as saved.
            Assert.Empty(Entorn.respon(DialogResult.OK, () => form.btnDesa.PerformClick()));
            Assert.True(form.IsDisposed);

            form = consulta58();
            form.CodiClient.Text = "99";
            Entorn.respon(DialogResult.OK, () => form.btnDesa.PerformClick());
            Assert.False(form.IsDisposed);
            // The failed update left the stored client at 1.
            Assert.Equal(1, Entorn.valor("SELECT codiClient FROM factures WHERE numero=58"));
            Entorn.executa("INSERT INTO clients (codi, nom) VALUES (2, 'Pau')");
            form.CodiClient.Text = "2";
            Assert.Empty(Entorn.respon(DialogResult.OK, () => form.btnDesa.PerformClick()));
            // Once client 2 exists, the same form saves and the invoice row switches to that
            // client.
            Assert.Equal(2, Entorn.valor("SELECT codiClient FROM factures WHERE numero=58"));
        }
    }
}
