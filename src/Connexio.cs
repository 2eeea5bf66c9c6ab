/*
 * Wraps one SQLite connection. The constructor builds the connection string, opens the connection
 * and turns on foreign-key checks, and any later read of cnx reopens the connection if it has been
 * closed. Failures are shown in a message box and recorded in Error, which nothing here sets back
 * to false.
 */
using System;
using System.Data.SQLite;
using System.Windows.Forms;

namespace facturacio
{
class Connexio
{
    const MessageBoxOptions TopMost = (MessageBoxOptions)0x40000;

    SQLiteConnection _cnx;
    public bool Error;

    /// <summary>
    /// Every read goes through Connecta, so code that closed the connection gets it reopened on its
    /// next access.
    /// </summary>
    public SQLiteConnection cnx
    {
        get
        {
            Connecta(); 
            return _cnx;
        }
        set
        {
            _cnx = value;
        }

    }

    public Connexio(SplashScreen SplashScreen = null, string database = null)
    {
        Error = false;
        string connectionString = "Version=3;";
        // With no database path given, the file is a fixed name in a subfolder of the user's
        // application-data folder; otherwise the given path is used as it stands.
        if (string.IsNullOrEmpty(database))
            connectionString = connectionString + "Data Source=" + Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\EVNETIX Facturación\\facturacio.db;";
        else
            connectionString = connectionString + "Data Source=" + database;
        try{
            _cnx = new SQLiteConnection(connectionString);
            _cnx.Open();
            // foreign_keys is a per-connection SQLite setting, so it is issued right after this
            // open.
            new SQLiteCommand("PRAGMA foreign_keys=ON", _cnx).ExecuteNonQuery();
            }
        catch(System.Data.SQLite.SQLiteException e1)
        {
            if (SplashScreen != null)
                SplashScreen.Close();
            MessageBox.Show(e1.Message, "ERROR al abrir la base de datos", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, TopMost);
            Error=true;
        }
        
    }

    public void Desconnecta()
    {
        try
        {
            _cnx.Close();
        }
        catch (System.Data.SQLite.SQLiteException e1)
        {
            MessageBox.Show(e1.Message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            Error = true;
        }
    }
    
    public void Connecta()
    {
        try
        {
            if (_cnx.State.Equals(System.Data.ConnectionState.Closed))
            _cnx.Open();
        }
        catch (System.Data.SQLite.SQLiteException e1)
        {
            MessageBox.Show(e1.Message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            Error = true;
        }
    }
    
    
}
}
