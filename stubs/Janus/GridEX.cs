// Stand-in for Janus.Windows.GridEX: a GridEX on DataGridView, with the layout text, drop-downs,
// current row and column the form uses. Layout text: one column a line, "KEY|Caption[|check]" or
// "KEY|Caption|dropdown|DROPDOWN_KEY|MEMBER".
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Janus.Windows.GridEX
{
    public enum CellToolTip { NoToolTip, TruncatedText }
    public enum FilterRowButtonStyle { None, ConditionOperatorDropDown }
    public enum FilterRowUpdateMode { WhenValueChanges }
    public enum InheritableBoolean { Default, True, False }
    /// <summary>
    /// Only two row types exist here, unlike Janus, whose RowType also covers rows such as group
    /// headers and the filter row.
    /// </summary>
    public enum RowType { Record, NewRecord }

    public class GridEXLayout
    {
        public string LayoutString { get; set; }
    }

    public class GridEXDropDown
    {
        private readonly GridEX grid;
        private object dataSource;
        internal GridEXDropDown(GridEX grid) { this.grid = grid; }
        public object DataSource
        {
            get { return dataSource; }
            set { dataSource = value; grid.ApplyDropDowns(); }
        }
    }

    public class GridEXColumn
    {
        public string Key { get; internal set; }
    }

    public class GridEXCell
    {
        private readonly GridEX grid;
        private readonly DataGridViewCell cell;
        internal GridEXCell(GridEX grid, DataGridViewCell cell) { this.grid = grid; this.cell = cell; }
        public object Value
        {
            get { return cell.Value; }
            set { grid.EndEdit(); cell.Value = value; grid.CommitToTable(); }
        }
    }

    public class GridEXRow
    {
        private readonly GridEX grid;
        private readonly DataGridViewRow row;
        internal GridEXRow(GridEX grid, DataGridViewRow row) { this.grid = grid; this.row = row; }
        public RowType RowType { get { return row.IsNewRow ? RowType.NewRecord : RowType.Record; } }
        public GridEXCellCollection Cells { get { return new GridEXCellCollection(grid, row); } }
    }

    public class GridEXCellCollection
    {
        private readonly GridEX grid;
        private readonly DataGridViewRow row;
        internal GridEXCellCollection(GridEX grid, DataGridViewRow row) { this.grid = grid; this.row = row; }
        public GridEXCell this[string key] { get { return new GridEXCell(grid, row.Cells[key]); } }
    }

    /// <summary>
    /// Built on DataGridView here, unlike Janus's GridEX, which is a control of its own, so all of
    /// DataGridView's members come with it.
    /// </summary>
    public class GridEX : DataGridView
    {
        private GridEXLayout designTimeLayout;
        private readonly Dictionary<string, string> dropDownMembers = new Dictionary<string, string>();

        public GridEX()
        {
            AutoGenerateColumns = false;
            AllowUserToAddRows = false;
            DropDowns = new Dictionary<string, GridEXDropDown>();
            DataError += (s, e) => e.ThrowException = false;
            CellContentClick += (s, e) => { if (e.RowIndex >= 0 && Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn) CommitToTable(); };
            EditingControlShowing += (s, e) =>
            {
                ComboBox combo = e.Control as ComboBox;
                if (combo != null && Convert.ToString(CurrentCell.Value) == "") combo.SelectedIndex = -1;
            };
            Leave += (s, e) => CommitToTable();
        }

        /// <summary>
        /// These settings are only stored and change nothing, unlike Janus, where they set
        /// tooltips, the filter row, the group-by box, the record navigator, row headers and tree
        /// lines.
        /// </summary>
        public CellToolTip CellToolTip { get; set; }
        public FilterRowButtonStyle FilterRowButtonStyle { get; set; }
        public FilterRowUpdateMode FilterRowUpdateMode { get; set; }
        public bool GroupByBoxVisible { get; set; }
        public bool RecordNavigator { get; set; }
        public InheritableBoolean RowHeaders { get; set; }
        public Color TreeLineColor { get; set; }
        public Dictionary<string, GridEXDropDown> DropDowns { get; private set; }

        public GridEXLayout DesignTimeLayout
        {
            get { return designTimeLayout; }
            set
            {
                designTimeLayout = value;
                Columns.Clear();
                // Layout text is read here as one column a line, unlike Janus, whose LayoutString
                // holds its own XML layout.
                foreach (string line in value.LayoutString.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] part = line.Split('|');
                    DataGridViewColumn column;
                    if (part.Length > 2 && part[2] == "check")
                        column = new DataGridViewCheckBoxColumn();
                    else if (part.Length > 4 && part[2] == "dropdown")
                    {
                        column = new DataGridViewComboBoxColumn();
                        column.Tag = part[3];
                        dropDownMembers[part[3]] = part[4];
                        DropDowns[part[3]] = new GridEXDropDown(this);
                    }
                    else
                        column = new DataGridViewTextBoxColumn();
                    column.Name = column.DataPropertyName = part[0].Trim();
                    column.HeaderText = part[1].Trim();
                    Columns.Add(column);
                }
            }
        }

        public new object DataSource
        {
            get { return base.DataSource; }
            set
            {
                DataTable dt = value as DataTable;
                if (designTimeLayout == null && dt != null)
                {
                    Columns.Clear();
                    foreach (DataColumn dc in dt.Columns)
                    {
                        DataGridViewColumn column = dc.DataType == typeof(bool) ? (DataGridViewColumn)new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
                        column.Name = column.DataPropertyName = column.HeaderText = dc.ColumnName;
                        Columns.Add(column);
                    }
                }
                base.DataSource = value;
                ApplyDropDowns();
            }
        }

        public new GridEXRow CurrentRow
        {
            get { return base.CurrentRow == null ? null : new GridEXRow(this, base.CurrentRow); }
        }

        public GridEXColumn CurrentColumn
        {
            get { return CurrentCell == null ? null : new GridEXColumn { Key = Columns[CurrentCell.ColumnIndex].Name }; }
        }

        // The list of a drop-down column reaches the column and every row already bound (Mono).
        internal void ApplyDropDowns()
        {
            foreach (DataGridViewColumn column in Columns)
            {
                DataGridViewComboBoxColumn combo = column as DataGridViewComboBoxColumn;
                if (combo == null) continue;
                string key = (string)combo.Tag;
                object list = DropDowns[key].DataSource;
                combo.DataSource = list;
                combo.DisplayMember = combo.ValueMember = dropDownMembers[key];
                foreach (DataGridViewRow row in Rows)
                {
                    DataGridViewComboBoxCell cell = (DataGridViewComboBoxCell)row.Cells[combo.Index];
                    cell.DataSource = list;
                    cell.DisplayMember = cell.ValueMember = dropDownMembers[key];
                }
            }
        }

        // A user's edit reaches the bound DataTable.
        internal void CommitToTable()
        {
            EndEdit();
            if (base.DataSource != null && BindingContext != null)
                ((CurrencyManager)BindingContext[base.DataSource]).EndCurrentEdit();
        }
    }
}
