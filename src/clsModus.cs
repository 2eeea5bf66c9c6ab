using System.Windows.Forms;
using System.Data.SQLite;

namespace facturacio
{
    /// <summary>
    /// Form mode handler. "C" shows Consulta, "M" Modificación and "A" Alta; buttons and field
    /// editability follow the mode.
    /// </summary>
    class clsModus
    {
        public ToolStripButton btnAlta, btnEsborra, btnDesa, btnImprimeix,btnEnvia;
        public Label Titol;
        public TextBox Codi;
        public Form Formulari;
        public Label Error;
        protected string modus;
        public string Adjectiu;

        public virtual void setModus(string value)
        {
            // Stored before the switch, so getModus returns any value, even one that matches no
            // case and changes nothing else.
            modus = value;
            switch (modus)
            {

                case "C":
                    {
                        if (!string.IsNullOrWhiteSpace(Codi.Text))  //fem la comprovació de si hem d'esborrar els camps perque pot ser que estiguem posant una segona factura,
                            rutines.esborraCamps(Formulari);       //ja que si no l'esborrem aniria llegint un element rera l'altre

                        Error.Text = "";
                        Codi.CausesValidation = true;
                        // In "C", every field is locked except Codi, which is typed to look up a
                        // record.
                        rutines.activaCamps(this.Formulari, false);
                        Codi.ReadOnly = false;
                        Codi.Enabled = true;
                        Codi.Focus();
                        Titol.Text = "Consulta de " + Adjectiu + ":";
                        btnEsborra.Enabled = false;
                        btnDesa.Enabled = false;
                        btnAlta.Enabled = true;
                        // btnEnvia and btnImprimeix are optional; the other buttons and labels
                        // must be set before setModus is called.
                        if (btnEnvia != null)
                            btnEnvia.Enabled = false;
                        if (btnImprimeix != null)
                            btnImprimeix.Enabled = false;
                        break;
                    }
                case "M":
                    {
                        Error.Text = "";
                        rutines.activaCamps(this.Formulari, true);
                        // Codi is the key of the record being edited, so it cannot change in "M".
                        Codi.ReadOnly = true;
                        Codi.Enabled = false;
                        Titol.Text = "Modificación de "+ Adjectiu+ ":";
                        btnEsborra.Enabled = true;
                        btnDesa.Enabled = true;
                        btnAlta.Enabled = false;
                        if (btnEnvia != null)
                            btnEnvia.Enabled = true;
                        if (btnImprimeix != null)
                            btnImprimeix.Enabled = true;


                        break;
                    }
                case "A":
                    {

                        this.Codi.CausesValidation = false; //al anar a crear un registre nou no es fa la validació de Codi
                        if (!string.IsNullOrWhiteSpace(Codi.Text))  //fem la comprovació de si hem d'esborrar els camps perque pot ser que estiguem posant una segona factura,
                            rutines.esborraCamps(Formulari);       //ja que si no l'esborrem aniria llegint un element rera l'altre
                        Error.Text = "";
                        rutines.activaCamps(this.Formulari, true);
                        Codi.ReadOnly = true;
                        Codi.Enabled = false;
                        Titol.Text = "Alta de "+ Adjectiu+ ":";
                        btnEsborra.Enabled = false;
                        btnDesa.Enabled = true;
                        btnAlta.Enabled = false;
                        if (btnEnvia != null)
                            btnEnvia.Enabled = false;
                        if (btnImprimeix != null)
                            btnImprimeix.Enabled = false;

                        // Runs last, after fields are cleared and enabled, so the defaults it sets
                        // are not wiped. An override may close the form.
                        inicialitzaAlta();
                        break;
                    }

            }
        }
        public string getModus()
        { return modus; }

        protected virtual void inicialitzaAlta()
        {

        }
    }
}
