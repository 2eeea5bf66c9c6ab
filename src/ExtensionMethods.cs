/*
 * Turns a DataGridView's double buffering on or off by setting its non-public DoubleBuffered
 * property through reflection, because it has no public setter.
 */
using System;
using System.Windows.Forms;


    static class ExtensionMethods
    {
        public static void DoubleBuffered(this DataGridView dgv, bool setting)
        {
            Type dgvType = dgv.GetType();
            System.Reflection.PropertyInfo pi = dgvType.GetProperty("DoubleBuffered",
                  System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            pi.SetValue(dgv, setting, null);
        }
    }
