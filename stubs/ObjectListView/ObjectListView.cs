// Stand-in for ObjectListView (BrightIdeasSoftware): a WinForms ListView that shows a list of
// objects through its OLVColumns, sorts and groups them by columns and asks for cell tool-tips.
// Only what the application uses; the other designer settings are kept and have no effect.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    public class ObjectListView : ListView, ISupportInitialize
    {
        public enum ColumnSelectBehaviour
        {
            None
        }

        public class ImageOverlay
        {
            public ContentAlignment Alignment { get; set; }

            public bool ShrinkToWidth { get; set; }
        }

        private readonly ToolTip _toolTip = new ToolTip();
        private IEnumerable _objects;
        private bool _ascending = true;
        private OLVListItem _tipItem;
        private int _tipColumn = -1;

        public ObjectListView()
        {
            AllColumns = new List<OLVColumn>();
            OverlayImage = new ImageOverlay();
        }

        public event EventHandler<ToolTipShowingEventArgs> CellToolTipShowing;

        public List<OLVColumn> AllColumns { get; private set; }

        /// <summary>
        /// Rows are grouped by this column when set, otherwise by the sort column.
        /// </summary>
        public OLVColumn AlwaysGroupByColumn { get; set; }

        public OLVColumn LastSortColumn { get; set; }

        public OLVColumn SecondarySortColumn { get; set; }

        public bool ShowItemCountOnGroups { get; set; }

        public string GroupWithItemCountFormat { get; set; }

        public string GroupWithItemCountSingularFormat { get; set; }

        public bool CellEditUseWholeCell { get; set; }
        public bool HeaderWordWrap { get; set; }
        public bool IncludeColumnHeadersInCopy { get; set; }
        public bool IncludeHiddenColumnsInDataTransfer { get; set; }
        public ImageOverlay OverlayImage { get; private set; }
        public bool SelectColumnsMenuStaysOpen { get; set; }
        public bool SelectColumnsOnRightClick { get; set; }
        public ColumnSelectBehaviour SelectColumnsOnRightClickBehaviour { get; set; }
        public bool ShowFilterMenuOnRightClick { get; set; }
        public bool ShowSortIndicators { get; set; }
        public bool SortGroupItemsByPrimaryColumn { get; set; }
        public bool UseFilterIndicator { get; set; }
        public bool UseFiltering { get; set; }
        public bool UseHotItem { get; set; }
        public bool UseTranslucentHotItem { get; set; }

        public IEnumerable Objects
        {
            get { return _objects; }
            set
            {
                _objects = value;
                BuildList();
            }
        }

        public OLVListItem SelectedItem
        {
            get { return SelectedItems.Count == 0 ? null : SelectedItems[0] as OLVListItem; }
        }

        public new bool ShowGroups
        {
            get { return base.ShowGroups; }
            set
            {
                base.ShowGroups = value;
                BuildList();
            }
        }

        /// <summary>
        /// Fits every column to its header and its widest cell.
        /// </summary>
        public void AutoResizeColumns()
        {
            foreach (ColumnHeader column in Columns)
            {
                AutoResizeColumn(column.Index, ColumnHeaderAutoResizeStyle.HeaderSize);
                int headerWidth = column.Width;
                if (Items.Count == 0) continue;
                AutoResizeColumn(column.Index, ColumnHeaderAutoResizeStyle.ColumnContent);
                if (column.Width < headerWidth) column.Width = headerWidth;
            }
        }

        /// <summary>
        /// Empty in this stub, so Objects or ShowGroups set during designer initialization rebuild
        /// the list at once. ObjectListView instead freezes the list in BeginInit and unfreezes it
        /// in EndInit.
        /// </summary>
        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        private void BuildList()
        {
            BeginUpdate();
            try
            {
                Items.Clear();
                Groups.Clear();
                if (_objects == null) return;

                OLVColumn groupColumn = !ShowGroups ? null
                    : AlwaysGroupByColumn ?? (LastSortColumn != null && LastSortColumn.Groupable ? LastSortColumn : null);
                IEnumerable<object> rows = _objects.Cast<object>();
                if (groupColumn != null || LastSortColumn != null || SecondarySortColumn != null)
                    rows = rows.OrderBy(r => r, Comparer<object>.Create((x, y) => CompareRows(x, y, groupColumn)));

                var items = new List<OLVListItem>();
                foreach (object row in rows)
                {
                    var item = new OLVListItem(row);
                    for (int i = 0; i < Columns.Count; i++)
                    {
                        OLVColumn column = Columns[i] as OLVColumn;
                        string text = column == null ? "" : column.GetStringValue(row);
                        if (i == 0) item.Text = text;
                        else item.SubItems.Add(text);
                    }
                    items.Add(item);
                }

                if (groupColumn != null)
                {
                    foreach (var group in items.GroupBy(item => groupColumn.GetStringValue(item.RowObject)))
                    {
                        var listGroup = new ListViewGroup(group.Key, GroupHeader(group.Key, group.Count()));
                        Groups.Add(listGroup);
                        foreach (var item in group) item.Group = listGroup;
                    }
                }
                Items.AddRange(items.ToArray());
            }
            finally
            {
                EndUpdate();
            }
        }

        private string GroupHeader(string key, int count)
        {
            if (!ShowItemCountOnGroups) return key;
            string format = count == 1 ? GroupWithItemCountSingularFormat : GroupWithItemCountFormat;
            return string.Format(string.IsNullOrEmpty(format) ? "{0} ({1})" : format, key, count);
        }

        /// <summary>
        /// By group, then by the sort column in its direction, then by the secondary sort column.
        /// </summary>
        private int CompareRows(object x, object y, OLVColumn groupColumn)
        {
            int result = groupColumn == null ? 0 : CompareValues(groupColumn.GetValue(x), groupColumn.GetValue(y));
            if (result == 0 && LastSortColumn != null) result = (_ascending ? 1 : -1) * CompareValues(LastSortColumn.GetValue(x), LastSortColumn.GetValue(y));
            if (result == 0 && SecondarySortColumn != null) result = CompareValues(SecondarySortColumn.GetValue(x), SecondarySortColumn.GetValue(y));
            return result;
        }

        private static int CompareValues(object x, object y)
        {
            if (x is DBNull) x = null;
            if (y is DBNull) y = null;
            if (x == null || y == null) return x == null ? (y == null ? 0 : -1) : 1;
            if (x.GetType() == y.GetType() && x is IComparable) return ((IComparable)x).CompareTo(y);
            return string.Compare(x.ToString(), y.ToString(), StringComparison.CurrentCulture);
        }

        protected override void OnColumnClick(ColumnClickEventArgs e)
        {
            base.OnColumnClick(e);
            OLVColumn column = Columns[e.Column] as OLVColumn;
            if (column == null || !column.Sortable) return;

            _ascending = column != LastSortColumn || !_ascending;
            LastSortColumn = column;
            BuildList();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            ListViewHitTestInfo hit = HitTest(e.Location);
            OLVListItem item = hit.Item as OLVListItem;
            int columnIndex = item == null || hit.SubItem == null ? -1 : item.SubItems.IndexOf(hit.SubItem);
            if (item == _tipItem && columnIndex == _tipColumn) return;

            _tipItem = item;
            _tipColumn = columnIndex;
            _toolTip.Hide(this);
            if (columnIndex < 0 || CellToolTipShowing == null) return;

            var args = new ToolTipShowingEventArgs { Item = item, Column = Columns[columnIndex] as OLVColumn, ColumnIndex = columnIndex };
            CellToolTipShowing(this, args);
            if (string.IsNullOrEmpty(args.Text)) return;

            _toolTip.IsBalloon = args.IsBalloon;
            _toolTip.ToolTipTitle = args.Title ?? "";
            _toolTip.Show(args.Text, this, e.X + 12, e.Y + 12, args.AutoPopDelay > 0 ? args.AutoPopDelay : 5000);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            _tipItem = null;
            _tipColumn = -1;
            _toolTip.Hide(this);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            OLVColumn filler = Columns.OfType<OLVColumn>().FirstOrDefault(c => c.FillsFreeSpace);
            if (filler == null) return;
            int otherWidths = Columns.Cast<ColumnHeader>().Where(c => c != filler).Sum(c => c.Width);
            filler.Width = Math.Max(50, ClientSize.Width - otherWidths);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) _toolTip.Dispose();
            base.Dispose(disposing);
        }
    }
}
