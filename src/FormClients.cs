/*
 * Edit window for client records: the designer's eight text boxes go to a Clients object with its
 * clients queries, and uneix then joins it to the shared code box, tool strip and closing check.
 */
using System.Windows.Forms;

namespace facturacio
{
    public partial class FormClients : FormTaula
    {
        internal Clients clients;

        public FormClients()
        {
            InitializeComponent();
            clients = new Clients
            {
                Nom = Nom, CIF = CIF, Direccio = Direccio, Poblacio = Poblacio, Provincia = Provincia,
                CP = CP, Pais = Pais, Email = Email, Adjectiu = "clientes",
                SQLwhere = "SELECT * FROM clients WHERE codi=",
                SQLtop1 = "SELECT * FROM clients WHERE 0"
            };
            uneix(clients);
        }
    }
}
