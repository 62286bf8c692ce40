// Stand-in for ObjectListView's OLVColumn (BrightIdeasSoftware): a column that shows one aspect
// (property, or DataTable column for DataRowView rows) of each row object.
using System;
using System.Data;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    public class OLVColumn : ColumnHeader
    {
        public OLVColumn()
        {
            Groupable = true;
            IsVisible = true;
            Searchable = true;
            Sortable = true;
            UseFiltering = true;
        }

        public string AspectName { get; set; }

        /// <summary>
        /// Format for string.Format with the aspect as {0}; empty shows the aspect as it is.
        /// </summary>
        public string AspectToStringFormat { get; set; }

        public bool FillsFreeSpace { get; set; }

        public bool Groupable { get; set; }

        public bool IsVisible { get; set; }

        public bool Searchable { get; set; }

        public bool Sortable { get; set; }

        public bool UseFiltering { get; set; }

        public object GetValue(object rowObject)
        {
            if (rowObject == null || string.IsNullOrEmpty(AspectName)) return null;

            DataRowView row = rowObject as DataRowView;
            if (row != null) return row.DataView.Table.Columns.Contains(AspectName) ? row[AspectName] : null;

            var property = rowObject.GetType().GetProperty(AspectName);
            return property == null ? null : property.GetValue(rowObject, null);
        }

        public string GetStringValue(object rowObject)
        {
            object value = GetValue(rowObject);
            if (value == null || value is DBNull) return "";
            return string.IsNullOrEmpty(AspectToStringFormat) ? value.ToString() : string.Format(AspectToStringFormat, value);
        }
    }
}
