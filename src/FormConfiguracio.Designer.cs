using System.Drawing;
using System.Windows.Forms;

namespace facturacio
{
    partial class FormConfiguracio
    {
        internal TextBox Empresa, NumeroFactura, PercentatgeIRPF;
        internal CheckBox ExemptIRPF;
        internal ComboBox TipusIVA, FormaPagament;
        internal Button btnDesa;
        internal Label Error;

        private void InitializeComponent()
        {
            Empresa = new TextBox { Location = new Point(200, 12), Width = 300 };
            NumeroFactura = new TextBox { Location = new Point(200, 42), Width = 80 };
            PercentatgeIRPF = new TextBox { Location = new Point(200, 72), Width = 80 };
            ExemptIRPF = new CheckBox { Location = new Point(200, 100), Text = "Exenta de IRPF", AutoSize = true };
            TipusIVA = new ComboBox { Location = new Point(200, 130), Width = 200, DropDownStyle = ComboBoxStyle.DropDownList };
            FormaPagament = new ComboBox { Location = new Point(200, 160), Width = 200, DropDownStyle = ComboBoxStyle.DropDownList };
            btnDesa = new Button { Location = new Point(200, 195), Text = "Guardar", AutoSize = true };
            btnDesa.Click += btnDesa_Click;
            Error = new Label { Dock = DockStyle.Bottom, Height = 24, ForeColor = Color.Red };
            Controls.AddRange(new Control[] { Empresa, NumeroFactura, PercentatgeIRPF, ExemptIRPF, TipusIVA, FormaPagament, btnDesa, Error });
            string[] etiquetes = { "Nombre de la empresa:", "Última factura:", "Porcentaje de IRPF:", "", "Tipo de IVA:", "Forma de pago:" };
            for (int i = 0; i < etiquetes.Length; i++)
                Controls.Add(new Label { Text = etiquetes[i], Location = new Point(12, 15 + 30 * i), AutoSize = true });
            ClientSize = new Size(520, 260);
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Configuración";
        }
    }
}
