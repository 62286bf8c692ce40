/*
 * Shows one stored land-register document as tabs, one for each recognised section plus a final
 * tab of the document's source documents, all sharing the single ObjectListView that is moved into
 * whichever tab is being loaded. The constructor indexes the tab pages by their ToolTipText code
 * and may prefill the number and date from a pipe-separated string. On its first call, ShowControl
 * loads the document with its nested sections, tables, objects, attributes and values, rebuilds
 * the tab strip in section order and loads the first tab. LoadTab turns a tab's Tag into rows
 * through DataRepositoryController.GetKwPage, passing documentIndex, and runs again when the tab
 * or the selected version changes.
 */
using BrightIdeasSoftware;
using MivoVo.Application.Controllers;
using MivoVo.Common.Infos;
using MivoVo.Common.Interfaces;
using MivoVo.Common.Models;
using MivoVo.Common.Models.Nkw;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Control = System.Windows.Forms.Control;

namespace MivoVo.Application.Controls
{
    public partial class DocumentKW : ControlBase, IControlInfo
    {
        #region Fields

        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Parsed with int.Parse in ShowControl, so a non-numeric id throws there; the error is
        /// logged and the tabs stay empty.
        /// </summary>
        private readonly string _objectId = null;
        private string _objectName = null;
        private string _documentPath = null;
        /// <summary>
        /// Keyed by tab ToolTipText. It keeps every page even after ShowControl removes pages from
        /// tabDokumentPdf, so LoadTab can still find them.
        /// </summary>
        private readonly Dictionary<string, TabPage> _tabPages = null;
        private List<QueryItem> _activeItems = null;
        /// <summary>
        /// Tooltip text per index string. It is never cleared, so text fetched once is reused
        /// across tabs and version changes for the life of the control.
        /// </summary>
        private Dictionary<string, string> _indexCache = new Dictionary<string, string>();
        /// <summary>
        /// Makes the repository load in ShowControl run once; it is cleared before loading, so a
        /// failed load is not retried.
        /// </summary>
        private bool _firstLoad = true;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Builds only the designer layout; _objectId and _tabPages stay null.
        /// </summary>
        public DocumentKW()
        {
            InitializeComponent();
        }

        public DocumentKW(string objectId, DataRepositoryController controller, Panel parentPanel, string otherParams = null)
            : base(controller, parentPanel)
        {
            InitializeComponent();

            _objectId = objectId;

            _tabPages = new Dictionary<string, TabPage>();
            // The ToolTipText codes become the keys that are matched against NkwSectionType; two
            // pages with the same code would make Add throw.
            foreach (TabPage tabPage in tabDokumentPdf.TabPages)
                _tabPages.Add(tabPage.ToolTipText, tabPage);

            // Rows are grouped by the hidden Grupa column and ordered within a group by the hidden
            // Lp column.
            olvDokumentPdf.AlwaysGroupByColumn = olvCategory;
            olvDokumentPdf.LastSortColumn = olvCategory;
            olvDokumentPdf.SecondarySortColumn = olvLp;

            if (!string.IsNullOrWhiteSpace(otherParams))
            {
                // For example "AB1|X" sets the number to "AB1" and the date to "X"; text without
                // "|" sets only the number, and the name then ends with a space.
                string[] parameters = otherParams.Split(new string[] { "|" }, StringSplitOptions.None);
                if (parameters.Length > 0)
                    txtOznaczenieKsiegiWieczystej.Text = parameters[0];
                if (parameters.Length > 1)
                    txtStanNaDzien.Text = parameters[1];

                _objectName = $"{txtOznaczenieKsiegiWieczystej.Text} {txtStanNaDzien.Text}";
            }

            // Wersjonowanie dokumentu
            documentIndex.IndexChanged += DocumentIndex_IndexChanged;
        }

        #endregion Constructors

        #region IControlInfo

        public string ObjectName { get { return _objectName; } }
        public string ObjectType { get { return "DocumentKW"; } }
        public string TranslatedObjectType { get { return "Księga wieczysta"; } }
        public string Parameters { get { return null; } }
        /// <summary>
        /// With id "7", number "N" and date "D" this yields "7||N|D"; the second field is always
        /// empty.
        /// </summary>
        public string Stub { get { return string.Format("{0}||{1}|{2}", _objectId, txtOznaczenieKsiegiWieczystej.Text, txtStanNaDzien.Text); } }

        public string BusinessControlType { get { return "DocumentKW"; } }

        public event ControlInfoUpdatedHandler ControlInfoUpdated;
        public event ControlInfoClosedHandler ControlInfoClosed;

        public override void ShowControl()
        {
            try
            {
                base.ShowControl();

                label1.Focus();
                if (_firstLoad)
                {
                    _firstLoad = false;

                    // All pages are removed so that only sections present in this document are
                    // added back.
                    tabDokumentPdf.TabPages.Clear();

                    lInfo.Visible = true;
                    try
                    {
                        int id = int.Parse(_objectId);

                        // FirstOrDefault returns null when no document has this id, and the next
                        // line then throws; the exception reaches the outer catch and is only
                        // logged.
                        var documentItem = Controller.GetDocuments().Include("NkwSections.NkwTables.NkwObjects.NkwAttributes.NkwAttributeValues")
                            .FirstOrDefault(d => d.Id.Equals(id));

                        tabDokumentPdf.Tag = documentItem;

                        if (documentItem.DocumentDate.HasValue)
                            txtStanNaDzien.Text = documentItem.DocumentDate.Value.ToString("yyyy-MM-dd HH:mm:ss");
                        else
                            txtStanNaDzien.Text = "";

                        txtOznaczenieKsiegiWieczystej.Text = documentItem.DocumentNumber;
                        _objectName = $"{txtOznaczenieKsiegiWieczystej.Text} {txtStanNaDzien.Text}";
                        _documentPath = documentItem.FilePath;

                        // Raised after the number, date and name are known, so listeners see the
                        // updated ObjectName.
                        if (ControlInfoUpdated != null)
                            ControlInfoUpdated(this);

                        // Versions are given to documentIndex in ascending Index order; GetKwPage
                        // later reads the selection from it.
                        documentIndex.SetDocuments(documentItem.NkwDocuments
                            .OrderBy(d => d.Index)
                            .ToArray());

                        List<TabPage> tabPages = new List<TabPage>();
                        // Sections follow NumberInDocument order; those with a blank type or a
                        // type with no matching page are skipped.
                        foreach (var section in documentItem.NkwSections.OrderBy(s => s.NumberInDocument))
                        {
                            if (string.IsNullOrWhiteSpace(section.NkwSectionType))
                                continue;

                            if (!_tabPages.ContainsKey(section.NkwSectionType))
                                continue;

                            var tab = _tabPages[section.NkwSectionType];
                            tab.Tag = section;
                            tabPages.Add(tab);
                        }

                        // The requests and entry-bases page is always appended last, with the
                        // document's NkwDocuments as its Tag; this assumes SECTION_WIPWWKW equals
                        // one of the page codes, otherwise the lookup throws.
                        TabPage documentsTab = _tabPages[NkwSectionTypeItem.SECTION_WIPWWKW];
                        documentsTab.Tag = documentItem.NkwDocuments;
                        tabPages.Add(documentsTab);

                        tabDokumentPdf.TabPages.AddRange(tabPages.ToArray());

                        // The first page is loaded directly here rather than waiting for a
                        // selection change.
                        if (tabDokumentPdf.TabPages.Count > 0)
                            LoadTab(tabDokumentPdf.TabPages[0].ToolTipText);
                    }
                    finally
                    {
                        // Runs even when loading fails, so the wait label never stays on screen.
                        lInfo.Visible = false;
                    }
                }
            }
            catch (Exception e)
            {
                log.Error(e.Message, e);
            }
        }

        protected override void HideControl()
        {
            try
            {
                base.HideControl();

                // Lets the host learn that this control has been closed.
                if (ControlInfoClosed != null)
                    ControlInfoClosed(this);
            }
            catch (Exception e)
            {
                log.Error(e.Message, e);
            }
        }

        #endregion IControlInfo

        #region KW Document

        /// <summary>
        /// Fills the shared list for the page with the given code. The Tag decides the source: a
        /// section or a document collection is rendered through GetKwPage, while a ready
        /// List&lt;QueryItem&gt; is shown as is. Unknown codes and untagged pages are ignored.
        /// </summary>
        private void LoadTab(string tabName)
        {
            try
            {
                if (!_tabPages.ContainsKey(tabName))
                    return;

                TabPage tab = _tabPages[tabName];
                if (tab.Tag == null)
                    return;

                // Clearing drops the page's own placeholder list; adding olvDokumentPdf reparents
                // it from the page where it was shown before.
                tab.Controls.Clear();
                tab.Controls.Add(olvDokumentPdf);

                if (tab.Tag is NkwSectionItem)
                {
                    var result = DataRepositoryController.GetKwPage(tab.Tag as NkwSectionItem, documentIndex);
                    olvDokumentPdf.Objects = result;
                    _activeItems = result;
                }
                else if (tab.Tag is ICollection<NkwDocumentItem>)
                {
                    var result = DataRepositoryController.GetKwPage(tab.Tag as ICollection<NkwDocumentItem>, documentIndex);
                    olvDokumentPdf.Objects = result;
                    _activeItems = result;
                }
                else if (tab.Tag is List<QueryItem>)
                {
                    _activeItems = tab.Tag as List<QueryItem>;
                    olvDokumentPdf.Objects = _activeItems;
                }
            }
            catch (Exception e)
            {
                log.Error(e.Message, e);
            }
        }

        private void tabDokumentPdf_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabDokumentPdf.SelectedTab == null)
                return;

            lInfo.Visible = true;
            // Lets the wait label paint before the blocking load starts on the UI thread.
            System.Windows.Forms.Application.DoEvents();
            try
            {
                LoadTab(tabDokumentPdf.SelectedTab.ToolTipText);
            }
            finally
            {
                lInfo.Visible = false;
            }
        }

        private void olvDokumentPdf_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                // Handles only right clicks, and only on a selected row that holds a QueryItem.
                if (e.Button != MouseButtons.Right) return;

                OLVListItem lvi = olvDokumentPdf.SelectedItem;
                if (lvi == null) return;

                QueryItem queryItem = lvi.RowObject as QueryItem;
                if (queryItem == null) return;

                cmsActions.Items.Clear();

                List<ActionInfo> actions = queryItem.GetActions();
                string[] businessControlTypes = Controller.GetBusinessControlTypeNames();
                if (actions != null && actions.Count > 0)
                {
                    foreach (ActionInfo action in actions)
                    {
                        // Only actions whose ObjectName matches a known business control type,
                        // ignoring case, are offered.
                        if (!businessControlTypes.Any(item => item.Equals(action.ObjectName, StringComparison.InvariantCultureIgnoreCase)))
                            continue;

                        var tsmi = cmsActions.Items.Add(action.Title);
                        // Stores the type and the id so cmsOnClick can open the target without
                        // keeping the action object.
                        tsmi.Tag = new string[] { action.ObjectName, action.Id };
                        tsmi.Click += cmsOnClick;
                    }
                }
                // The menu is shown even when no action passed the filter.
                cmsActions.Show((Control)sender, e.Location);
            }
            catch (Exception r)
            {
                log.Error(r.Message, r);
            }
        }

        private void cmsOnClick(object sender, EventArgs e)
        {
            try
            {
                var tsmi = sender as ToolStripMenuItem;
                if (tsmi == null || tsmi.Tag == null) return;
                var tag = tsmi.Tag as string[];
                if (tag == null) return;

                // tag[0] is the business control type and tag[1] the object id, as stored in
                // olvDokumentPdf_MouseClick.
                Controller.ShowBusinessControl(tag[0], tag[1]);
            }
            catch (Exception error)
            {
                log.Error(error.Message, error);
            }
        }

        /// <summary>
        /// Supplies balloon tooltips that stay up to 60 seconds, for the entry and deletion index
        /// columns and for share-number rows.
        /// </summary>
        private void olvDokumentPdf_CellToolTipShowing(object sender, ToolTipShowingEventArgs e)
        {
            try
            {
                if (e == null) return;
                if (e.Column == null) return;

                QueryItem qit = e.Item.RowObject as QueryItem;
                if (qit == null) return;

                e.IsBalloon = true;
                e.AutoPopDelay = 60000;

                // Null when ShowControl did not get as far as loading a document.
                DocumentItem di = tabDokumentPdf.Tag as DocumentItem;
                if (e.Column.AspectName.Equals("indekswpisu", StringComparison.InvariantCultureIgnoreCase) ||
                    e.Column.AspectName.Equals("indekswykreslenia", StringComparison.InvariantCultureIgnoreCase))
                {
                    string index = null;
                    // AspectName is lowercased so it matches the case-insensitive check above.
                    switch (e.Column.AspectName.ToLower())
                    {
                        case "indekswpisu":
                            if (!string.IsNullOrWhiteSpace(qit.IndeksWpisu))
                            {
                                index = qit.IndeksWpisu;
                                e.Title = $"Indeks wpisu: {index}";
                            }
                            break;

                        case "indekswykreslenia":
                            if (!string.IsNullOrWhiteSpace(qit.IndeksWykreslenia))
                            {
                                index = qit.IndeksWykreslenia;
                                e.Title = $"Indeks wykreślenia: {index}";
                            }
                            break;
                    }

                    // With an empty index the tooltip text is not changed.
                    if (string.IsNullOrWhiteSpace(index))
                        return;

                    // The cache key is the index string alone, so the same index seen in either
                    // column reuses one fetched text.
                    if (_indexCache.ContainsKey(index))
                        e.Text = _indexCache[index];
                    else
                    {
                        string tootipText = DataRepositoryController.GetTooltipTextKw(index, di);
                        e.Text = tootipText;
                        _indexCache.Add(index, tootipText);

                    }
                }
                else if (!string.IsNullOrWhiteSpace(qit.Atrybut) && qit.Atrybut.Equals("1. Numer udziału w prawie", StringComparison.InvariantCultureIgnoreCase) &&
                    !string.IsNullOrWhiteSpace(qit.Grupa) &&
                    !string.IsNullOrWhiteSpace(qit.Wartosc))
                {
                    string tootipText = DataRepositoryController.GetTooltipTextKw(qit, di, documentIndex);
                    if (!string.IsNullOrWhiteSpace(tootipText))
                    {
                        e.Title = $"Numer udziału w prawie: {qit.Wartosc}";
                        e.Text = tootipText;
                    }
                }

            }
            catch (Exception error)
            {
                log.Error(error.Message, error);
            }
        }

        private void btnActions_Click(object sender, EventArgs e)
        {
            // Opens the menu just below the button's lower-left corner.
            cmsObjects.Show(btnActions, new Point(1, btnActions.Height + 1));
        }

        private void DocumentIndex_IndexChanged(int? index)
        {
            // The new index is not used here; GetKwPage reads the current selection from
            // documentIndex when the selected page is reloaded.
            LoadTab(tabDokumentPdf.SelectedTab.ToolTipText);
        }

        private void tsmiDisplaySourceDocument_Click(object sender, EventArgs e)
        {
            try
            {
                // Does nothing when no path was loaded or the file is missing.
                if (string.IsNullOrWhiteSpace(_documentPath) || !File.Exists(_documentPath))
                    return;

                Process p = new Process();
                p.StartInfo = new ProcessStartInfo(_documentPath);
                p.Start();
            }
            catch (Exception error)
            {
                log.Error(error.Message, error);
            }
        }

        #endregion KW Document
    }
}
