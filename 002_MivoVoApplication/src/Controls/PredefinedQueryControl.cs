/*
 * Runs one predefined query against the controller and shows its result table in a filterable list
 * view. On first display, ShowControl builds one label and text box per query parameter and
 * resizes the layout. It then either focuses the first box or runs the query at once.
 * cmdExecute_Click sends the box values, keyed param1..paramN, to the controller. On the first
 * successful result it hides the last column, which holds a per-row dictionary of actions. That
 * dictionary drives the right-click business-control menu and the tooltips, which are built by
 * follow-up queries and cached in _indexCache. _firstTimeOperation is shared by ShowControl and
 * cmdExecute_Click, so setup happens once but is redone if the first query fails.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using BrightIdeasSoftware;
using MivoVo.Application.Controllers;
using MivoVo.Application.Infos;
using MivoVo.Common;
using MivoVo.Common.Interfaces;

namespace MivoVo.Application.Controls
{
  public partial class PredefinedQueryControl : ControlBase, IControlInfo
  {
    /// <summary>
    /// ControlInfoUpdated is raised before each query run; ControlInfoClosed is raised from
    /// HideControl.
    /// </summary>
    public event ControlInfoUpdatedHandler ControlInfoUpdated;
    public event ControlInfoClosedHandler ControlInfoClosed;

    private PredefinedQueryInfo _predefinedQueryInfo = null;

    /// <summary>
    /// Stays true until a query result has been bound, so both the parameter UI build and the
    /// column hiding repeat until one run succeeds.
    /// </summary>
    private bool _firstTimeOperation = true;

    /// <summary>
    /// Read by parameter index when filling the text boxes; empty entries are kept, so "a||b" gives
    /// "a", "", "b".
    /// </summary>
    private string[] _initialValues = null;

    /// <summary>
    /// Builds only the designer layout; no query info is set.
    /// </summary>
    private PredefinedQueryControl()
    {
      InitializeComponent();
    }

    public PredefinedQueryControl(PredefinedQueryInfo predefinedQueryInfo, DataRepositoryController controller, Panel parentPanel) : base(controller, parentPanel)
    {
      InitializeComponent();

      _predefinedQueryInfo = predefinedQueryInfo;
    }

    public PredefinedQueryControl(string queryInfoName, DataRepositoryController controller, Panel parentPanel, string otherParams) : base(controller, parentPanel)
    {
      InitializeComponent();

      // First throws if no query has exactly this name; the match is ordinal and case-sensitive.
      _predefinedQueryInfo = controller.GetPredefinedQueriesInfo().First(q => q.QueryName.Equals(queryInfoName));
      if (!String.IsNullOrWhiteSpace(otherParams)) _initialValues = otherParams.Split(new string[] { "|" }, StringSplitOptions.None);
    }

    public override void ShowControl()
    {
      base.ShowControl();

      if (_firstTimeOperation)
      {
        // Clearing also removes cmdExecute, which the designer placed here; it is added back only
        // after the last parameter row, so with zero parameters there is no execute label.
        pParameters.Controls.Clear();

        // Rows are 26 px apart plus a 13 px margin: 2 parameters give 65, the designer height, so
        // the delta is 0; 3 give 91 (delta 26); 0 give 13 (delta -52).
        int parametersHeight = 13 + _predefinedQueryInfo.Parameters.Length * 26;

        // Because the delta is taken from the current height, a repeated build after a failed
        // first run yields 0 and does not shift anything twice.
        int pParametersHeightDelta = parametersHeight - pParameters.Height;

        // przesun i skaluj elementy kontrolki
        pParameters.Size = new System.Drawing.Size(pParameters.Width, pParameters.Height + pParametersHeightDelta);

        lResults.Location = new System.Drawing.Point(lResults.Location.X, lResults.Location.Y + pParametersHeightDelta);
        btnActions.Location = new System.Drawing.Point(btnActions.Location.X, btnActions.Location.Y + pParametersHeightDelta);

        // Controls below the panel move down by the delta and the list and overlay shrink by the
        // same amount, so their bottom edges stay where the designer put them.
        dlvResults.Location = new System.Drawing.Point(dlvResults.Location.X, dlvResults.Location.Y + pParametersHeightDelta);
        dlvResults.Size = new System.Drawing.Size(dlvResults.Size.Width, dlvResults.Size.Height - pParametersHeightDelta);

        pInfo.Location = new System.Drawing.Point(pInfo.Location.X, pInfo.Location.Y + pParametersHeightDelta);
        pInfo.Size = new System.Drawing.Size(pInfo.Size.Width, pInfo.Height - pParametersHeightDelta);

        // buduj interfejs uzytkownika
        for (int i = 0; i < _predefinedQueryInfo.Parameters.Length; i++)
        {
          Label lParameter = new Label();
          lParameter.Location = new System.Drawing.Point(4, 12 + 26 * i);
          lParameter.Text = _predefinedQueryInfo.Parameters[i] + ":";
          lParameter.AutoSize = true;
          pParameters.Controls.Add(lParameter);

          // Each label is added before its text box, so the text boxes sit in pParameters.Controls
          // in parameter order; GetTextBox and GetTextBoxValues depend on that order.
          TextBox tbParameterValue = new TextBox();
          tbParameterValue.Location = new System.Drawing.Point(180, 9 + 26 * i);
          tbParameterValue.Size = new System.Drawing.Size(370, 20);

          if (i == 0) tbParameterValue.Focus();

          pParameters.Controls.Add(tbParameterValue);

          if (i == _predefinedQueryInfo.Parameters.Length - 1)
          {
            // Aligns the execute label with the label of the last parameter row.
            cmdExecute.Location = new System.Drawing.Point(cmdExecute.Location.X, 12 + 26 * i);
            pParameters.Controls.Add(cmdExecute);
          }

          if (_initialValues != null) tbParameterValue.Text = _initialValues[i];
        }

        // Text boxes are numbered from 1, so this is the first parameter's box.
        TextBox tbFirst = GetTextBox(1);

        // The query runs at once when initial values were passed or the query has no parameters;
        // otherwise the user fills the boxes first.
        if (_initialValues == null && _predefinedQueryInfo.Parameters.Length != 0 && tbFirst != null)
        {
          tbFirst.Focus();
        }
        else
        {
          cmdExecute_Click(null, null);
        }
      }
    }

    protected override void HideControl()
    {
      base.HideControl();

      if (ControlInfoClosed != null) ControlInfoClosed(this);
    }

    /// <summary>
    /// Counts only TextBox children in Controls order and returns the one at the 1-based position,
    /// or null when there are fewer boxes.
    /// </summary>
    private TextBox GetTextBox(int number)
    {
      int count = 0;

      foreach (object c in pParameters.Controls)
      {
        if (c is TextBox) count++;

        if (count == number) return (c as TextBox);
      }

      return null;
    }

    /// <summary>
    /// Keys come from the running count, so three boxes give param1, param2, param3; values are the
    /// raw text, including empty strings.
    /// </summary>
    private Dictionary<string, object> GetTextBoxValues()
    {
      Dictionary<string, object> values = new Dictionary<string, object>();

      foreach (object c in pParameters.Controls)
      {
        if (c is TextBox) values.Add(String.Format("param{0}", values.Count + 1), ((TextBox)c).Text);
      }

      return values;
    }

    private void cmdExecute_Click(object sender, EventArgs e)
    {
      // The query runs synchronously on the UI thread, so the overlay is raised, repainted and the
      // message queue pumped first; otherwise the wait message would not be drawn before the call
      // blocks.
      pInfo.BringToFront();
      pInfo.Visible = true;
      pInfo.Refresh();
      System.Windows.Forms.Application.DoEvents();

      try
      {
        if (ControlInfoUpdated != null) ControlInfoUpdated(this);

        DataTable results = null;

        int tries = 0;

        // tries is increased before each call; failures 1 to 5 are swallowed and retried, and the
        // sixth failure is wrapped and thrown.
        while (results == null)
        {
          tries++;
          try
          {
            results = Controller.DoPredefinedQuery(_predefinedQueryInfo, GetTextBoxValues());
          }
          catch (Exception ex)
          {
            if (tries > 5) throw new Exception("Przekroczono liczbę nieudanych prób wykonania zapytania", ex);
          }
        }

        // Column headers then show each column's Name.
        dlvResults.DataSource = results;

        foreach (ColumnHeader ch in dlvResults.Columns) ch.Text = ch.Name;

        // On the first result only, the last column, which carries the per-row action dictionary,
        // is hidden from view, sorting, search and filtering, and is removed from the visible
        // columns. The remaining columns are then sized to their headers.
        if (_firstTimeOperation)
        {
          dlvResults.AllColumns[dlvResults.AllColumns.Count - 1].IsVisible = false;
          dlvResults.AllColumns[dlvResults.AllColumns.Count - 1].Sortable = false;
          dlvResults.AllColumns[dlvResults.AllColumns.Count - 1].Searchable = false;
          dlvResults.AllColumns[dlvResults.AllColumns.Count - 1].UseFiltering = false;
          dlvResults.Columns.RemoveAt(dlvResults.Columns.Count - 1);
          dlvResults.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);

          _firstTimeOperation = false;
        }

        // The export and grouping menu becomes available only after a result has been bound.
        btnActions.Visible = true;
      }
      finally
      {
        // The overlay is hidden even when the query throws; the exception still leaves the
        // handler.
        pInfo.Visible = false;
      }
    }

    private void dlvResults_MouseClick(object sender, MouseEventArgs e)
    {
      // Right clicks only, and only when selection tracking has found a DataRow.
      if (e.Button != MouseButtons.Right) return;

      if (_selectedDataRow == null) return;

      // Cleared first so items from a previously clicked row do not remain.
      cmsActions.Items.Clear();

      var rowActions = GetActions(_selectedDataRow);

      if (rowActions != null && rowActions.Count > 0)
      {
        string[] controlTypes = Controller.GetBusinessControlTypeNames();

        // Keeps only actions whose key names a business control type the controller knows.
        rowActions = rowActions.Where(a => controlTypes.Contains(a.Key)).ToDictionary(k => k.Key, k => k.Value);

        if (rowActions.Count > 0)
        {
          foreach (var rowAction in rowActions)
          {
            ToolStripItem item = cmsActions.Items.Add(rowAction.Key);
            // The Tag carries the control type and its argument for cmsOnClick.
            item.Tag = new string[] { rowAction.Key, rowAction.Value };
            item.Click += new EventHandler(cmsOnClick);
          }

          cmsActions.Show(sender as Control, e.Location);
        }
      }

      if (cmsActions.Items.Count > 0)
        cmsActions.Show(sender as Control, e.Location);
    }

    private Dictionary<string, string> GetActions(DataRow dataRow)
    {
      // The action dictionary is the row's last cell; DBNull, null or any other type gives null.
      object lastObject = dataRow.ItemArray.Last();
      if (lastObject == null || lastObject == DBNull.Value) return null;
      return lastObject as Dictionary<string, string>;
    }

    private void cmsOnClick(object sender, EventArgs e)
    {
      ToolStripMenuItem item = sender as ToolStripMenuItem;

      if (item == null || item.Tag == null) return;

      string[] actions = item.Tag as string[];

      if (actions == null) return;

      // actions[0] is the business control type and actions[1] its argument, as stored by
      // dlvResults_MouseClick.
      Controller.ShowBusinessControl(actions[0], actions[1]);
    }

    /// <summary>
    /// The underlying DataRow of the current selection, read by dlvResults_MouseClick.
    /// </summary>
    private DataRow _selectedDataRow = null;

    /// <summary>
    /// The event fires for deselection too, so the current SelectedItem is checked rather than
    /// e.Item alone.
    /// </summary>
    private void dlvResults_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
    {
      if (e.Item == null)
      {
        _selectedDataRow = null;
      }
      else if (dlvResults.SelectedItem == null)
      {
        _selectedDataRow = null;
      }
      else
      {
        DataRowView viewRow = dlvResults.SelectedItem.RowObject as DataRowView;
        if (viewRow == null)
        {
          _selectedDataRow = null;
        }
        else
          _selectedDataRow = viewRow.Row;
      }
    }

    public string ObjectName
    {
      get { return _predefinedQueryInfo.QueryName; }
    }

    public string OutputTable
    {
      get { return _predefinedQueryInfo.OutputTable; }
    }

    public string ObjectType
    {
      get { return "predefiniowane zapytanie"; }
    }

    /// <summary>
    /// Joins the non-blank box values with commas ("A", "", "B" gives "A,B"). If every box is
    /// blank, it uses the non-blank initial values, and returns null when none remain.
    /// </summary>
    public string TranslatedObjectType
    {
      get
      {
        string[] values = GetTextBoxValues().Select(v => v.Value as string).ToArray();

        if (values == null) return null;
        else
        {
          values = values.Where(v => !String.IsNullOrWhiteSpace(v)).ToArray();

          if (values.Length < 1 && _initialValues != null) values = _initialValues.Where(v => !String.IsNullOrWhiteSpace(v)).ToArray();
          if (values.Length < 1) return null;

          return String.Join(",", values);
        }
      }
    }

    /// <summary>
    /// Gives the query name, "||", then the values joined by "|" (query "Q" with "x", "y" gives
    /// "Q||x|y"). This is the same separator the second constructor splits otherParams on. Initial
    /// values are used only when there are no text boxes.
    /// </summary>
    public string Stub
    {
      get
      {
        string[] values = GetTextBoxValues().Select(v => v.Value as string).ToArray();

        if ((values == null || values.Length < 1) && _initialValues != null) values = _initialValues;

        if (values == null) values = new string[0];

        return string.Format("{0}||{1}", _predefinedQueryInfo.QueryName, String.Join("|", values));
      }
    }

    public string BusinessControlType
    {
      get { return "predefiniowaneZapytanie"; }
    }

    private void btnActions_Click(object sender, EventArgs e)
    {
      // Opens the menu just below the button's left edge.
      cmsObjects.Show(btnActions, new System.Drawing.Point(1, btnActions.Height + 1));
    }

    private void tsmiShowGroups_Click(object sender, EventArgs e)
    {
      // Flips grouping and keeps the menu check mark in step with it.
      dlvResults.ShowGroups = !dlvResults.ShowGroups;
      tsmiShowGroups.Checked = dlvResults.ShowGroups;
    }

    private void tsmiDataExport_Click(object sender, EventArgs e)
    {
      string filePath = SelectExportFile("Pliki CSV (*.csv)|*.csv");
      // Exports the whole bound DataTable, not the filtered view; the owning form is passed only
      // if it implements IInfo, otherwise null.
      if (filePath != null) Controller.ExportPredefinedQueryResultsToCsv(filePath, ObjectName, dlvResults.DataSource as DataTable, FindForm() as IInfo);
    }

    private void tsmiPdfDataExport_Click(object sender, EventArgs e)
    {
      string filePath = SelectExportFile("Dokumenty PDF (*.pdf)|*.pdf");
      if (filePath != null) Controller.ExportPredefinedQueryResultsToPdf(filePath, ObjectName, dlvResults.DataSource as DataTable, FindForm() as IInfo);
    }

    private void tsmiDataExportToMdb_Click(object sender, EventArgs e)
    {
      string filePath = SelectExportFile("Bazy danych Access (*.mdb)|*.mdb");
      if (filePath != null) Controller.ExportPredefinedQueryResultsToMdb(filePath, ObjectName, dlvResults.DataSource as DataTable, FindForm() as IInfo);
    }

    /// <summary>
    /// Null, gdy nie wybrano pliku; proponowana nazwa to nazwa zapytania.
    /// </summary>
    private string SelectExportFile(string filter)
    {
      // The dialog is disposed on return, and it is shown modally over this control.
      using (SaveFileDialog saveFileDialog = new SaveFileDialog())
      {
        saveFileDialog.Filter = filter;
        saveFileDialog.FileName = ObjectName;
        return saveFileDialog.ShowDialog(this) == DialogResult.OK && !String.IsNullOrEmpty(saveFileDialog.FileName) ? saveFileDialog.FileName : null;
      }
    }

    /// <summary>
    /// Tooltip text keyed by the cell value; it is shared by both tooltip columns and is never
    /// cleared.
    /// </summary>
    private Dictionary<string, string> _indexCache = new Dictionary<string, string>();

    private void dlvResults_CellToolTipShowing(object sender, ToolTipShowingEventArgs e)
    {
      if (e == null || e.Column == null) return;

      // Tooltips are built only for these two columns, matched case-insensitively. The table must
      // also have a "dokument pdf" column and the row's action dictionary a "dokumentPdf" entry.
      if (e.Column.AspectName.Equals("podstawy wpisow", StringComparison.InvariantCultureIgnoreCase) ||
          e.Column.AspectName.Equals("podstawy wykreslen", StringComparison.InvariantCultureIgnoreCase))
      {
        DataRowView viewRow = e.Item.RowObject as DataRowView;

        if (viewRow == null || !viewRow.DataView.Table.Columns.Contains("dokument pdf")) return;

        string value = viewRow[e.ColumnIndex] as string;

        if (String.IsNullOrWhiteSpace(value)) return;

        Dictionary<string, string> elements = viewRow.Row.ItemArray.Last() as Dictionary<string, string>;

        if (elements == null || !elements.ContainsKey("dokumentPdf")) return;

        e.IsBalloon = true;
        // Keeps the balloon open for 60 seconds (1000 ms times 60).
        e.AutoPopDelay = 1000 * 60;

        if (_indexCache.ContainsKey(value)) e.Text = _indexCache[value];
        else
        {
          string listaPodstaw = null;

          // A value such as "3, 7" gives the items "3" and "7", with each one looked up
          // separately.
          string[] indexes = value.Split(new string[] { ", " }, StringSplitOptions.RemoveEmptyEntries);

          foreach (string item in indexes)
          {
            string dokumentPdf = elements["dokumentPdf"];
            string item_listaPodstaw = null;

            // The last character of dokumentPdf is dropped, the item segment and ">" are appended,
            // and any "/document/" is collapsed to "/".
            string zapytanieKwerendy = String.Format("{0}/Podstawa%20wpisu/{1}>",
              dokumentPdf.Substring(0, dokumentPdf.Length - 1),
              item).Replace("/document/", "/");

            DataTable dtListaPodstaw = Controller.DoQuery("dokumentPdf", "dokumentWniosku", zapytanieKwerendy, true);

            foreach (DataRow row in dtListaPodstaw.Rows)
            {
              // The first row adds a header from the first two columns as "name: value" lines, and
              // every row then adds a line from columns 2 and 3.
              if (String.IsNullOrWhiteSpace(item_listaPodstaw)) item_listaPodstaw = String.Format("{0}: {1}\r\n{2}: {3}", dtListaPodstaw.Columns[0].ColumnName, row[0],
                dtListaPodstaw.Columns[1].ColumnName, row[1]);
              item_listaPodstaw += String.Format("\r\n{0}: {1}", Common.Helpers.ObjectToString(row[2]), row[3]);
            }

            e.Text = item_listaPodstaw;

            // Blocks for separate items are separated by a blank line.
            if (String.IsNullOrWhiteSpace(listaPodstaw)) listaPodstaw = item_listaPodstaw;
            else listaPodstaw += "\r\n\r\n" + item_listaPodstaw;
          }

          // Cached so that later hovers over the same value skip the follow-up queries.
          _indexCache.Add(value, listaPodstaw);

          e.Text = listaPodstaw;
        }
      }
    }
  }
}
