/*
 * UI tests for the client and product forms, each starting from a fresh database. Records are
 * added, read back by code, changed and deleted through the tool strip buttons. Results are
 * checked both in the form's mode and fields and directly in the tables, and Entorn.respon answers
 * the message boxes that a step shows.
 */
using System.Windows.Forms;
using Xunit;

namespace facturacio
{
    public class ClientsProductesTests
    {
        /// <summary>
        /// Adds a client through Nuevo and Guardar with a fixed CIF, address and town; the caller
        /// chooses the name and postal code.
        /// </summary>
        static void altaClient(FormClients form, string nom, string cp)
        {
            form.btnAlta.PerformClick();
            form.Nom.Text = nom;
            form.CIF.Text = "B12345678";
            form.Direccio.Text = "c/ Major 1";
            form.Poblacio.Text = "Vic";
            form.CP.Text = cp;
            form.btnDesa.PerformClick();
        }

        [Fact]
        public void Client_AltaConsultaCanviIbaixa()
        {
            Entorn.baseDadesNova();
            FormClients form = new FormClients();
            altaClient(form, "Ana", "08500");
            altaClient(form, "Pau", "08001");
            // Codes start from 1 in the fresh database, so the two clients get codes 1 and 2.
            Assert.Equal(2L, Entorn.valor("SELECT COUNT(*) FROM clients"));
            Assert.True(form.Codi.CausesValidation);

            // Reading an existing code puts the form in mode M, and saving returns it to mode C.
            Entorn.consulta(form, "2", form.Nom);
            Assert.Equal("M", form.clients.getModus());
            Assert.Equal("Pau", form.Nom.Text);
            Assert.Equal("08001", form.CP.Text);
            form.Email.Text = "pau@example.com";
            form.btnDesa.PerformClick();
            Assert.Equal("pau@example.com", Entorn.valor("SELECT email FROM clients WHERE codi=2"));
            Assert.Equal("C", form.clients.getModus());

            Entorn.consulta(form, "1", form.Nom);
            // The delete asks for confirmation, which is answered Yes here.
            Entorn.respon(DialogResult.Yes, () => form.btnEsborra.PerformClick());
            Assert.Equal(0L, Entorn.valor("SELECT COUNT(*) FROM clients WHERE codi=1"));

            // Reading the deleted code leaves the form in mode C and shows the not-found message.
            Entorn.consulta(form, "1", form.Nom);
            Assert.Equal("C", form.clients.getModus());
            Assert.Equal("Código inexistente", form.Error.Text);
            form.Dispose();
        }

        [Fact]
        public void Producte_AltaConsultaCanviIbaixa()
        {
            Entorn.baseDadesNova();
            FormProductes form = new FormProductes();
            form.btnAlta.PerformClick();
            form.Nom.Text = "Tornillo";
            form.Preu.Text = "10.50";
            form.btnDesa.PerformClick();
            // The typed 10.50 is stored as the decimal 10.5 and shown back as 10.5.
            Assert.Equal(10.5m, Entorn.valor("SELECT preu FROM productes WHERE codi=1"));

            Entorn.consulta(form, "1", form.Nom);
            Assert.Equal("10.5", form.Preu.Text);
            form.Preu.Text = "11";
            form.btnDesa.PerformClick();
            Assert.Equal(11m, Entorn.valor("SELECT preu FROM productes WHERE codi=1"));

            Entorn.consulta(form, "1", form.Nom);
            Entorn.respon(DialogResult.Yes, () => form.btnEsborra.PerformClick());
            Assert.Equal(0L, Entorn.valor("SELECT COUNT(*) FROM productes"));
            form.Dispose();
        }

        [Fact]
        public void CampsNoValids_MostrenElMissatgeINoEsDesen()
        {
            Entorn.baseDadesNova();
            FormClients clients = new FormClients();
            // An empty name is refused first; then a postal code with the letter O is refused, the
            // form stays in mode A and nothing reaches the table.
            altaClient(clients, "", "08500");
            Assert.Equal("Falta el nombre.", clients.Error.Text);
            clients.Nom.Text = "Ana";
            clients.CP.Text = "O8500";
            clients.btnDesa.PerformClick();
            Assert.Equal("El código postal debe ser numérico.", clients.Error.Text);
            Assert.Equal("A", clients.clients.getModus());
            Assert.Equal(0L, Entorn.valor("SELECT COUNT(*) FROM clients"));

            FormProductes productes = new FormProductes();
            productes.btnAlta.PerformClick();
            productes.Nom.Text = "Tornillo";
            productes.Preu.Text = "diez";
            productes.btnDesa.PerformClick();
            Assert.Equal("El precio debe ser numérico.", productes.Error.Text);
            Assert.Equal(0L, Entorn.valor("SELECT COUNT(*) FROM productes"));
            // Both forms hold unsaved input, so closing asks first, and Yes discards the input.
            Entorn.respon(DialogResult.Yes, () => { clients.Close(); productes.Close(); });
        }

        [Fact]
        public void EnTancar_NomesPreguntaSiHiHaCanvis()
        {
            Entorn.baseDadesNova();
            FormClients form = new FormClients();
            altaClient(form, "Ana", "08500");
            Entorn.consulta(form, "1", form.Nom);
            // Closing an unchanged record shows no box and disposes the form.
            Assert.Empty(Entorn.respon(DialogResult.No, () => form.Close()));
            Assert.True(form.IsDisposed);

            form = new FormClients();
            Entorn.consulta(form, "1", form.Nom);
            form.Nom.Text = "Anna";
            // After an edit the ATENCIÓN box appears; No keeps the form open, and Yes closes it
            // without saving, so the table still holds Ana.
            Assert.Equal(new[] { "ATENCIÓN" }, Entorn.respon(DialogResult.No, () => form.Close()));
            Assert.False(form.IsDisposed);
            Entorn.respon(DialogResult.Yes, () => form.Close());
            Assert.True(form.IsDisposed);
            Assert.Equal("Ana", Entorn.valor("SELECT nom FROM clients WHERE codi=1"));
        }
    }
}
