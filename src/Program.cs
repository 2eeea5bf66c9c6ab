/*
 * Shows the splash window, runs the schema script against the database and only then starts the
 * main window; if the connection reports an error, Main returns without opening the main window.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Windows.Forms;

namespace facturacio
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            SplashScreen splash = new SplashScreen();
            splash.Show();
            // DoEvents lets the splash window paint before the blocking database work starts.
            Application.DoEvents();
            if (!obreBaseDades(splash))
                return;
            splash.Close();
            Application.Run(new FormPrincipal());
        }

        /// <summary>
        /// Creates the tables the first time; the schema only adds what is missing.
        /// </summary>
        internal static bool obreBaseDades(SplashScreen splash)
        {
            Connexio connexio = new Connexio(splash);
            if (connexio.Error)
                return false;
            string sql = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "facturacio.sql"));
            // The whole script runs as one command, and the connection is then closed, because the
            // forms open their own.
            new SQLiteCommand(sql, connexio.cnx).ExecuteNonQuery();
            connexio.Desconnecta();
            return true;
        }
    }
}
