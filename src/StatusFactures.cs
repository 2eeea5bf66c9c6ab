using System.Windows.Forms;

namespace facturacio
{
    /// <summary>
    /// Collection and status part of an invoice form.
    /// </summary>
    class StatusFactures : Taula
    {
        public TextBox DataCobrament, ImportPendentCobrament;
        public Label Status;

        protected void setStatusFactures(string status)
        {
            Status.Text = status;
        }
    }
}
