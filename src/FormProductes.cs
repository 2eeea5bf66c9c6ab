/*
 * Edit window for products: the name and price boxes go to a Productes object with its productes
 * queries, and uneix joins it to the shared code lookup and tool strip.
 */
using System.Windows.Forms;

namespace facturacio
{
    public partial class FormProductes : FormTaula
    {
        internal Productes productes;

        public FormProductes()
        {
            InitializeComponent();
            productes = new Productes
            {
                Nom = Nom, Preu = Preu, Adjectiu = "productos",
                SQLwhere = "SELECT * FROM productes WHERE codi=",
                SQLtop1 = "SELECT * FROM productes WHERE 0"
            };
            uneix(productes);
        }
    }
}
