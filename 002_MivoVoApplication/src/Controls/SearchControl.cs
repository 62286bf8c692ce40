/*
 * A search panel that runs a phrase search through the controller and lists the results grouped by
 * object type. Each text change restarts the 500 ms delay timer and each tick calls
 * DoSearchAction, as does pressing Enter. DoSearchAction skips a phrase equal to the last one
 * searched, so any handler that needs a re-run first clears _lastSearchPhrase. Checked states of
 * the query and filter menu items are read from and written to Registry under this control's Name.
 * Right-clicking a result builds an action menu from that row's action string, and choosing an
 * item opens a business control.
 */
using BrightIdeasSoftware;
using MivoVo.Application.Controllers;
using MivoVo.Application.Infos;
using MivoVo.Common.Infos;
using MivoVo.Common.Models;
using MivoVo.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace MivoVo.Application.Controls
{
    public partial class SearchControl : ControlBase
    {
        private TextBox txtSearch;
        private Label label1;
        private Label label2;
        private ObjectListView olvResults;
        private OLVColumn olvColumn1;
        private OLVColumn olvColumn2;
        private OLVColumn olvColumn3;
        private Button btnActions;
        private ContextMenuStrip cmsObjects;
        private System.Windows.Forms.Timer tDelay;
        private ContextMenuStrip cmsActions;
        private Label lInfo;
        private Panel pInfo;
        private ToolStripMenuItem tsmiQueries;
        private ToolStripMenuItem tsmiFilters;
        private ToolStripMenuItem tsmiKRS;
        private ToolStripMenuItem tsmiKW;
        private ToolStripMenuItem tsmiMSiG;

        /// <summary>
        /// Built on first read of SelectedObjectNames; maps each search name to its menu item in
        /// the query submenu.
        /// </summary>
        private Dictionary<string, ToolStripMenuItem> _selectedObjectNames = null;
        /// <summary>
        /// Null means no search has run yet, so the next DoSearchAction always searches.
        /// </summary>
        private string _lastSearchPhrase = null;

        private SearchControl()
        {
            InitializeComponent();
        }

        public SearchControl(DataRepositoryController controller, Panel parentPanel) : base(controller, parentPanel)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Selecting all the text before focusing means new typing replaces the previous phrase.
        /// </summary>
        public override void ShowControl()
        {
            base.ShowControl();
            txtSearch.SelectAll();
            txtSearch.Focus();
        }

        private void DoSearchAction()
        {
            string searchPhrase = txtSearch.Text;
            // string.Equals returns false for a null argument, so a cleared _lastSearchPhrase
            // forces the search.
            if (searchPhrase.Equals(_lastSearchPhrase)) return;
            try
            {
                // Showing the panel, repainting it and pumping messages lets the "please wait"
                // label appear before the blocking search call.
                pInfo.Visible = true;
                pInfo.Refresh();
                System.Windows.Forms.Application.DoEvents();
                // Stored before the search, so if DoSearch throws, the same phrase is not searched
                // again until the text changes or a menu item clears it.
                _lastSearchPhrase = searchPhrase;
                List<string> filters = new List<string>();
                // Filter names are the item texts ("KRS", "KW", "MSiG"), while Registry stores
                // them under the item Names.
                foreach (ToolStripMenuItem tsmi in tsmiFilters.DropDownItems)
                {
                    if (tsmi.Checked) filters.Add(tsmi.Text);
                }
                List<SearchResultItem> results = Controller.DoSearch(searchPhrase, SelectedObjectNames.Where(son => son.Value.Checked).Select(son => son.Key).ToArray(), filters);
                olvResults.Objects = results;
            }
            finally
            {
                // The exception, if any, still propagates after the panel is hidden.
                pInfo.Visible = false;
            }
        }

        private void btnActions_Click(object sender, EventArgs e)
        {
            // The getter builds the query submenu when it is null, so this read fills cmsObjects
            // before it is first shown.
            if (SelectedObjectNames != null)
                cmsObjects.Show(btnActions, new Point(1, btnActions.Height + 1));
        }

        private void tsmi_CheckStateChanged(object sender, EventArgs e)
        {
            ToolStripMenuItem tsmi = sender as ToolStripMenuItem;
            if (tsmi == null || tsmi.Tag == null) return;
            // Tag holds the search name, which is also the Registry key read back in
            // SelectedObjectNames.
            Registry.SetUserParameterValue(Name, tsmi.Tag as string, tsmi.Checked ? "true" : "false");
            _lastSearchPhrase = null;
            DoSearchAction();
        }

        /// <summary>
        /// The timer is not stopped here, so it keeps ticking; later ticks return at once while the
        /// phrase is unchanged.
        /// </summary>
        private void tDelay_Tick(object sender, EventArgs e)
        {
            DoSearchAction();
        }

        private void txtSearch_TextChanged(object sender, EventArgs e)
        {
            // Stop then Start restarts the interval, so the search runs only after typing pauses.
            tDelay.Stop();
            tDelay.Start();
        }

        private void SearchControl_Load(object sender, EventArgs e)
        {
            foreach (ToolStripMenuItem tsmi in new ToolStripMenuItem[] { tsmiKRS, tsmiKW, tsmiMSiG })
            {
                // Any stored value other than "false", including a missing one, leaves the filter
                // checked.
                String checkedValue = Registry.GetUserParameterValue(Name, tsmi.Name);
                if (checkedValue != null && checkedValue.Equals("false")) tsmi.Checked = false;
                else tsmi.Checked = true;
            }
            // Rows are grouped by the hidden ObjectType column and sorted by the phrase column.
            olvResults.AlwaysGroupByColumn = olvColumn2;
            olvResults.LastSortColumn = olvColumn1;
        }

        private void cmsOnClick(object sender, EventArgs e)
        {
            ToolStripMenuItem mi = sender as ToolStripMenuItem;
            if (mi == null || mi.Tag == null) return;
            ActionInfo info = mi.Tag as ActionInfo;
            if (info == null) return;
            Controller.ShowBusinessControl(info.ObjectName, info.Id);
        }

        public Dictionary<string, ToolStripMenuItem> SelectedObjectNames
        {
            get
            {
                if (_selectedObjectNames == null)
                {
                    List<SearchInfo> searchInfos = SearchInfo.SearchInfos;
                    _selectedObjectNames = new Dictionary<string, ToolStripMenuItem>();
                    foreach (SearchInfo info in searchInfos)
                    {
                        ToolStripMenuItem tsmi = new ToolStripMenuItem(info.SearchName);
                        String checkedValue = Registry.GetUserParameterValue(Name, info.SearchName);
                        tsmi.Tag = info.SearchName;
                        // Checked is set before the handler is attached at the end of the loop, so
                        // loading saved states fires no search.
                        if (checkedValue != null && checkedValue == "false") tsmi.Checked = false;
                        else tsmi.Checked = true;
                        tsmi.CheckOnClick = true;
                        tsmiQueries.DropDownItems.Add(tsmi);
                        tsmi.CheckStateChanged += new EventHandler(tsmi_CheckStateChanged);
                        _selectedObjectNames.Add(info.SearchName, tsmi);
                    }
                }
                return _selectedObjectNames;
            }
        }

        private void txtSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return) DoSearchAction();
        }

        private void olvResults_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right) return;
            if (olvResults.SelectedItem == null) return;
            SearchResultItem sri = olvResults.SelectedItem.RowObject as SearchResultItem;
            if (sri == null) return;
            // Cleared each time so items from earlier rows do not pile up.
            cmsActions.Items.Clear();
            
            String actions = sri.GetActionsString();
            List<ActionInfo> actionInfos = ActionInfo.GetActionInfos(actions);
            if (actionInfos != null)
            {
                // The menu still opens, with no items, when GetActionInfos returns null.
                foreach (var actionInfo in actionInfos.OrderBy(actionInfo => actionInfo.Title).ToList())
                {
                    var item = cmsActions.Items.Add(actionInfo.Title);
                    item.Tag = actionInfo;
                    item.Click += new EventHandler(cmsOnClick);
                }
            }

            cmsActions.Show(sender as Control, e.Location);
        }

        private void tsmiKRS_Click(object sender, EventArgs e)
        {
            // These items do not use CheckOnClick, so the handler toggles the check itself,
            // persists it under the item's Name and forces a re-search.
            tsmiKRS.Checked = !tsmiKRS.Checked;
            Registry.SetUserParameterValue(Name, tsmiKRS.Name, tsmiKRS.Checked ? "true" : "false");
            _lastSearchPhrase = null;
            DoSearchAction();
        }

        private void tsmiKW_Click(object sender, EventArgs e)
        {
            tsmiKW.Checked = !tsmiKW.Checked;
            Registry.SetUserParameterValue(Name, tsmiKW.Name, tsmiKW.Checked ? "true" : "false");
            _lastSearchPhrase = null;
            DoSearchAction();
        }

        private void tsmiMSiG_Click(object sender, EventArgs e)
        {
            tsmiMSiG.Checked = !tsmiMSiG.Checked;
            Registry.SetUserParameterValue(Name, tsmiMSiG.Name, tsmiMSiG.Checked ? "true" : "false");
            _lastSearchPhrase = null;
            DoSearchAction();
        }
    }
}
