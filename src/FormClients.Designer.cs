namespace facturacio
{
    partial class FormClients
    {
        internal System.Windows.Forms.TextBox Nom, CIF, Direccio, Poblacio, Provincia, CP, Pais, Email;

        private void InitializeComponent()
        {
            Nom = campText("Nombre:", 1, 380);
            CIF = campText("DNI/CIF/NIF:", 2, 120);
            Direccio = campText("Dirección:", 3, 380);
            Poblacio = campText("Población:", 4, 250);
            Provincia = campText("Provincia:", 5, 250);
            CP = campText("Código postal:", 6, 80);
            Pais = campText("País:", 7, 250);
            Email = campText("Email:", 8, 250);
            Text = "Clientes";
        }
    }
}
