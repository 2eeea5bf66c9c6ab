/*
 * Printing happens entirely in the constructor. The form is repainted white, captured from the
 * screen into a bitmap, set back to the control color, and, if the print dialog is confirmed,
 * printed as one page with the bitmap at the top-left. The bitmap and print objects are disposed
 * whether or not anything was printed.
 */
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace facturacio
{
    public class ImprimeixForm
    {
        Bitmap bmp;
       
        public ImprimeixForm(Form Formulari)
        {
            Formulari.BackColor = Color.White;
            
            // DoEvents lets the form repaint in white before the screen is copied.
            Application.DoEvents();
            bmp = CaptureScreen(Formulari);
            Formulari.BackColor = SystemColors.Control;
            PrintDialog printDialog1 = new PrintDialog();
            PrintDocument printDocument1 = new PrintDocument();
            printDocument1.PrintPage += new PrintPageEventHandler(printDocument1_PrintPage);
            
            if (printDialog1.ShowDialog() == DialogResult.OK)
            {
                printDocument1.PrinterSettings = printDialog1.PrinterSettings;
                printDocument1.Print();
            }
            printDocument1.Dispose();
            printDialog1.Dispose();
            bmp.Dispose();
        }
        
        
        private void printDocument1_PrintPage(object sender, PrintPageEventArgs e)
        {
            e.Graphics.DrawImage(bmp, 0, 0);
        }

        private Bitmap CaptureScreen(Form Formulari)
        {

            Rectangle s = Formulari.Bounds;

            // A form of 800×600 at (100,50) gives a 780×520 bitmap copied from screen point
            // (110,120). The copy size is the whole form, but only the bitmap's area is kept.
            Bitmap bmp = new Bitmap(s.Width-20, s.Height-80);
            using (Graphics g = Graphics.FromImage(bmp))
                g.CopyFromScreen(new Point(s.Left+10, s.Top+70), Point.Empty, s.Size);
            return bmp;
        }
    }
 }
