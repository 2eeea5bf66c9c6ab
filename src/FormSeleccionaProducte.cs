/*
 * Modal product picker: the list is bound to every product, and Producte returns the selected
 * code, or null when nothing is selected. A double-click closes the dialog with OK, just as
 * Aceptar does.
 */
using System.Data.SQLite;
using System.Windows.Forms;

namespace facturacio
{
    public partial class FormSeleccionaProducte : Form
    {
        public FormSeleccionaProducte(SQLiteConnection cnx)
        {
            InitializeComponent();
            rutines.ompleLlista(Llista, cnx, "SELECT * FROM productes");
        }

        internal object Producte
        {
            get { return Llista.SelectedValue; }
        }

        void Llista_DoubleClick(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }
    }
}
