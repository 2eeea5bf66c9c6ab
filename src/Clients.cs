/*
 * Supplies the client-specific parts of a Taula record form: a check that the required text boxes
 * are filled, and a list that pairs each text box with a column name. Both are overrides, so Taula
 * decides when they run.
 */
using System;
using System.Windows.Forms;
using System.Data.SQLite;

namespace facturacio
{
    class Clients : Taula
    {
        public TextBox Nom, CIF, Direccio, Poblacio, Provincia, CP, Pais,  Email;

        /// <summary>
        /// Checks run in a fixed order and stop at the first failure, which puts a Spanish message
        /// in Error, focuses that box and returns false. Provincia, Pais and Email are never
        /// checked, so they may stay blank. A blank CP fails the blank test, so the numeric message
        /// appears only for non-blank text.
        /// </summary>
        protected override Boolean validaCamps()
        {
            bool retorna = false;


            if (string.IsNullOrWhiteSpace(Nom.Text))
            {
                this.Error.Text = "Falta el nombre.";
                this.Nom.Focus();
            }

            else if (string.IsNullOrWhiteSpace(CIF.Text))
            {
                this.Error.Text = "Falta el DNI, CIF o NIF.";
                this.CIF.Focus();
            }
            else if (string.IsNullOrWhiteSpace(Direccio.Text))
            {
                this.Error.Text = "Falta la dirección.";
                this.Direccio.Focus();
            }
            else if (string.IsNullOrWhiteSpace(Poblacio.Text))
            {
                this.Error.Text = "Falta la población.";
                this.Poblacio.Focus();
            }
            else if (string.IsNullOrWhiteSpace(CP.Text))
            {
                this.Error.Text = "Falta el código postal.";
                this.CP.Focus();
            }

            else if(!rutines.IsNumeric(CP.Text))
            {
                this.Error.Text = "El código postal debe ser numérico.";
                this.CP.Focus();
            }
            else
                retorna = true;

            return retorna;
        }



        protected override void creaLlista()
        {
            // Both lists are rebuilt on each call and kept parallel: the control at index i
            // belongs to the column name at index i. Index 6, for example, pairs CIF with "CIF",
            // so any new field must go into both lists at the same position.
            Parametres = new System.Collections.Generic.List<object>();
            Camps = new System.Collections.Generic.List<String>();
            Parametres.Add(this.Nom);
            Camps.Add("nom");
            Parametres.Add(Direccio);
            Camps.Add("direccio");
            Parametres.Add(Poblacio);
            Camps.Add("Poblacio");
            Parametres.Add(Provincia);
            Camps.Add("Provincia");
            Parametres.Add(CP);
            Camps.Add("CP");
            Parametres.Add(Pais);
            Camps.Add("pais");
            Parametres.Add(CIF);
            Camps.Add("CIF");
            Parametres.Add(Email);
            Camps.Add("email");
        }




    }
}
