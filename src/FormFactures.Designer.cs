using System.Drawing;
using System.Windows.Forms;

namespace facturacio
{
    partial class FormFactures
    {
        internal ToolStripButton btnImprimeix;
        internal TextBox CodiClient, NomClient, ImportNet, BaseImposable, ImportIVA, ImportIRPF, ImportTotal,
            DataCobrament, ImportPendentCobrament;
        internal DateTimePicker Data;
        internal DataGridView Grid;
        internal ComboBox tipusIVA, tipusIRPF, FormaPagament;
        internal Label Status;

        private void InitializeComponent()
        {
            btnImprimeix = new ToolStripButton("Imprimir", null, btnImprimeix_Click);
            barra.Items.Add(btnImprimeix);
            Data = new DateTimePicker { Location = new Point(400, 65), Width = 130, Format = DateTimePickerFormat.Short };
            Status = new Label { Location = new Point(600, 68), AutoSize = true };
            CodiClient = campText("Cliente:", 1, 80);
            CodiClient.Leave += CodiClient_Leave;
            NomClient = new TextBox { Location = new Point(220, 95), Width = 480 };
            Grid = new DataGridView { Location = new Point(12, 130), Size = new Size(876, 230) };
            Grid.CellContentClick += Grid_CellContentClick;
            Grid.CellValueChanged += Grid_CellValueChanged;
            Grid.CellValidating += Grid_CellValidating;
            FormaPagament = llista("Forma de pago:", 0);
            tipusIVA = llista("Tipo de IVA:", 1);
            tipusIVA.SelectedIndexChanged += tipusIVA_SelectedIndexChanged;
            tipusIRPF = llista("IRPF:", 2);
            tipusIRPF.Items.AddRange(new object[] { "Exento", "Con retención" });
            tipusIRPF.SelectedIndexChanged += tipusIRPF_SelectedIndexChanged;
            DataCobrament = campText("Cobrada el:", 13, 100);
            ImportPendentCobrament = campText("Pendiente:", 14, 100);
            ImportNet = campText("Importe neto:", 10, 110, 620);
            BaseImposable = campText("Base imponible:", 11, 110, 620);
            ImportIVA = campText("IVA:", 12, 110, 620);
            ImportIRPF = campText("IRPF:", 13, 110, 620);
            ImportTotal = campText("Total:", 14, 110, 620);
            foreach (TextBox calculat in new[] { NomClient, ImportNet, BaseImposable, ImportIVA, ImportIRPF, ImportTotal, DataCobrament, ImportPendentCobrament })
            {
                calculat.ReadOnly = true;
                calculat.TabStop = false;
                if (calculat != NomClient)
                    calculat.TextAlign = HorizontalAlignment.Right;
            }
            Controls.AddRange(new Control[] { Data, Status, NomClient, Grid });
            Controls.Add(new Label { Text = "Fecha:", Location = new Point(340, 68), AutoSize = true });
            ClientSize = new Size(900, 540);
            Text = "Facturas";
        }

        ComboBox llista(string etiqueta, int fila)
        {
            ComboBox combo = new ComboBox { Location = new Point(130, 365 + 30 * fila), Width = 200, DropDownStyle = ComboBoxStyle.DropDownList };
            Controls.Add(new Label { Text = etiqueta, Location = new Point(12, 368 + 30 * fila), AutoSize = true });
            Controls.Add(combo);
            return combo;
        }
    }
}
