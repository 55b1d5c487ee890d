using System.ComponentModel;
using System.Windows.Forms;
using ObteMex.Localization;
using ObteMex.Model;

namespace ObteMex.GUI.Forms
{
    /// <summary>
    /// Read-only grid of the selected devices with their TU item, net price and availability.
    /// </summary>
    public class DynamicPartsDataForm : Form, IDynamicPartsDataForm
    {
        internal readonly DataGridView Grid = new DataGridView
        {
            Dock = DockStyle.Fill,
            ReadOnly = true,
            AllowUserToAddRows = false,
            AllowUserToDeleteRows = false,
            AutoGenerateColumns = false,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
        };

        public DynamicPartsDataForm(BindingList<DynamicPartsItem> dynamicParts)
        {
            Text = StringDefinitions.DynamicPartsDataFormName;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new System.Drawing.Size(640, 300);

            AddColumn(nameof(DynamicPartsItem.DeviceTag), StringDefinitions.DynamicPartsDataColumnDeviceTag);
            AddColumn(nameof(DynamicPartsItem.PartNo), StringDefinitions.DynamicPartsDataColumnPartNo);
            AddColumn(nameof(DynamicPartsItem.TuItemNo), StringDefinitions.DynamicPartsDataColumnTuItemNo);
            AddColumn(nameof(DynamicPartsItem.NetPrice), StringDefinitions.DynamicPartsDataColumnNetPrice);
            AddColumn(nameof(DynamicPartsItem.Availibility), StringDefinitions.DynamicPartsDataColumnAvailability);
            Grid.DataSource = dynamicParts;
            Controls.Add(Grid);
        }

        public void ShowDialog(string title)
        {
            Text = title + " - " + StringDefinitions.DynamicPartsDataFormName;
            ShowDialog();
        }

        private void AddColumn(string property, string header)
        {
            Grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = property, HeaderText = header });
        }
    }
}
