// Stand-in for ObjectListView's DataListView (BrightIdeasSoftware): an ObjectListView whose rows
// are the DataRowViews of a DataTable (or DataView), with one column per table column.
using System.Data;
using System.Linq;

namespace BrightIdeasSoftware
{
    public class DataListView : ObjectListView
    {
        private object _dataSource;

        public object DataSource
        {
            get { return _dataSource; }
            set
            {
                _dataSource = value;
                DataView view = value as DataView ?? (value as DataTable)?.DefaultView;
                if (view != null) BuildColumns(view.Table);
                Objects = view;
            }
        }

        /// <summary>
        /// Keeps the columns (and what was done to them) while the table has the same columns.
        /// </summary>
        private void BuildColumns(DataTable table)
        {
            var names = table.Columns.Cast<DataColumn>().Select(c => c.ColumnName);
            if (AllColumns.Select(c => c.AspectName).SequenceEqual(names)) return;

            AllColumns.Clear();
            Columns.Clear();
            foreach (DataColumn dataColumn in table.Columns)
            {
                var column = new OLVColumn { AspectName = dataColumn.ColumnName, Name = dataColumn.ColumnName, Text = dataColumn.Caption };
                AllColumns.Add(column);
                Columns.Add(column);
            }
        }
    }
}
