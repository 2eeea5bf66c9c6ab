/*
 * Shared helpers for the forms: number checks, first-row and existence queries, list binding, and
 * recursive clearing, enabling and checking of fields. Numeric text is parsed as decimal in the
 * current culture.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Windows.Forms;

namespace facturacio
{
    static class rutines
    {
        public static bool IsNumeric(string text)
        {
            decimal n;
            return decimal.TryParse(text, out n);
        }

        static bool esNumeric(Type tipus)
        {
            TypeCode tc = Type.GetTypeCode(tipus);
            // TypeCode places SByte through UInt64, Single, Double and Decimal in one run, so Char
            // and Boolean fall outside the range.
            return tc >= TypeCode.SByte && tc <= TypeCode.Decimal;
        }

        /// <summary>
        /// Without rows it returns a new empty row of the result's table, so row[0] reads as empty.
        /// </summary>
        public static DataRow getFirstRow(SQLiteConnection cnx, string sql)
        {
            return getFirstRow(new SQLiteCommand(sql, cnx));
        }

        public static DataRow getFirstRow(SQLiteCommand cmd)
        {
            DataTable dt = new DataTable();
            new SQLiteDataAdapter(cmd).Fill(dt);
            // Only the first row is returned; the empty new row is not added to the table.
            return dt.Rows.Count > 0 ? dt.Rows[0] : dt.NewRow();
        }

        public static bool RecordExists(SQLiteConnection cnx, string sql)
        {
            // True when the query returns at least one row; the reader is disposed in either case.
            using (SQLiteDataReader dr = new SQLiteCommand(sql, cnx).ExecuteReader())
                return dr.Read();
        }

        /// <summary>
        /// Binds a list of codes and names; the codes are read as strings.
        /// </summary>
        public static void ompleLlista(ListControl llista, SQLiteConnection cnx, string sql)
        {
            DataTable dt = new DataTable();
            new SQLiteDataAdapter(sql, cnx).Fill(dt);
            // The member names are set before DataSource, so the binding uses codi and nom from
            // the start.
            llista.DisplayMember = "nom";
            llista.ValueMember = "codi";
            llista.DataSource = dt;
        }

        public static void esborraCamps(Control pare)
        {
            foreach (Control c in pare.Controls)
            {
                // Text boxes are cleared, grids are left untouched, and any other control is
                // searched for nested boxes.
                if (c is TextBox)
                    c.Text = "";
                else if (!(c is DataGridView))
                    esborraCamps(c);
            }
        }

        /// <summary>
        /// Text boxes without TabStop are display-only (totals and the like) and are left read-only.
        /// </summary>
        public static void activaCamps(Control pare, bool actiu)
        {
            foreach (Control c in pare.Controls)
            {
                if (c is TextBox)
                {
                    if (c.TabStop)
                        ((TextBox)c).ReadOnly = !actiu;
                }
                else if (c is ListControl || c is DateTimePicker || c is CheckBox || c is RadioButton || c is DataGridView)
                    c.Enabled = actiu;
                else
                    activaCamps(c, actiu);
            }
        }

        public static decimal convertToDecimal(string text)
        {
            // Blank text gives 0; any other text must parse as a decimal, or decimal.Parse throws.
            return string.IsNullOrWhiteSpace(text) ? 0 : decimal.Parse(text);
        }

        public static object evitaNulls(Type tipus, string text)
        {
            if (!string.IsNullOrWhiteSpace(text))
                return text;
            // Blank text becomes 0 for numeric types and an empty string otherwise.
            return esNumeric(tipus) ? (object)0 : "";
        }

        public static string evitaZeros(Type tipus, string text)
        {
            // For a numeric type, text that parses to zero, such as 0 or 0.00, is shown as empty.
            return esNumeric(tipus) && IsNumeric(text) && decimal.Parse(text) == 0 ? "" : text;
        }

        public static bool validaGeneric(Control control, Type tipus, Label error, TabPage pagina)
        {
            // Non-text controls, non-numeric types, empty text and numeric text all pass.
            if (!(control is TextBox) || !esNumeric(tipus) || control.Text == "" || IsNumeric(control.Text))
                return true;
            error.Text = "El campo debe ser numérico";
            // A field on a tab page is brought into view by selecting its page in the parent
            // TabControl before the field is focused.
            if (pagina != null)
                ((TabControl)pagina.Parent).SelectedTab = pagina;
            control.Focus();
            return false;
        }
    }
}
