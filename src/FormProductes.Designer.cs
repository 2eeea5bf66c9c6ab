namespace facturacio
{
    partial class FormProductes
    {
        internal System.Windows.Forms.TextBox Nom, Preu;

        private void InitializeComponent()
        {
            Nom = campText("Nombre:", 1, 380);
            Preu = campText("Precio:", 2, 100);
            Preu.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            ClientSize = new System.Drawing.Size(560, 180);
            Text = "Productos";
        }
    }
}
