/*
 * Loads one record of a SQLite table into form controls and writes the controls back, as a base
 * class that subclasses supply with controls and column names. llegeix checks the code with
 * validaCodi, which fills ds through generaBuilder and an SQLiteCommandBuilder, and then copies
 * row 0 into the controls. desa validates the controls and, by modus, inserts a new row or updates
 * row 0, then saves ds.Tables[1] through adapter2 when a subclass has set it. Parametres and Camps
 * are parallel lists built once by creaLlista before the first read or save, and hiHaCanvis
 * compares the original and current values of row 0 to tell whether unsaved changes exist.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Data;
using System.Windows.Forms;

namespace facturacio
{
    /// <summary>
    /// On save, modus "A" inserts and "M" updates; in "C" hiHaCanvis reports no changes, and
    /// inicialitzaAlta loads the table's columns from SQLtop1 when nothing is loaded yet.
    /// </summary>
    class Taula : clsModus
    {
        /// <summary>
        /// The code is appended as plain text to this string to form the query for one record, both
        /// in validaCodi and in the duplicate check of inserta.
        /// </summary>
        public string SQLwhere;
        /// <summary>
        /// Used only by inicialitzaAlta to fill ds when none is loaded, so that a new row gets the
        /// table's columns.
        /// </summary>
        public string SQLtop1;
        public string SQL2where;    // omplir en quant es fac servir SQL per emplenar llistat
        public string SQL2top1;     // omplir en quant es fac servir SQL per emplenar llistat
        /// <summary>
        /// Each control is paired with the column name at the same index in Camps, so both lists
        /// must have the same length.
        /// </summary>
        protected List<object> Parametres;
        protected List<string> Camps;
        /// <summary>
        /// Set after the first creaLlista call, so the lists are built once per instance.
        /// </summary>
        private bool tenimLlista;
        /// <summary>
        /// Makes hiHaCanvis report a change, and is cleared only after a successful desa.
        /// </summary>
        public bool liniesCanviades;
        /// <summary>
        /// When true, a successful save or delete closes the form instead of returning to mode "C".
        /// </summary>
        public bool TancaAlDesar;
        public bool error;
        /// <summary>
        /// Turned off around Formulari.Close, so hiHaCanvis returns false while the form closes
        /// after a save or delete.
        /// </summary>
        protected bool CalComprovarCanvis;
        /// <summary>
        /// Both belong to the query last passed to generaBuilder; the builder supplies the insert,
        /// update and delete commands that adapter.Update runs.
        /// </summary>
        SQLiteDataAdapter adapter;
        SQLiteCommandBuilder builder;
        /// <summary>
        /// Left null here; when a subclass sets it, desa and actualitzaTOT save ds.Tables[1] with
        /// it after the main table.
        /// </summary>
        protected SQLiteDataAdapter adapter2;
        protected Connexio connexio;            // Serà creat a Taula
        public DataSet ds;
        protected DataRow row;
        


        public Taula()
        {
            try
            {
                // If opening the connection throws, the message is shown and connexio stays null.
                connexio = new Connexio(null, null);
            }
            catch (SQLiteException ex)
            {
                MessageBox.Show(ex.Message);
            }
            tenimLlista = false;
            CalComprovarCanvis = true;
        }

        protected virtual bool validaCamps()
        {
            // Stops at the first control that rutines.validaGeneric rejects against the DataType
            // of its paired column in ds, so ds must be loaded first; the TabPage is passed only
            // when the control sits directly on one.
            for (int i = 0; i < Parametres.Count; i++)
            {
                TabPage tp = null;
                if (((Control)Parametres[i]).Parent.GetType() == typeof(TabPage))
                {
                    tp = (TabPage)((Control)Parametres[i]).Parent;
                }
                if (!rutines.validaGeneric((Control)Parametres[i],
                                           ds.Tables[0].Columns[Camps[i]].DataType,
                                           Error,
                                           tp))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Comprova que el codi existeixi a la taula
        /// </summary>
        /// <returns>true si l'ha trobat</returns>
        protected virtual bool validaCodi(TextBox codi)
        {
            // The code must pass rutines.IsNumeric before it is appended to SQLwhere; with code 12
            // the query is SQLwhere followed by 12.
            if (rutines.IsNumeric(codi.Text))
            {
                if (rutines.RecordExists(connexio.cnx, SQLwhere + codi.Text))
                { // omple ds
                    // Fills ds.Tables[0] with the record; generaBuilder2 may then add the related
                    // table, and its result is not used.
                    bool trobat = generaBuilder(SQLwhere + codi.Text);
                    generaBuilder2(SQL2where + codi.Text);
                    return trobat;
                }
                else
                {
                    Error.Text = "Código inexistente";
                    codi.SelectAll();
                    return false;
                }
            }
            else
            {
                Error.Text = "El código debe ser numérico";
                codi.SelectAll();
                return false;
            }
        }

        private bool generaBuilder(string Sql)
        {
            // Each call replaces adapter, ds and builder; any exception is shown and the method
            // returns false.
            bool trobat = false;
            try
            {
                adapter = new SQLiteDataAdapter(Sql, connexio.cnx);
                ds = new DataSet();
                builder = new SQLiteCommandBuilder(adapter);
                adapter.Fill(ds);
                // Found means at least one row; only row 0 is used afterwards.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    trobat = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
            return trobat;
        }

        public bool llegeix()
        {
            if (validaCodi(Codi))
            {
                // creaLlista must run before ompleTextBox, which reads Parametres and Camps.
                if (!tenimLlista)
                {
                    creaLlista();
                    tenimLlista = true;
                }
                // Mode "M" makes a later desa update the loaded row rather than insert.
                setModus("M");
                ompleTextBox();
                return true;
            }
            else
            {
                // validaCodi's own message is kept.
                if (Error.Text == "")
                    Error.Text = "Código no existe.";
                return false;
            }
        }

        protected virtual bool inserta()
        {
            // The new row takes its columns from ds, filled either by a previous read or by
            // inicialitzaAlta from SQLtop1.
            row = ds.Tables[0].NewRow();
            ompleDataRow();
            // When the first column has a value, that key is looked up first, so a duplicate is
            // refused before anything is sent.
            if (!string.IsNullOrWhiteSpace(row[0].ToString()))  // no hi ha autonumèric a la taula
            {
                if (rutines.RecordExists(connexio.cnx, SQLwhere + row[0].ToString()))
                {
                    MessageBox.Show("ERROR: Ya existe un registro con esa numeración.");
                    return false;
                }
            }
            try
            {
                // Adding the row marks it as added, so Update sends the builder's INSERT for it.
                ds.Tables[0].Rows.Add(row);
                adapter.Update(ds.Tables[0]);
                return true;
            }
            catch (Exception ex)
            {
                // The rejected row is taken out again, so the next save does not insert it twice,
                // and the builder makes new commands, as SQLite will not rerun a failed statement.
                ds.Tables[0].RejectChanges();
                builder.RefreshSchema();
                MessageBox.Show(ex.ToString());
                return false;
            }
        }

        protected virtual bool actualitza()
        {
            try
            {
                // Writing into row 0 marks it modified, so Update sends the builder's UPDATE for
                // that row.
                ompleDataTable();   // carreguem els valors dels controls a ds
                adapter.Update(ds.Tables[0]);
                return true;
            }
            catch (Exception ex)
            {
                // New commands for the next save, as in inserta.
                builder.RefreshSchema();
                MessageBox.Show(ex.ToString());
                return false;
            }
        }

        public bool esborra()
        {
            // Answering No deletes nothing and still returns true.
            if (MessageBox.Show("¿Está seguro?", "ATENCIÓN", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                try
                {
                    // Only row 0 is marked deleted; Update then sends the builder's DELETE for it.
                    ds.Tables[0].Rows[0].Delete();
                    adapter.Update(ds.Tables[0]);
                }
                catch (Exception ex)
                {
                    // The row stays loaded, so the form can still show, save, close or delete it.
                    ds.Tables[0].RejectChanges();
                    builder.RefreshSchema();
                    MessageBox.Show(ex.ToString());
                    return false;
                }
                Error.Text = "¡Borrado!";
                if (TancaAlDesar)
                {
                    CalComprovarCanvis = false;
                    Formulari.Close();
                    CalComprovarCanvis = true;
                }
                else { setModus("C"); }
            }
            return true;
        }

        public bool desa()
        {
            bool desat = false;
            Error.Text = string.Empty;
            // Built here as well, for a save in mode "A" with no earlier llegeix.
            if (!tenimLlista)
            {
                creaLlista();
                tenimLlista = true;
            }

            if (validaCamps())
            {
                // Any other mode saves nothing, and desa returns false.
                switch (modus)
                {
                    case "A":
                        if (inserta())
                        {
                            // The second table is saved only after the main row has been inserted.
                            if (adapter2 != null)
                                adapter2.Update(ds.Tables[1]);

                            if (TancaAlDesar)
                            {
                                CalComprovarCanvis = false;
                                Formulari.Close();
                                CalComprovarCanvis = true;
                            }
                            else { setModus("C"); }
                            desat = true;
                        }
                        break;
                    case "M":
                        if (actualitzaTOT())
                        {
                            if (TancaAlDesar)
                            {
                                CalComprovarCanvis = false;
                                Formulari.Close();
                                CalComprovarCanvis = true;
                            }
                            else { setModus("C"); }
                            desat = true;
                        }
                        break;
                }
            }
            // Cleared only once saved, so pending line changes still make hiHaCanvis report changes.
            if (desat)
                liniesCanviades = false;
            return desat;
        }

        protected virtual void creaLlista()
        {
        }

        protected virtual void ompleTextBox()       // Passa del ds als controls
        {
            for (int i = 0; i < Parametres.Count; i++)
            {
                try
                {
                    // Types are matched exactly, so a control of a class derived from TextBox,
                    // ComboBox, RadioButton or CheckBox matches no branch and is skipped.
                    if (Parametres[i].GetType() == typeof(TextBox))
                    {
                        ((TextBox)Parametres[i]).Text = rutines.evitaZeros(ds.Tables[0].Columns[Camps[i]].DataType,
                                                                           ds.Tables[0].Rows[0][Camps[i]].ToString());
                    }
                    else if (Parametres[i].GetType() == typeof(ComboBox))
                    {
                        ((ComboBox)Parametres[i]).SelectedValue = ds.Tables[0].Rows[0].Field<Int16>(Camps[i]);
                    }
                    else if (Parametres[i].GetType() == typeof(RadioButton))
                    {
                        ((RadioButton)Parametres[i]).Checked = ds.Tables[0].Rows[0].Field<bool>(Camps[i]);
                    }
                    else if (Parametres[i].GetType() == typeof(CheckBox))
                    {
                        ((CheckBox)Parametres[i]).Checked = ds.Tables[0].Rows[0].Field<bool>(Camps[i]);
                    }
                }
                catch
                {
                    // A failed conversion, such as a null column read with Field<Int16> or
                    // Field<bool>, is reported and the loop goes on with the next control.
                    MessageBox.Show("No se podrá guardar este campo: " + Camps[i]);
                }
            }
        }

        protected virtual void ompleDataRow()       // Passa dels controls a la fila row que després inserirem
        {
            // Blank code leaves codi unset, which inserta treats as no key to check for
            // duplicates.
            if (!string.IsNullOrWhiteSpace(Codi.Text)) { row["codi"] = Convert.ToInt32(Codi.Text); }
            for (int j = 0; j < Parametres.Count; j++)
            {
                if (Parametres[j].GetType() == typeof(TextBox))
                {
                    // The column's DataType is passed with the text, so the value is stored in the
                    // type of that column.
                    row[Camps[j]] = rutines.evitaNulls(row.Table.Columns[Camps[j]].DataType,
                                                       ((TextBox)Parametres[j]).Text);
                }
                else if (Parametres[j].GetType() == typeof(ComboBox))
                {
                    row[Camps[j]] = ((ComboBox)Parametres[j]).SelectedValue;
                }
                else if (Parametres[j].GetType() == typeof(RadioButton))
                {
                    row[Camps[j]] = ((RadioButton)Parametres[j]).Checked;
                }
                else if (Parametres[j].GetType() == typeof(CheckBox))
                {
                    row[Camps[j]] = ((CheckBox)Parametres[j]).Checked;
                }
            }
        }

        protected virtual void ompleDataTable()     // En comptes d'una fila per inserir, carrega el DataTable complet per actualitzar
        {
            // Unlike ompleDataRow, codi is not written, so the key of the loaded record stays as
            // read.
            for (int j = 0; j < Parametres.Count; j++)
            {
                if (Parametres[j].GetType() == typeof(TextBox))
                {
                    ds.Tables[0].Rows[0][Camps[j]] = rutines.evitaNulls(ds.Tables[0].Columns[Camps[j]].DataType,
                                                                        ((TextBox)Parametres[j]).Text);
                }
                else if (Parametres[j].GetType() == typeof(ComboBox))
                {
                    ds.Tables[0].Rows[0][Camps[j]] = ((ComboBox)Parametres[j]).SelectedValue;
                }
                else if (Parametres[j].GetType() == typeof(RadioButton))
                {
                    ds.Tables[0].Rows[0][Camps[j]] = ((RadioButton)Parametres[j]).Checked;
                }
                else if (Parametres[j].GetType() == typeof(CheckBox))
                {
                    ds.Tables[0].Rows[0][Camps[j]] = ((CheckBox)Parametres[j]).Checked;
                }
            }
        }

        /// <summary>
        /// Hook for subclasses that load a second table into ds and set adapter2; the base does
        /// nothing and reports success.
        /// </summary>
        protected virtual bool generaBuilder2(string Sql)
        { return true; }

        protected override void inicialitzaAlta()
        {
            // Runs only when no data set exists yet, so an insert after a read reuses the loaded
            // ds and its adapter.
            if (ds == null)
            {
                generaBuilder(SQLtop1);
                generaBuilder2(SQL2top1);       // Alguna taula dóna codi abans de l'inserció. No donem cap error si no hi és aquesta funció.
            }
        }

        public bool actualitzaTOT()
        {
            // adapter2 is saved only when the main update succeeded.
            if (actualitza())
            {
                if (adapter2 != null)
                    adapter2.Update(ds.Tables[1]);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Compara record del DataTable amb controls.
        /// Nogensmenys no comprova tots els camps sinó només els vàlids.
        /// </summary>
        public bool hiHaCanvis()
        {
            // Mode "C" or a closing form never asks about changes.
            if (modus == "C" || CalComprovarCanvis == false) { return false; }     // No hem de preguntar
            if (modus == "A" || error == true || liniesCanviades == true) { return true; }    // Si modus A ni mirem DataTable. Si error evitem que es desi encara que no hi hagi canvis
            // Writing the controls into row 0 sets its Current values, while Original keeps the
            // values last read or saved, so the loop compares them column by column.
            ompleDataTable();

            DataRow r = ds.Tables[0].Rows[0];
            // Returns at the first differing column; when all columns match, no change is
            // reported.
            foreach (DataColumn dc in ds.Tables[0].Columns)
            {
                // Equal values (1 and 1.0 in a decimal column) and equal texts (null and an empty
                // value) are no change.
                if (!r[dc, DataRowVersion.Original].Equals(r[dc, DataRowVersion.Current]) &&
                    r[dc, DataRowVersion.Original].ToString() != r[dc, DataRowVersion.Current].ToString())
                { return true; }
            }
            return false;
        }
    }
}
