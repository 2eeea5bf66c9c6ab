/*
 * Loads a single row by SQL, either read-only through rutines or editable through a data adapter
 * whose command builder lets setDataRow write the row back. getFirstRowEditable must run before
 * setDataRow, because it creates dt and adapter.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SQLite;

namespace facturacio
{
    class Dades
    {
        protected DataTable dt;
        private SQLiteDataAdapter adapter;
        private SQLiteCommandBuilder builder;
        SQLiteConnection _cnx;
        public DataRow row { get; set; }


        public Dades(SQLiteConnection cnx)
        {
            _cnx = cnx;
        }
        public void getFirstRow(string SQL)
        {
            row = rutines.getFirstRow(_cnx, SQL);

        }
        public void getFirstRowEditable(string SQL)
        {
            // When the query finds rows, row is dt's first row and edits go straight into it. When
            // it finds none, an empty row is added to dt, so the later Update inserts it.
            if (generaBuilder(SQL))
                row = dt.Rows[0];
            else
                dt.Rows.Add(row = dt.NewRow());
        }
            
        /// <summary>
        /// Copies row into dt's first row by column position, so row must have dt's column order;
        /// getFirstRowEditable leaves dt with at least one row.
        /// </summary>
        public void setDataRow()
        {

            int cont = 0;
            foreach (DataColumn col in dt.Columns)
            {
                dt.Rows[0][col] = row[cont];
                cont++;
            }
            adapter.Update(dt);

        }
        /// <summary>
        /// The builder attached to the adapter supplies the commands that Update uses, and the
        /// connection is closed after the fill. An exception is shown in a message box and gives
        /// false, as does an empty result.
        /// </summary>
        private bool generaBuilder(string Sql)
        {
            bool retorna = false;
            try
            {
                adapter = new SQLiteDataAdapter(Sql, _cnx);
                dt = new DataTable();
                adapter.Fill(dt);
                builder = new SQLiteCommandBuilder(adapter);
                _cnx.Close();
                if (dt.Rows.Count > 0)
                    retorna = true;

            }

            catch (Exception ex)
            {

                MessageBox.Show(ex.ToString());
            }


            return retorna;
        }
    }
}
