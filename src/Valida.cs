using System;
using System.Collections.Generic;
using System.Windows.Forms;

// Fem servir TryParse per no verificar que no hi hagi NULL

namespace facturacio
{
    /// <summary>
    /// Comprova que els camps es converteixen bé. Això ho sabem fent TryParse amb els tipus que contenen els diferents camps.
    /// </summary>
    class Valida
    {
        public List<object> Camps;
        public List<Type> Validacio;
        public Label lblError;

        /// <summary>
        /// Stops at the first failing field; returns true when Camps is empty.
        /// </summary>
        public bool ValidaCamps()
        {
            lblError.Text = "";
            bool camp_ok = true;
            for (int i = 0; i < Camps.Count; i++)
            {
                if (Camps[i].GetType() == typeof(TextBox))
                {
                    TextBox txt = (TextBox)Camps[i];
                    // Only TextBoxes with short, int or decimal types are checked; any other
                    // control or type always passes.
                    if (Validacio[i] == typeof(short) ||
                        Validacio[i] == typeof(int) ||
                        Validacio[i] == typeof(decimal))
                    {
                        if (!rutines.IsNumeric(txt.Text))
                        {
                            camp_ok = false;
                        }
                        else
                        {
                            // IsNumeric accepts the text first, and TryParse then rejects values
                            // out of range, for example 40000 for Int16.
                            if (Validacio[i] == typeof(Int16))
                            {
                                Int16 n;
                                camp_ok = Int16.TryParse(txt.Text, out n);
                            }
                            if (Validacio[i] == typeof(int))
                            {
                                int n;
                                camp_ok = int.TryParse(txt.Text, out n);
                            }
                            if (Validacio[i] == typeof(decimal))
                            {
                                decimal n;
                                camp_ok = decimal.TryParse(txt.Text, out n);
                            }
                        }
                        if (!camp_ok)
                        {
                            lblError.Text = "El campo debe ser numérico";
                            txt.Focus();
                            txt.SelectAll();
                        }
                    }
                }

                if (!camp_ok) { return false; }
            }
            return true;
        }
    }
}
