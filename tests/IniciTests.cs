/*
 * Covers startup and the shared helpers. A new database gets its tables and a parametres row with
 * defaults, and a path that cannot be opened sets Connexio.Error and shows an error box. Each
 * top-level menu item opens its form. The rutines helpers parse numbers, replace blanks and zeros,
 * query rows, and lock, unlock, validate and clear controls nested in tab pages.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace facturacio
{
    public class IniciTests
    {
        [Fact]
        public void ElPrimerInici_CreaLesTaulesIlaFilaDeParametres()
        {
            Entorn.baseDadesNova();
            // Opening a database that baseDadesNova has already created still succeeds.
            Assert.True(Program.obreBaseDades(null));
            DataRow row = rutines.getFirstRow(new Connexio().cnx, "SELECT * FROM parametres WHERE codi=1");
            // The expected defaults are an empty first column, numeroFactura 0, exemptIRPF false,
            // four tipusIVA rows and no invoices.
            Assert.Equal("", row[0].ToString());
            Assert.Equal(0, row.Field<int>("numeroFactura"));
            Assert.False(row.Field<bool>("exemptIRPF"));
            Assert.Equal(4L, Entorn.valor("SELECT COUNT(*) FROM tipusIVA"));
            Assert.Equal(0L, Entorn.valor("SELECT COUNT(*) FROM factures"));
        }

        [Fact]
        public void UnaBaseDeDadesQueNoEsPotObrir_MarcaError()
        {
            Connexio connexio = null;
            // The folder does not exist, so opening fails, and respon answers the error box with
            // OK.
            var titols = Entorn.respon(DialogResult.OK, () => connexio = new Connexio(null, "/no/existeix/facturacio.db"));
            Assert.True(connexio.Error);
            Assert.Equal(new[] { "ERROR al abrir la base de datos" }, titols);
        }

        [Fact]
        public void ElMenu_ObreCadaFormulari()
        {
            Entorn.baseDadesNova();
            Entorn.executa("UPDATE parametres SET empresa='ACME' WHERE codi=1");
            FormPrincipal principal = new FormPrincipal();
            principal.Show();
            foreach (ToolStripItem item in principal.menu.Items)
                item.PerformClick();
            Type[] oberts = Application.OpenForms.Cast<Form>().Select(f => f.GetType()).ToArray();
            Assert.Contains(typeof(FormClients), oberts);
            Assert.Contains(typeof(FormProductes), oberts);
            Assert.Contains(typeof(FormFactures), oberts);
            Assert.Contains(typeof(FormConfiguracio), oberts);
            // The forms are copied to an array first, because disposing a form removes it from
            // OpenForms.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                f.Dispose();
        }

        [Fact]
        public void Rutines_ValorsNumerics()
        {
            Assert.True(rutines.IsNumeric("-12.50"));
            Assert.False(rutines.IsNumeric(""));
            Assert.False(rutines.IsNumeric("12a"));
            // 1234.5 is formatted with a group separator and two decimals in the current culture,
            // then parsed back.
            Assert.Equal(1234.5m, rutines.convertToDecimal(String.Format("{0:#,##0.00}", 1234.5m)));
            Assert.Equal(0m, rutines.convertToDecimal(""));
            // Blank input for decimal yields zero, while for string it stays empty, and for int
            // the given text comes back unchanged.
            Assert.Equal(0, rutines.evitaNulls(typeof(decimal), " "));
            Assert.Equal("", rutines.evitaNulls(typeof(string), ""));
            Assert.Equal("7", rutines.evitaNulls(typeof(int), "7"));
            // A zero decimal is shown as empty, but a string zero is left as it is.
            Assert.Equal("", rutines.evitaZeros(typeof(decimal), "0.00"));
            Assert.Equal("0", rutines.evitaZeros(typeof(string), "0"));
        }

        [Fact]
        public void Rutines_Consultes()
        {
            Entorn.baseDadesNova();
            var cnx = new Connexio().cnx;
            Assert.True(rutines.RecordExists(cnx, "SELECT * FROM parametres WHERE codi=1"));
            Assert.False(rutines.RecordExists(cnx, "SELECT * FROM parametres WHERE codi=2"));
            // A query with no match still yields a row whose first column reads as empty.
            DataRow buida = rutines.getFirstRow(cnx, "SELECT * FROM parametres WHERE codi=2");
            Assert.Equal("", buida[0].ToString());
        }

        [Fact]
        public void Rutines_Controls()
        {
            Form form = new Form();
            TabControl pestanyes = new TabControl();
            TabPage pagina = new TabPage();
            TextBox camp = new TextBox { Text = "abc" };
            TextBox total = new TextBox { Text = "1.00", ReadOnly = true, TabStop = false };
            ComboBox llista = new ComboBox();
            Label error = new Label();
            pagina.Controls.AddRange(new Control[] { camp, total, llista });
            // The fields sit on the second tab, which is not selected, so validation has to switch
            // to it.
            pestanyes.TabPages.AddRange(new[] { new TabPage(), pagina });
            form.Controls.Add(pestanyes);

            // False makes the text boxes read-only and disables the combo box, even inside tab
            // pages; true reverses this except for total, which stays read-only.
            rutines.activaCamps(form, false);
            Assert.True(camp.ReadOnly);
            Assert.False(llista.Enabled);
            rutines.activaCamps(form, true);
            Assert.False(camp.ReadOnly);
            Assert.True(llista.Enabled);
            Assert.True(total.ReadOnly);

            // As a decimal, abc fails: the message is set and the tab holding the field is
            // selected. As a string it passes with no page given.
            Assert.False(rutines.validaGeneric(camp, typeof(decimal), error, pagina));
            Assert.Equal("El campo debe ser numérico", error.Text);
            Assert.Same(pagina, pestanyes.SelectedTab);
            Assert.True(rutines.validaGeneric(camp, typeof(string), error, null));

            // Every text box is cleared, the read-only total included.
            rutines.esborraCamps(form);
            Assert.Equal("", camp.Text);
            Assert.Equal("", total.Text);
        }
    }
}
