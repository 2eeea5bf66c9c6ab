using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace facturacio
{
    /// <summary>
    /// Each test starts on a new database: Mono reads ApplicationData from XDG_CONFIG_HOME.
    /// </summary>
    static class Entorn
    {
        internal static void baseDadesNova()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(dir, "cfg"));
            Assert.True(Program.obreBaseDades(null));
        }

        internal static object valor(string sql)
        {
            return new SQLiteCommand(sql, new Connexio().cnx).ExecuteScalar();
        }

        internal static void executa(string sql)
        {
            new SQLiteCommand(sql, new Connexio().cnx).ExecuteNonQuery();
        }

        /// <summary>
        /// Runs accio answering every message box it shows; returns their captions.
        /// </summary>
        internal static List<string> respon(DialogResult resposta, Action accio)
        {
            List<string> titols = new List<string>();
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in new ArrayList(Application.OpenForms))
                        if (f.GetType().Name == "MessageBoxForm")
                        {
                            titols.Add(f.Text);
                            f.DialogResult = resposta;
                        }
                };
                timer.Start();
                accio();
            }
            return titols;
        }

        /// <summary>
        /// Types a code in Codi and leaves the field, as the user looks a record up.
        /// </summary>
        internal static void consulta(FormTaula form, string codi, Control seguent)
        {
            form.Show();
            Application.DoEvents();
            form.Codi.Focus();
            form.Codi.Text = codi;
            seguent.Focus();
        }
    }
}
