/*
 * Product form logic on top of Taula: it requires a name and a numeric price, and it pairs those
 * two text boxes with their column names.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.SQLite;

namespace facturacio
{
    class Productes :Taula
    {
        public TextBox Nom, Preu;

        /// <summary>
        /// Checks stop at the first failure, which sets Error and focuses the box. A blank price
        /// fails the blank test before the numeric one is reached.
        /// </summary>
        protected override Boolean validaCamps()
        {
            bool retorna = false;


            if (string.IsNullOrWhiteSpace(Nom.Text))
            {
                this.Error.Text = "Falta el nombre.";
                this.Nom.Focus();
            }


            else if (string.IsNullOrWhiteSpace(Preu.Text))
            {
                this.Error.Text = "Falta el precio.";
                this.Preu.Focus();
            }
            else if (!rutines.IsNumeric(Preu.Text))
            {
                this.Error.Text = "El precio debe ser numérico.";
                this.Preu.Focus();
            }
            else
                retorna = true;


            return retorna;
        }

        protected override void creaLlista()
        {
            // Nom pairs with "nom" at index 0 and Preu with "preu" at index 1, so both lists must
            // stay in the same order.
            Parametres = new System.Collections.Generic.List<object>();
            Camps = new System.Collections.Generic.List<String>();
            Parametres.Add(this.Nom);
            Camps.Add("nom");
            Parametres.Add(Preu);
            Camps.Add("preu");
            
        }



    }
}
