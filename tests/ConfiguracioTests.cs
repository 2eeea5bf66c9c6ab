/*
 * Drives the settings form as a user would: it fills the fields, clicks save and reads the
 * parametres row back through Entorn. It then checks that a reopened form shows the stored values,
 * and that a non-numeric or oversized invoice number is refused with nothing written.
 */
using System.Windows.Forms;
using Xunit;

namespace facturacio
{
    public class ConfiguracioTests
    {
        [Fact]
        public void Desar_ActualitzaParametresIesTornenAveure()
        {
            Entorn.baseDadesNova();
            FormConfiguracio form = new FormConfiguracio();
            form.Show();
            form.Empresa.Text = "ACME SL";
            form.NumeroFactura.Text = "57";
            form.PercentatgeIRPF.Text = "15";
            form.TipusIVA.SelectedValue = "21";
            form.FormaPagament.SelectedValue = "2";
            form.btnDesa.PerformClick();
            form.Dispose();
            Assert.Equal("ACME SL", Entorn.valor("SELECT empresa FROM parametres WHERE codi=1"));
            // Assert.Equal compares as object here, so the column must read back as an Int32, not
            // a long.
            Assert.Equal(57, Entorn.valor("SELECT numeroFactura FROM parametres WHERE codi=1"));

            form = new FormConfiguracio();
            form.Show();
            Assert.Equal("ACME SL", form.Empresa.Text);
            Assert.Equal("57", form.NumeroFactura.Text);
            Assert.Equal("15", form.PercentatgeIRPF.Text);
            Assert.Equal("21", form.TipusIVA.SelectedValue);
            Assert.Equal("2", form.FormaPagament.SelectedValue);
            form.Dispose();
        }

        [Theory]
        [InlineData("cincuenta")]
        [InlineData("99999999999")]
        public void NumeroNoValid_MostraElMissatgeINoDesa(string numero)
        {
            Entorn.baseDadesNova();
            FormConfiguracio form = new FormConfiguracio();
            form.Show();
            form.Empresa.Text = "ACME SL";
            form.NumeroFactura.Text = numero;
            form.btnDesa.PerformClick();
            Assert.Equal("El campo debe ser numérico", form.Error.Text);
            Assert.Same(form.NumeroFactura, form.ActiveControl);
            // Empresa was typed too, so an empty value shows the whole save was refused, not just
            // the number.
            Assert.Equal("", Entorn.valor("SELECT empresa FROM parametres WHERE codi=1"));
            form.Dispose();
        }
    }
}
