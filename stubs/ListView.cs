// Replacement for the ListView add-on library of the BASIC compiler: a table of rows in a
// System.Windows.Forms.ListView (Details view) placed on a form.
using System;
using System.Drawing;
using WF = System.Windows.Forms;

namespace ListView
{
    public class Listview
    {
        readonly WF.ListView list;
        bool selecting;

        public event EventHandler SelectionChanged;

        public Listview(object parent, int x, int y, int width, int height)
        {
            list = new WF.ListView { View = WF.View.Details, MultiSelect = false, HideSelection = false, Bounds = new Rectangle(x, y, width, height) };
            list.ItemSelectionChanged += (s, e) => { if (e.IsSelected && !selecting) OnSelectionChanged(); };
            ((WF.Control)parent).Controls.Add(list);
        }

        // align: 0 left, 1 right, 2 center. Sorting by header click is not done (callers pass false).
        public void AddColumn(string name, int width, int align, bool sortable)
        {
            list.Columns.Add(name, width, align == 1 ? WF.HorizontalAlignment.Right : align == 2 ? WF.HorizontalAlignment.Center : WF.HorizontalAlignment.Left);
        }

        public bool FullRowSelect
        {
            get { return list.FullRowSelect; }
            set { list.FullRowSelect = value; }
        }

        public void AddRow(string[] cells)
        {
            list.Items.Add(new WF.ListViewItem((string[])cells.Clone()));
        }

        public void RemoveAllRows()
        {
            list.Items.Clear();
        }

        public void SelectRow(int i)
        {
            selecting = true;
            foreach (WF.ListViewItem item in list.Items) item.Selected = item.Index == i;
            list.Items[i].Focused = true;
            list.Items[i].EnsureVisible();
            selecting = false;
            OnSelectionChanged();
        }

        public int RowCount { get { return list.Items.Count; } }

        public int SelectedRow
        {
            get
            {
                // Items are scanned: Mono's SelectedIndices stays empty until the control is shown.
                foreach (WF.ListViewItem item in list.Items)
                    if (item.Selected) return item.Index;
                return -1;
            }
        }

        public string Cellget(string columnName, int row)
        {
            foreach (WF.ColumnHeader column in list.Columns)
                if (column.Text == columnName) return list.Items[row].SubItems[column.Index].Text;
            throw new ArgumentException("No column named " + columnName);
        }

        void OnSelectionChanged()
        {
            if (SelectionChanged != null) SelectionChanged(this, EventArgs.Empty);
        }
    }
}
