/*
 * Shows one document's sections as tabs, each listing the document's object items. The constructor
 * maps every designer tab by its tooltip text before ShowControl clears the tab strip, so tabs can
 * be re-added later. On the first ShowControl the document is fetched by id, and only tabs whose
 * tooltip text equals a section title come back, in section order. The single list olvDokumentPdf
 * is then moved into whichever tab LoadTab fills. Right-clicking a row builds an action menu,
 * hovering a cell shows a detail tooltip, and the "..." button offers to open the source file.
 */
using MivoVo.Common.Models;
using MivoVo.Common.Models.Msg;
using MivoVo.Application.Controllers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using MivoVo.Common.Interfaces;
using MivoVo.Common.Infos;
using System.IO;
using log4net;
using System.Reflection;

namespace MivoVo.Application.Controls
{
    public partial class DocumentMSiG : ControlBase, IControlInfo
    {
        private static readonly log4net.ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public event ControlInfoUpdatedHandler ControlInfoUpdated;
        public event ControlInfoClosedHandler ControlInfoClosed;

        /// <summary>
        /// Parsed with int.Parse in ShowControl, so a non-numeric id throws there; the error is
        /// caught and logged, and the control stays empty.
        /// </summary>
        private readonly string _objectId = null;
        private string _objectName = null;
        /// <summary>
        /// Keyed by tooltip text, which must match a section title exactly; it keeps references to
        /// tabs after TabPages.Clear takes them off the control.
        /// </summary>
        private readonly Dictionary<string, TabPage> _tabPages = null;
        /// <summary>
        /// Set by LoadTab together with the list's Objects, so it holds the items of the tab last
        /// loaded.
        /// </summary>
        private List<MsgObjectItem> _activeItems = null;
        private string _documentPath = null;
        /// <summary>
        /// Lets ShowControl fetch and build the tabs only on its first call; later calls only show
        /// the control.
        /// </summary>
        private bool _firstLoad = true;

        private Dictionary<string, string> _indexCache = new Dictionary<string, string>();


        /// <summary>
        /// Builds only the designer layout; no id, controller or tab map is set.
        /// </summary>
        public DocumentMSiG()
        {
            InitializeComponent();
        }

        public DocumentMSiG(string objectId, DataRepositoryController controller, Panel parentPanel, string otherParams = null) : base(controller, parentPanel)
        {
            InitializeComponent();

            _objectId = objectId;

            // Dictionary.Add throws if two designer tabs share a tooltip text, so each tooltip
            // text must stay unique.
            _tabPages = new Dictionary<string, TabPage>();
            foreach (TabPage tabPage in tabDokumentPdf.TabPages)
                _tabPages.Add(tabPage.ToolTipText, tabPage);

            // Rows are grouped by the hidden TableTitle column and sorted by it, then by Position
            // within a group.
            olvDokumentPdf.AlwaysGroupByColumn = olvCategory;
            olvDokumentPdf.LastSortColumn = olvCategory;
            olvDokumentPdf.SecondarySortColumn = olvColumnPosition;

            if (!string.IsNullOrWhiteSpace(otherParams))
            {
                // Parts are taken in order: the first is the document number, the second the date.
                // For example, "12|x" gives number "12" and date "x". StringSplitOptions.None
                // keeps empty parts, so "|x" gives an empty number.
                var strings = otherParams.Split(new string[] { "|" }, StringSplitOptions.None);
                if (strings.Length > 0)
                    txtDocumentNumber.Text = strings[0];

                if (strings.Length > 1)
                    txtDate.Text = strings[1];

                _objectName = string.Format("{0} {1}", txtDocumentNumber.Text, txtDate.Text);
            }
        }

        #region interface members

        public string ObjectName
        {
            get { return _objectName; }
        }

        public string ObjectType
        {
            get
            {
                return "DocumentMSiG";
            }
        }

        public string TranslatedObjectType
        {
            get { return "Dokument MSiG"; }
        }

        public string Parameters
        {
            get { return null; }
        }

        public string Stub
        {
            // Pipe-separated id, an empty field, number and date; for example, id "7", number "N"
            // and date "D" give "7||N|D".
            get { return string.Format("{0}||{1}|{2}", _objectId, txtDocumentNumber.Text, txtDate.Text); }
        }

        public string BusinessControlType
        {
            get { return "DocumentMSiG"; }
        }

        public override void ShowControl()
        {
            try
            {
                base.ShowControl();

                label1.Focus();

                if (_firstLoad)
                {
                    _firstLoad = false;

                    // All tabs are removed first, so any tab whose title matches no section in
                    // this document stays hidden.
                    tabDokumentPdf.TabPages.Clear();
                    lInfo.Visible = true;
                    try
                    {
                        // If no document has this id, FirstOrDefault returns null and the next
                        // member access throws; like a parse error, this goes to the outer catch,
                        // and the finally still hides lInfo.
                        int documentId = int.Parse(_objectId);
                        var document = Controller.GetDocuments().FirstOrDefault(d => d.Id.Equals(documentId));
                        tabDokumentPdf.Tag = document;

                        if (document.DocumentDate != null)
                            txtDate.Text = document.DocumentDate.Value.ToString("yyyy-MM-dd HH:mm:ss");
                        else
                            txtDate.Text = "";

                        txtDocumentNumber.Text = document.DocumentNumber;
                        _objectName = string.Format("{0} {1}", txtDocumentNumber.Text, txtDate.Text);
                        _documentPath = document.FilePath;
                        // Listeners are told once the name is rebuilt from the loaded number and
                        // date.
                        if (ControlInfoUpdated != null)
                            ControlInfoUpdated(this);

                        var tpToAdd = new List<TabPage>();

                        // Sections with a blank title or with no matching tab are skipped. Each
                        // kept tab gets its section in Tag, which LoadTab needs; a tab with a null
                        // Tag is never loaded.
                        foreach (var section in document.MsgSections.OrderBy(s => s.NumberInDocument))
                        {
                            if (string.IsNullOrWhiteSpace(section.Title))
                                continue;

                            if (!_tabPages.ContainsKey(section.Title))
                                continue;

                            var tp = _tabPages[section.Title];

                            tp.Tag = section;
                            tpToAdd.Add(tp);
                        }

                        tabDokumentPdf.TabPages.AddRange(tpToAdd.ToArray());

                        // The first tab is loaded directly so that a list shows without the user
                        // changing tabs.
                        if (tabDokumentPdf.TabPages.Count > 0)
                            LoadTab(tabDokumentPdf.TabPages[0].ToolTipText);
                    }
                    finally
                    {
                        lInfo.Visible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(ex.Message, ex);
            }
        }

        protected override void HideControl()
        {
            try
            {
                base.HideControl();

                if (ControlInfoClosed != null)
                    ControlInfoClosed(this);
            }
            catch (Exception ex)
            {
                log.Error(ex.Message, ex);
            }
        }

        #endregion

        /// <summary>
        /// Looks up the tab by tooltip text and returns quietly if it is unknown or has no Tag.
        /// Clearing the tab removes its designer list, and adding olvDokumentPdf moves the one
        /// shared list out of its previous tab. A section Tag is fetched again through GetMsgPage
        /// on every load. A Tag that already holds a list is shown without fetching.
        /// </summary>
        private void LoadTab(string tabName)
        {
            try
            {
                if (!_tabPages.ContainsKey(tabName))
                    return;

                var tab = _tabPages[tabName];
                if (tab.Tag == null)
                    return;

                tab.Controls.Clear();
                tab.Controls.Add(olvDokumentPdf);

                if (tab.Tag is MsgSectionItem)
                {
                    var list = DataRepositoryController.GetMsgPage(tab.Tag as MsgSectionItem);
                    olvDokumentPdf.Objects = list;
                    _activeItems = list;
                }
                else if (tab.Tag is List<MsgObjectItem>)
                {
                    _activeItems = (tab.Tag as List<MsgObjectItem>);
                    olvDokumentPdf.Objects = _activeItems;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex.Message, ex);
            }
        }

        private void tabDokumentPdf_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabDokumentPdf.SelectedTab == null)
                return;

            lInfo.Visible = true;
            // DoEvents lets the "please wait" label paint before a possibly slow load blocks the
            // UI thread.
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

        /// <summary>
        /// Acts only on a right click over a selected row that holds a MsgObjectItem. The menu is
        /// cleared and rebuilt on each click, so old items and their handlers are dropped. Actions
        /// are sorted by title, and the menu is shown even when there are none.
        /// </summary>
        private void olvDokumentPdf_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button != MouseButtons.Right)
                    return;

                if (olvDokumentPdf.SelectedItem == null)
                    return;

                var entity = olvDokumentPdf.SelectedItem.RowObject as MsgObjectItem;
                if (entity == null)
                    return;

                cmsActions.Items.Clear();

                var actionInfos = ActionInfo.GetActionInfos(entity);
                if (actionInfos != null)
                {
                    actionInfos = actionInfos.OrderBy(actionInfo => actionInfo.Title).ToList();
                    foreach (var actionInfo in actionInfos)
                    {
                        var menuItem = cmsActions.Items.Add(actionInfo.Title);
                        menuItem.Tag = actionInfo;
                        menuItem.Click += cmsOnClick;
                    }
                }

                cmsActions.Show(sender as Control, e.Location);
            }
            catch(Exception ex)
            {
                log.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Opens the business control named by the action's ObjectName, with the action's Id,
        /// through the controller.
        /// </summary>
        private void cmsOnClick(object sender, EventArgs e)
        {
            try
            {
                var item = sender as ToolStripMenuItem;
                if (item == null || item.Tag == null)
                    return;

                var actionInfo = item.Tag as ActionInfo;
                if (actionInfo == null)
                    return;

                // An exception from the controller is caught and logged here rather than passed to
                // the menu.
                Controller.ShowBusinessControl(actionInfo.ObjectName, actionInfo.Id);
            }
            catch (Exception ex)
            {
                log.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Builds a balloon tooltip that stays up for 60000 ms, that is, 60 seconds. The title is
        /// "Poz. {position} {reference}". The body has the entity name, then each court line only
        /// if it is not blank, the registry date as yyyy-MM-dd, the case signature, and the item
        /// body.
        /// </summary>
        private void olvDokumentPdf_CellToolTipShowing(object sender, BrightIdeasSoftware.ToolTipShowingEventArgs e)
        {
            try
            {
                if (e == null || e.Column == null)
                    return;

                var entity = e.Item.RowObject as MsgObjectItem;
                if (entity == null)
                    return;

                e.IsBalloon = true;
                e.AutoPopDelay = 60000;

                e.Title = string.Format("Poz. {0} {1}", entity.Position, entity.ReferenceNumber);

                var bodyTooltip = new StringBuilder(500);

                bodyTooltip.AppendLine(entity.EntityName);
                if (!string.IsNullOrWhiteSpace(entity.CourtName))
                    bodyTooltip.AppendLine(entity.CourtName);
                if (!string.IsNullOrWhiteSpace(entity.CourtDepartmentName))
                    bodyTooltip.AppendLine(entity.CourtDepartmentName);
                if (!string.IsNullOrWhiteSpace(entity.CourtSectionName))
                    bodyTooltip.AppendLine(entity.CourtSectionName);

                if (entity.KrsRegistryDate != null)
                    bodyTooltip.AppendLine("wpis do rejestru: " + entity.KrsRegistryDate.Value.ToString("yyyy-MM-dd"));

                if (!string.IsNullOrWhiteSpace(entity.ActSignature))
                    bodyTooltip.AppendLine("sygn.akt " + entity.ActSignature);

                bodyTooltip.AppendLine(entity.Body);

                e.Text = bodyTooltip.ToString();
            }
            catch (Exception ex)
            {
                log.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Drops the menu just below the button: 1 px in from its left edge and its height plus 1
        /// px down.
        /// </summary>
        private void btnActions_Click(object sender, EventArgs e)
        {
            cmsObjects.Show(btnActions, new Point(1, btnActions.Height + 1));
        }

        /// <summary>
        /// Does nothing when the path is blank or the file does not exist. Otherwise it passes the
        /// path to Process.Start, and any failure there is logged.
        /// </summary>
        private void tsmiDisplaySourceDocument_Click(object sender, EventArgs e)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(_documentPath) || !File.Exists(_documentPath))
                    return;

                var process = new System.Diagnostics.Process() { StartInfo = new System.Diagnostics.ProcessStartInfo(_documentPath) };
                process.Start();
            }
            catch (Exception ex)
            {
                log.Error(ex.Message, ex);
            }
        }
    }
}
