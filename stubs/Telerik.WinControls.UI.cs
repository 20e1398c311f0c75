// Stand-in for Telerik.WinControls.UI, a commercial control suite that no registry here serves:
// thin controls over Windows Forms with only what FormMain and its designer part use.
namespace Telerik.WinControls.UI {
    using System.Linq;
    using System.Windows.Forms;

    public class RadPageView : TabControl { }
    public class RadPageViewPage : TabPage { }
    public class RadButton : Button { }
    public class RadGroupBox : GroupBox { }

    /// <summary>
    /// A grid whose Rows leave out the new-row line that users type new IDs on. A cell that was
    /// never filled holds null.
    /// </summary>
    public class RadGridView : DataGridView {
        public new RadGridRows Rows { get; }

        public RadGridView() {
            this.Rows = new RadGridRows(this);
        }
    }
    public class RadGridRows {
        private readonly DataGridView grid;

        public RadGridRows(DataGridView grid) {
            this.grid = grid;
        }
        public int Count {
            get { return this.grid.Rows.Count - (this.grid.AllowUserToAddRows ? 1 : 0); }
        }
        public RadGridRow this[int index] {
            get { return new RadGridRow(this.grid.Rows[index]); }
        }
        public void Add(params object[] values) {
            this.grid.Rows.Add(values);
        }
    }
    public class RadGridRow {
        private readonly DataGridViewRow row;

        public RadGridRow(DataGridViewRow row) {
            this.row = row;
        }
        public RadGridCell[] Cells {
            get { return this.row.Cells.Cast<DataGridViewCell>().Select(cell => new RadGridCell(cell)).ToArray(); }
        }
    }
    public class RadGridCell {
        private readonly DataGridViewCell cell;

        public RadGridCell(DataGridViewCell cell) {
            this.cell = cell;
        }
        public object Value {
            get { return this.cell.Value; }
        }
    }
}
