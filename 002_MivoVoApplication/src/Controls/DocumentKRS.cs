/*
 * Shows one KRS document as a set of tabs whose rows all go into one shared ObjectListView. The
 * constructor maps the designer's tab pages by their ToolTipText and can fill the header from a
 * pipe-separated parameter string. The first ShowControl loads the document by id from the
 * controller and tags each tab that matches a section with that section. The last tab is tagged
 * with the document list, and the first tab is loaded. LoadTab moves the list view onto the chosen
 * page and fills it through DataRepositoryController.GetKrsPage with the current documentIndex,
 * and a tab or index change reloads it. Tooltip text for the two index columns is fetched once per
 * index string and cached.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BrightIdeasSoftware;
using MivoVo.Application.Controllers;
using MivoVo.Common.Infos;
using MivoVo.Common.Interfaces;
using MivoVo.Common.Models;
using MivoVo.Common.Models.Krs;

namespace MivoVo.Application.Controls
{
	public class DocumentKRS : ControlBase, IControlInfo
	{
		private static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Parsed with int.Parse in ShowControl, so a non-numeric id throws there and the error is
		/// only logged.
		/// </summary>
		private readonly string _objectId = null;
		private string _objectName = null;
		/// <summary>
		/// Keyed by each designer page's ToolTipText ("D1" to "D6", "Docs"). It keeps every page
		/// even after ShowControl removes pages from the tab control, so LoadTab can still find
		/// them. A repeated ToolTipText would make the constructor's Add throw.
		/// </summary>
		private readonly Dictionary<string, TabPage> _tabPages = null;
		private List<QueryItem> _activeItems = null;
		private string _documentPath = null;
		/// <summary>
		/// Cleared before the load starts, so a load that fails is not tried again on a later
		/// ShowControl.
		/// </summary>
		private bool _firstLoad = true;

		# region Constructors
		public DocumentKRS()
		{
			InitializeComponent();
		}

		/// <summary>
		/// For otherParams "A|B" the header shows "A" and "B" and _objectName becomes "A B". With
		/// StringSplitOptions.None, "|B" keeps an empty first segment, so the number box stays
		/// empty.
		/// </summary>
		public DocumentKRS(string objectId, DataRepositoryController controller, Panel parentPanel, string otherParams = null) : base(controller, parentPanel)
		{
			InitializeComponent();

			_objectId = objectId;

			_tabPages = new Dictionary<string, TabPage>();
			foreach (TabPage tabPage in this.tabDokumentPdf.TabPages)
				_tabPages.Add(tabPage.ToolTipText, tabPage);

			// Rows are grouped and sorted by the hidden Grupa column, then by the hidden Lp
			// column.
			olvDokumentPdf.AlwaysGroupByColumn = olvCategory;
			olvDokumentPdf.LastSortColumn = olvCategory;
			olvDokumentPdf.SecondarySortColumn = olvLp;

			if (!string.IsNullOrWhiteSpace(otherParams))
			{
				var segments = otherParams.Split(new string[] { "|" }, StringSplitOptions.None);
				if (segments.Length >= 1)
					this.txtNumerKrs.Text = segments[0];
				if (segments.Length >= 2)
					this.txtStanNaDzien.Text = segments[1];

				_objectName = string.Format("{0} {1}", this.txtNumerKrs.Text, this.txtStanNaDzien.Text);
			}

			// Any index change reloads the selected tab, so its rows reflect the new index.
			this.documentIndex.IndexChanged += DocumentIndex_IndexChanged;
		}
		# endregion

		#region IControlInfo
		public string ObjectName
		{
			get { return _objectName; }
		}

		public string ObjectType
		{
			get { return "DocumentKRS"; }
		}

		public string TranslatedObjectType
		{
			get { return "Dokument KRS"; }
		}

		public string Parameters
		{
			get { return null; }
		}

		public string Stub
		{
			// Produces "id||number|date", with an empty second segment.
			get { return $"{_objectId}||{this.txtNumerKrs.Text}|{this.txtStanNaDzien.Text}"; }
		}

		public string BusinessControlType
		{
			get { return "DocumentKRS"; }
		}

		public event ControlInfoUpdatedHandler ControlInfoUpdated;
		public event ControlInfoClosedHandler ControlInfoClosed;
		#endregion

		#region Implementing ControlBase methods
		/// <summary>
		/// The load runs only on the first show; later shows just call the base and move focus.
		/// </summary>
		public override void ShowControl()
		{
			try
			{
				base.ShowControl();

				this.label1.Focus();

				if (_firstLoad)
				{
					_firstLoad = false;

					// Clears every page; only pages that match the document's sections, plus the
					// docs page, are added back.
					this.tabDokumentPdf.TabPages.Clear();
					this.lInfo.Visible = true;

					try
					{
						var documentId = int.Parse(_objectId);
						var document = Controller.GetDocuments().FirstOrDefault(d => d.Id.Equals(documentId));
						// The tooltip handler reads this document back from here as the context
						// for GetTooltipTextKrs.
						this.tabDokumentPdf.Tag = document;
						if (document.DocumentDate.HasValue)
							this.txtStanNaDzien.Text = document.DocumentDate.Value.ToString("yyyy-MM-dd HH:mm:ss");
						else
							this.txtStanNaDzien.Text = "";
						this.txtNumerKrs.Text = document.DocumentNumber;

						_objectName = string.Format("{0} {1}", this.txtNumerKrs.Text, this.txtStanNaDzien.Text);
						_documentPath = document.FilePath;

						// Listeners get the new ObjectName built from the document's number and
						// date.
						if (ControlInfoUpdated != null)
							ControlInfoUpdated(this);

						this.documentIndex.SetDocuments(document.KrsDocuments.OrderBy(d => d.Index).ToArray());

						List<TabPage> temp = new List<TabPage>();
						// Tab order follows NumberInDocument. Sections with a blank type, or a
						// type that has no designer page, get no tab. When two sections share a
						// type, the page's Tag ends up holding the later one.
						foreach (var section in document.KrsSections.OrderBy(s => s.NumberInDocument))
						{
							if (string.IsNullOrWhiteSpace(section.KrsSectionType) || !_tabPages.ContainsKey(section.KrsSectionType)) continue;

							var tabPage = _tabPages[section.KrsSectionType];
							tabPage.Tag = section;
							temp.Add(tabPage);
						}

						// The docs page is added after every section page, whatever sections
						// exist.
						var docsPage = _tabPages[KrsSectionTypeItem.SECTION_DOCS];
						docsPage.Tag = document.KrsDocuments;
						temp.Add(docsPage);

						this.tabDokumentPdf.TabPages.AddRange(temp.ToArray());

						if (this.tabDokumentPdf.TabPages.Count > 0)
							this.LoadTab(this.tabDokumentPdf.TabPages[0].ToolTipText);
					}
					finally
					{
						// The wait label is hidden even when the load throws.
						this.lInfo.Visible = false;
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
                if (ControlInfoClosed != null)
                    ControlInfoClosed(this);
            }
            catch (Exception ex)
            {
                log.Error(ex.Message, ex);
            }
        }

        #endregion

        #region Private methods
        /// <summary>
        /// Returns without changing the view for an unknown key or an untagged page. The single
        /// olvDokumentPdf is moved onto this page, which also removes it from the page it was on.
        /// Tag type decides the source: a section or a document collection is queried with the
        /// current documentIndex, while a ready List&lt;QueryItem&gt; is shown as it is.
        /// </summary>
        private void LoadTab(string tabName)
		{
			try
			{
				if (!_tabPages.ContainsKey(tabName)) return;

				var tabPage = _tabPages[tabName];
				if (tabPage.Tag == null) return;

				tabPage.Controls.Clear();
				tabPage.Controls.Add(this.olvDokumentPdf);

				if (tabPage.Tag is KrsSectionItem)
				{
					var items = DataRepositoryController.GetKrsPage(tabPage.Tag as KrsSectionItem, this.documentIndex);
					this.olvDokumentPdf.Objects = items;

					_activeItems = items;
				}
				else if (tabPage.Tag is ICollection<KrsDocumentItem>)
				{
					var items = DataRepositoryController.GetKrsPage(tabPage.Tag as ICollection<KrsDocumentItem>, this.documentIndex);
					this.olvDokumentPdf.Objects = items;

					_activeItems = items;
				}
				else if (tabPage.Tag is List<QueryItem>)
				{
					_activeItems = tabPage.Tag as List<QueryItem>;
					this.olvDokumentPdf.Objects = _activeItems;
				}
			}
			catch (Exception ex)
			{
				log.Error(ex.Message, ex);
			}
		}

		/// <summary>
		/// DoEvents lets the wait label paint before the synchronous load blocks the UI thread.
		/// </summary>
		private void tabDokumentPdf_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (tabDokumentPdf.SelectedTab == null) return;

			this.lInfo.Visible = true;
			System.Windows.Forms.Application.DoEvents();

			try
			{
				this.LoadTab(this.tabDokumentPdf.SelectedTab.ToolTipText);
			}
			finally
			{
				this.lInfo.Visible = false;
			}
		}

		/// <summary>
		/// Handles only right clicks on a selected QueryItem row. The menu lists only actions whose
		/// ObjectName matches a registered business control type name, ignoring case. It opens even
		/// when no action qualifies.
		/// </summary>
		private void olvDokumentPdf_MouseClick(object sender, MouseEventArgs e)
		{
			try
			{
				if (e.Button != MouseButtons.Right) return;
				if (this.olvDokumentPdf.SelectedItem == null) return;

				var queryItem = this.olvDokumentPdf.SelectedItem.RowObject as QueryItem;
				if (queryItem == null) return;

				this.cmsActions.Items.Clear();

				var actions = queryItem.GetActions();
				var existingControlNames = Controller.GetBusinessControlTypeNames();
				if (actions != null && actions.Count > 0)
				{
					foreach (ActionInfo action in actions)
					{
						if (existingControlNames.Any((item) => item.Equals(action.ObjectName, StringComparison.InvariantCultureIgnoreCase)))
						{
							var tfi = cmsActions.Items.Add(action.Title);
							// cmsOnClick reads this pair back as the control type and the object
							// id.
							tfi.Tag = new string[] { action.ObjectName, action.Id };
							tfi.Click += cmsOnClick;
						}
					}
				}
				this.cmsActions.Show(sender as Control, e.Location);
			}
			catch (Exception ex)
			{
				log.Error(ex.Message, ex);
			}
		}

		private void cmsOnClick(object sender, EventArgs e)
		{
			try
			{
				var tfi = sender as ToolStripMenuItem;
				if (tfi == null || tfi.Tag == null) return;

				var data = tfi.Tag as string[];
				if (data == null) return;

				Controller.ShowBusinessControl(data[0], data[1]);
			}
			catch (Exception ex)
			{
				log.Error(ex.Message, ex);
			}
		}



		/// <summary>
		/// Keyed by the index string alone and never cleared, so the same index seen in either
		/// column reuses the first fetched text for the life of the control.
		/// </summary>
		private readonly Dictionary<string, string> _indexCache = new Dictionary<string, string>();
		private void olvDokumentPdf_CellToolTipShowing(object sender, ToolTipShowingEventArgs e)
		{
			try
			{
				if (e == null || e.Column == null) return;

				var queryItem = e.Item.RowObject as QueryItem;
				if (queryItem == null) return;

				e.IsBalloon = true;
				// Keeps the balloon open for 60000 ms, one minute.
				e.AutoPopDelay = 60000;

				var documentPdf = this.tabDokumentPdf.Tag as DocumentItem;

				// Only the two index columns get fetched text. An empty index in the hovered cell
				// returns before any lookup.
				if (e.Column.AspectName.Equals("indekswpisu", StringComparison.InvariantCultureIgnoreCase)
					|| e.Column.AspectName.Equals("indekswykreslenia", StringComparison.InvariantCultureIgnoreCase))
				{
					string idx = null;

					// Lower-casing the aspect name makes the case labels match, in line with the
					// case-insensitive check above.
					switch (e.Column.AspectName.ToLower())
					{
						case "indekswpisu":
							if (!string.IsNullOrWhiteSpace(queryItem.IndeksWpisu))
							{
								idx = queryItem.IndeksWpisu;
								e.Title = string.Format("Indeks wpisu: {0}", idx);
							}
							break;
						case "indekswykreslenia":
							if (!string.IsNullOrWhiteSpace(queryItem.IndeksWykreslenia))
							{
								idx = queryItem.IndeksWykreslenia;
								e.Title = string.Format("Indeks wykreślenia: {0}", idx);
							}
							break;
					}

					if (string.IsNullOrWhiteSpace(idx)) return;
					if (_indexCache.ContainsKey(idx))
						e.Text = _indexCache[idx];
					else
					{
						var text = DataRepositoryController.GetTooltipTextKrs(idx, documentPdf);
						e.Text = text;
						_indexCache.Add(idx, text);
					}
				}
			}
			catch (Exception ex)
			{
				log.Error(ex.Message, ex);
			}
		}
		#endregion

		private void btnActions_Click(object sender, EventArgs e)
		{
			// Drops the menu just below the button's left edge.
			this.cmsObjects.Show(this.btnActions, new System.Drawing.Point(1, this.btnActions.Height + 1));
		}

		/// <summary>
		/// The new index value is not used here; LoadTab reads documentIndex itself.
		/// </summary>
		private void DocumentIndex_IndexChanged(int? index)
		{
			LoadTab(this.tabDokumentPdf.SelectedTab.ToolTipText);
		}

        private void tsmiShowSourceDocument_Click(object sender, EventArgs e)
        {
            try
            {
                // Does nothing when no path was loaded or the file is missing. Otherwise it starts
                // a process for the file path.
                if (string.IsNullOrWhiteSpace(_documentPath) || !File.Exists(_documentPath)) return;

                var p = new System.Diagnostics.Process();
                p.StartInfo = new System.Diagnostics.ProcessStartInfo(_documentPath);
                p.Start();
            }
            catch (Exception ex)
            {
                log.Error(ex.Message, ex);
            }
        }

		#region Component Designer generated code
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Disposes the designer container, which owns the menus and the error provider.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The ToolTipText values set here ("D1" to "D6", "Docs") are the keys _tabPages and
		/// ShowControl use. olvLp is in AllColumns but not in Columns, so it stays hidden while
		/// still serving as the secondary sort.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.txtNumerKrs = new System.Windows.Forms.TextBox();
			this.txtStanNaDzien = new System.Windows.Forms.TextBox();
			this.tabDokumentPdf = new System.Windows.Forms.TabControl();
			this.tabChapter1 = new System.Windows.Forms.TabPage();
			this.olvDokumentPdf = new BrightIdeasSoftware.ObjectListView();
			this.olvCategory = new BrightIdeasSoftware.OLVColumn();
			this.olvLp = new BrightIdeasSoftware.OLVColumn();
			this.olvColumn2 = new BrightIdeasSoftware.OLVColumn();
			this.olvColumn4 = new BrightIdeasSoftware.OLVColumn();
			this.olvColumn3 = new BrightIdeasSoftware.OLVColumn();
			this.olvColumn1 = new BrightIdeasSoftware.OLVColumn();
			this.olvColumn5 = new BrightIdeasSoftware.OLVColumn();
			this.olvColumn6 = new BrightIdeasSoftware.OLVColumn();
			this.olvColumn7 = new BrightIdeasSoftware.OLVColumn();
			this.olvColumn8 = new BrightIdeasSoftware.OLVColumn();
			this.tabChapter2 = new System.Windows.Forms.TabPage();
			this.objectListView1 = new BrightIdeasSoftware.ObjectListView();
			this.tabChapter3 = new System.Windows.Forms.TabPage();
			this.objectListView2 = new BrightIdeasSoftware.ObjectListView();
			this.tabChapter4 = new System.Windows.Forms.TabPage();
			this.objectListView3 = new BrightIdeasSoftware.ObjectListView();
			this.tabChapter5 = new System.Windows.Forms.TabPage();
			this.objectListView4 = new BrightIdeasSoftware.ObjectListView();
			this.tabChapter6 = new System.Windows.Forms.TabPage();
			this.objectListView5 = new BrightIdeasSoftware.ObjectListView();
			this.tabChanges = new System.Windows.Forms.TabPage();
			this.objectListView6 = new BrightIdeasSoftware.ObjectListView();
			this.lInfo = new System.Windows.Forms.Label();
			this.cmsActions = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this.btnActions = new System.Windows.Forms.Button();
			this.cmsObjects = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.tsmiShowSourceDocument = new System.Windows.Forms.ToolStripMenuItem();
			this.documentIndex = new DocumentIndex();
			this.tabDokumentPdf.SuspendLayout();
			this.tabChapter1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.olvDokumentPdf)).BeginInit();
			this.tabChapter2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.objectListView1)).BeginInit();
			this.tabChapter3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.objectListView2)).BeginInit();
			this.tabChapter4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.objectListView3)).BeginInit();
			this.tabChapter5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.objectListView4)).BeginInit();
			this.tabChapter6.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.objectListView5)).BeginInit();
			this.tabChanges.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.objectListView6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
			this.cmsObjects.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(10, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(66, 13);
			this.label1.TabIndex = 9;
			this.label1.Text = "Numer KRS:";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(216, 9);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(75, 13);
			this.label2.TabIndex = 10;
			this.label2.Text = "Stan na dzień:";
			// 
			// txtNumerKrs
			// 
			this.txtNumerKrs.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.txtNumerKrs.Location = new System.Drawing.Point(76, 6);
			this.txtNumerKrs.Name = "txtNumerKrs";
			this.txtNumerKrs.ReadOnly = true;
			this.txtNumerKrs.ShortcutsEnabled = false;
			this.txtNumerKrs.Size = new System.Drawing.Size(130, 20);
			this.txtNumerKrs.TabIndex = 11;
			// 
			// txtStanNaDzien
			// 
			this.txtStanNaDzien.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.txtStanNaDzien.Location = new System.Drawing.Point(293, 6);
			this.txtStanNaDzien.Name = "txtStanNaDzien";
			this.txtStanNaDzien.ReadOnly = true;
			this.txtStanNaDzien.Size = new System.Drawing.Size(133, 20);
			this.txtStanNaDzien.TabIndex = 12;
			// 
			// tabDokumentPdf
			// 
			this.tabDokumentPdf.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tabDokumentPdf.Controls.Add(this.tabChapter1);
			this.tabDokumentPdf.Controls.Add(this.tabChapter2);
			this.tabDokumentPdf.Controls.Add(this.tabChapter3);
			this.tabDokumentPdf.Controls.Add(this.tabChapter4);
			this.tabDokumentPdf.Controls.Add(this.tabChapter5);
			this.tabDokumentPdf.Controls.Add(this.tabChapter6);
			this.tabDokumentPdf.Controls.Add(this.tabChanges);
			this.tabDokumentPdf.Location = new System.Drawing.Point(5, 28);
			this.tabDokumentPdf.Name = "tabDokumentPdf";
			this.tabDokumentPdf.SelectedIndex = 0;
			this.tabDokumentPdf.Size = new System.Drawing.Size(909, 477);
			this.tabDokumentPdf.TabIndex = 13;
			this.tabDokumentPdf.SelectedIndexChanged += new System.EventHandler(this.tabDokumentPdf_SelectedIndexChanged);
			// 
			// tabChapter1
			// 
			this.tabChapter1.Controls.Add(this.olvDokumentPdf);
			this.tabChapter1.Location = new System.Drawing.Point(4, 22);
			this.tabChapter1.Name = "tabChapter1";
			this.tabChapter1.Padding = new System.Windows.Forms.Padding(3);
			this.tabChapter1.Size = new System.Drawing.Size(901, 451);
			this.tabChapter1.TabIndex = 0;
			this.tabChapter1.Text = "Dział 1";
			this.tabChapter1.ToolTipText = "D1";
			this.tabChapter1.UseVisualStyleBackColor = true;
			// 
			// olvDokumentPdf
			// 
			this.olvDokumentPdf.AllColumns.Add(this.olvCategory);
			this.olvDokumentPdf.AllColumns.Add(this.olvLp);
			this.olvDokumentPdf.AllColumns.Add(this.olvColumn2);
			this.olvDokumentPdf.AllColumns.Add(this.olvColumn4);
			this.olvDokumentPdf.AllColumns.Add(this.olvColumn3);
			this.olvDokumentPdf.AllColumns.Add(this.olvColumn1);
			this.olvDokumentPdf.AllColumns.Add(this.olvColumn5);
			this.olvDokumentPdf.AllColumns.Add(this.olvColumn6);
			this.olvDokumentPdf.AllColumns.Add(this.olvColumn7);
			this.olvDokumentPdf.AllColumns.Add(this.olvColumn8);
			this.olvDokumentPdf.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.olvDokumentPdf.CellEditUseWholeCell = false;
			this.olvDokumentPdf.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.olvCategory,
			this.olvColumn2,
			this.olvColumn4,
			this.olvColumn3,
			this.olvColumn1,
			this.olvColumn5,
			this.olvColumn6,
			this.olvColumn7,
			this.olvColumn8});
			this.olvDokumentPdf.Cursor = System.Windows.Forms.Cursors.Default;
			this.olvDokumentPdf.FullRowSelect = true;
			this.olvDokumentPdf.HideSelection = false;
			this.olvDokumentPdf.Location = new System.Drawing.Point(0, 0);
			this.olvDokumentPdf.MultiSelect = false;
			this.olvDokumentPdf.Name = "olvDokumentPdf";
			this.olvDokumentPdf.SelectColumnsMenuStaysOpen = false;
			this.olvDokumentPdf.SelectColumnsOnRightClick = false;
			this.olvDokumentPdf.SelectColumnsOnRightClickBehaviour = BrightIdeasSoftware.ObjectListView.ColumnSelectBehaviour.None;
			this.olvDokumentPdf.ShowFilterMenuOnRightClick = false;
			this.olvDokumentPdf.ShowSortIndicators = false;
			this.olvDokumentPdf.Size = new System.Drawing.Size(901, 451);
			this.olvDokumentPdf.TabIndex = 0;
			this.olvDokumentPdf.UseCompatibleStateImageBehavior = false;
			this.olvDokumentPdf.UseHotItem = true;
			this.olvDokumentPdf.UseTranslucentHotItem = true;
			this.olvDokumentPdf.View = System.Windows.Forms.View.Details;
			this.olvDokumentPdf.CellToolTipShowing += new System.EventHandler<BrightIdeasSoftware.ToolTipShowingEventArgs>(this.olvDokumentPdf_CellToolTipShowing);
			this.olvDokumentPdf.MouseClick += new System.Windows.Forms.MouseEventHandler(this.olvDokumentPdf_MouseClick);
			// 
			// olvCategory
			// 
			this.olvCategory.AspectName = "Grupa";
			this.olvCategory.IsVisible = false;
			this.olvCategory.Text = "";
			this.olvCategory.Width = 0;
			// 
			// olvLp
			// 
			this.olvLp.AspectName = "Lp";
			this.olvLp.IsVisible = false;
			this.olvLp.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// olvColumn2
			// 
			this.olvColumn2.AspectName = "Lp1";
			this.olvColumn2.Sortable = false;
			this.olvColumn2.Text = "";
			this.olvColumn2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.olvColumn2.Width = 30;
			// 
			// olvColumn4
			// 
			this.olvColumn4.AspectName = "Atrybut";
			this.olvColumn4.Sortable = false;
			this.olvColumn4.Text = "Nazwa atrybutu";
			this.olvColumn4.Width = 280;
			// 
			// olvColumn3
			// 
			this.olvColumn3.AspectName = "Podobiekt";
			this.olvColumn3.Text = "";
			this.olvColumn3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.olvColumn3.Width = 24;
			// 
			// olvColumn1
			// 
			this.olvColumn1.AspectName = "Podatrybut";
			this.olvColumn1.Text = "Nazwa uzupełniająca";
			this.olvColumn1.Width = 280;
			// 
			// olvColumn5
			// 
			this.olvColumn5.AspectName = "Wersja";
			this.olvColumn5.Sortable = false;
			this.olvColumn5.Text = "Wersja";
			this.olvColumn5.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.olvColumn5.Width = 47;
			// 
			// olvColumn6
			// 
			this.olvColumn6.AspectName = "Wartosc";
			this.olvColumn6.Sortable = false;
			this.olvColumn6.Text = "Wartość";
			this.olvColumn6.Width = 550;
			// 
			// olvColumn7
			// 
			this.olvColumn7.AspectName = "IndeksWpisu";
			this.olvColumn7.Sortable = false;
			this.olvColumn7.Text = "Indeks wpisu";
			this.olvColumn7.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.olvColumn7.Width = 75;
			// 
			// olvColumn8
			// 
			this.olvColumn8.AspectName = "IndeksWykreslenia";
			this.olvColumn8.Text = "Indeks wykreślenia";
			this.olvColumn8.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.olvColumn8.Width = 75;
			// 
			// tabChapter2
			// 
			this.tabChapter2.Controls.Add(this.objectListView1);
			this.tabChapter2.Location = new System.Drawing.Point(4, 22);
			this.tabChapter2.Name = "tabChapter2";
			this.tabChapter2.Padding = new System.Windows.Forms.Padding(3);
			this.tabChapter2.Size = new System.Drawing.Size(901, 451);
			this.tabChapter2.TabIndex = 1;
			this.tabChapter2.Text = "Dział 2";
			this.tabChapter2.ToolTipText = "D2";
			this.tabChapter2.UseVisualStyleBackColor = true;
			// 
			// objectListView1
			// 
			this.objectListView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.objectListView1.CellEditUseWholeCell = false;
			this.objectListView1.Cursor = System.Windows.Forms.Cursors.Default;
			this.objectListView1.HideSelection = false;
			this.objectListView1.Location = new System.Drawing.Point(0, 0);
			this.objectListView1.Name = "objectListView1";
			this.objectListView1.Size = new System.Drawing.Size(901, 451);
			this.objectListView1.TabIndex = 1;
			this.objectListView1.UseCompatibleStateImageBehavior = false;
			this.objectListView1.View = System.Windows.Forms.View.Details;
			// 
			// tabChapter3
			// 
			this.tabChapter3.Controls.Add(this.objectListView2);
			this.tabChapter3.Location = new System.Drawing.Point(4, 22);
			this.tabChapter3.Name = "tabChapter3";
			this.tabChapter3.Padding = new System.Windows.Forms.Padding(3);
			this.tabChapter3.Size = new System.Drawing.Size(901, 451);
			this.tabChapter3.TabIndex = 2;
			this.tabChapter3.Text = "Dział 3";
			this.tabChapter3.ToolTipText = "D3";
			this.tabChapter3.UseVisualStyleBackColor = true;
			// 
			// objectListView2
			// 
			this.objectListView2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.objectListView2.CellEditUseWholeCell = false;
			this.objectListView2.Cursor = System.Windows.Forms.Cursors.Default;
			this.objectListView2.HideSelection = false;
			this.objectListView2.Location = new System.Drawing.Point(0, 0);
			this.objectListView2.Name = "objectListView2";
			this.objectListView2.Size = new System.Drawing.Size(901, 451);
			this.objectListView2.TabIndex = 1;
			this.objectListView2.UseCompatibleStateImageBehavior = false;
			this.objectListView2.View = System.Windows.Forms.View.Details;
			// 
			// tabChapter4
			// 
			this.tabChapter4.Controls.Add(this.objectListView3);
			this.tabChapter4.Location = new System.Drawing.Point(4, 22);
			this.tabChapter4.Name = "tabChapter4";
			this.tabChapter4.Padding = new System.Windows.Forms.Padding(3);
			this.tabChapter4.Size = new System.Drawing.Size(901, 451);
			this.tabChapter4.TabIndex = 3;
			this.tabChapter4.Text = "Dział 4";
			this.tabChapter4.ToolTipText = "D4";
			this.tabChapter4.UseVisualStyleBackColor = true;
			// 
			// objectListView3
			// 
			this.objectListView3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.objectListView3.CellEditUseWholeCell = false;
			this.objectListView3.Cursor = System.Windows.Forms.Cursors.Default;
			this.objectListView3.HideSelection = false;
			this.objectListView3.Location = new System.Drawing.Point(0, 0);
			this.objectListView3.Name = "objectListView3";
			this.objectListView3.Size = new System.Drawing.Size(901, 451);
			this.objectListView3.TabIndex = 1;
			this.objectListView3.UseCompatibleStateImageBehavior = false;
			this.objectListView3.View = System.Windows.Forms.View.Details;
			// 
			// tabChapter5
			// 
			this.tabChapter5.Controls.Add(this.objectListView4);
			this.tabChapter5.Location = new System.Drawing.Point(4, 22);
			this.tabChapter5.Name = "tabChapter5";
			this.tabChapter5.Padding = new System.Windows.Forms.Padding(3);
			this.tabChapter5.Size = new System.Drawing.Size(901, 451);
			this.tabChapter5.TabIndex = 4;
			this.tabChapter5.Text = "Dział 5";
			this.tabChapter5.ToolTipText = "D5";
			this.tabChapter5.UseVisualStyleBackColor = true;
			// 
			// objectListView4
			// 
			this.objectListView4.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.objectListView4.CellEditUseWholeCell = false;
			this.objectListView4.Cursor = System.Windows.Forms.Cursors.Default;
			this.objectListView4.HideSelection = false;
			this.objectListView4.Location = new System.Drawing.Point(0, 0);
			this.objectListView4.Name = "objectListView4";
			this.objectListView4.Size = new System.Drawing.Size(901, 451);
			this.objectListView4.TabIndex = 1;
			this.objectListView4.UseCompatibleStateImageBehavior = false;
			this.objectListView4.View = System.Windows.Forms.View.Details;
			// 
			// tabChapter6
			// 
			this.tabChapter6.Controls.Add(this.objectListView5);
			this.tabChapter6.Location = new System.Drawing.Point(4, 22);
			this.tabChapter6.Name = "tabChapter6";
			this.tabChapter6.Padding = new System.Windows.Forms.Padding(3);
			this.tabChapter6.Size = new System.Drawing.Size(901, 451);
			this.tabChapter6.TabIndex = 5;
			this.tabChapter6.Text = "Dział 6";
			this.tabChapter6.ToolTipText = "D6";
			this.tabChapter6.UseVisualStyleBackColor = true;
			// 
			// objectListView5
			// 
			this.objectListView5.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.objectListView5.CellEditUseWholeCell = false;
			this.objectListView5.Cursor = System.Windows.Forms.Cursors.Default;
			this.objectListView5.HideSelection = false;
			this.objectListView5.Location = new System.Drawing.Point(0, 0);
			this.objectListView5.Name = "objectListView5";
			this.objectListView5.Size = new System.Drawing.Size(901, 451);
			this.objectListView5.TabIndex = 1;
			this.objectListView5.UseCompatibleStateImageBehavior = false;
			this.objectListView5.View = System.Windows.Forms.View.Details;
			// 
			// tabChanges
			// 
			this.tabChanges.Controls.Add(this.objectListView6);
			this.tabChanges.Location = new System.Drawing.Point(4, 22);
			this.tabChanges.Name = "tabChanges";
			this.tabChanges.Padding = new System.Windows.Forms.Padding(3);
			this.tabChanges.Size = new System.Drawing.Size(901, 451);
			this.tabChanges.TabIndex = 6;
			this.tabChanges.Text = "Podstawy zmian";
			this.tabChanges.ToolTipText = "Docs";
			this.tabChanges.UseVisualStyleBackColor = true;
			// 
			// objectListView6
			// 
			this.objectListView6.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.objectListView6.CellEditUseWholeCell = false;
			this.objectListView6.Cursor = System.Windows.Forms.Cursors.Default;
			this.objectListView6.HideSelection = false;
			this.objectListView6.Location = new System.Drawing.Point(0, 0);
			this.objectListView6.Name = "objectListView6";
			this.objectListView6.Size = new System.Drawing.Size(901, 451);
			this.objectListView6.TabIndex = 1;
			this.objectListView6.UseCompatibleStateImageBehavior = false;
			this.objectListView6.View = System.Windows.Forms.View.Details;
			// 
			// lInfo
			// 
			this.lInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.lInfo.BackColor = System.Drawing.Color.Transparent;
			this.lInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lInfo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.lInfo.Location = new System.Drawing.Point(11, 70);
			this.lInfo.Name = "lInfo";
			this.lInfo.Size = new System.Drawing.Size(897, 430);
			this.lInfo.TabIndex = 14;
			this.lInfo.Text = "Trwa wyszukiwanie obiektów.\r\nProszę czekać.";
			this.lInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lInfo.Visible = false;
			// 
			// cmsActions
			// 
			this.cmsActions.Name = "cmsActions";
			this.cmsActions.Size = new System.Drawing.Size(61, 4);
			// 
			// errorProvider
			// 
			this.errorProvider.ContainerControl = this;
			// 
			// btnActions
			// 
			this.btnActions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnActions.BackColor = System.Drawing.Color.White;
			this.btnActions.Location = new System.Drawing.Point(888, 26);
			this.btnActions.Name = "btnActions";
			this.btnActions.Size = new System.Drawing.Size(24, 22);
			this.btnActions.TabIndex = 15;
			this.btnActions.Text = "...";
			this.btnActions.UseVisualStyleBackColor = false;
			this.btnActions.Click += new System.EventHandler(this.btnActions_Click);
			// 
			// cmsObjects
			// 
			this.cmsObjects.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.tsmiShowSourceDocument});
			this.cmsObjects.Name = "cmsObjects";
			this.cmsObjects.Size = new System.Drawing.Size(231, 48);
			// 
			// tsmiShowSourceDocument
			// 
			this.tsmiShowSourceDocument.Name = "tsmiShowSourceDocument";
			this.tsmiShowSourceDocument.Size = new System.Drawing.Size(230, 22);
			this.tsmiShowSourceDocument.Text = "Wyświetl dokument źródłowy";
			this.tsmiShowSourceDocument.Click += new System.EventHandler(this.tsmiShowSourceDocument_Click);
			// 
			// documentIndex
			// 
			this.documentIndex.BackColor = System.Drawing.Color.White;
			this.documentIndex.Location = new System.Drawing.Point(451, 4);
			this.documentIndex.Name = "documentIndex";
			this.documentIndex.Size = new System.Drawing.Size(175, 22);
			this.documentIndex.TabIndex = 16;
			// 
			// DocumentKRS
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.documentIndex);
			this.Controls.Add(this.btnActions);
			this.Controls.Add(this.lInfo);
			this.Controls.Add(this.tabDokumentPdf);
			this.Controls.Add(this.txtStanNaDzien);
			this.Controls.Add(this.txtNumerKrs);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Name = "DocumentKRS";
			this.Size = new System.Drawing.Size(918, 508);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.label2, 0);
			this.Controls.SetChildIndex(this.txtNumerKrs, 0);
			this.Controls.SetChildIndex(this.txtStanNaDzien, 0);
			this.Controls.SetChildIndex(this.tabDokumentPdf, 0);
			this.Controls.SetChildIndex(this.lInfo, 0);
			this.Controls.SetChildIndex(this.btnActions, 0);
			this.Controls.SetChildIndex(this.documentIndex, 0);
			this.tabDokumentPdf.ResumeLayout(false);
			this.tabChapter1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.olvDokumentPdf)).EndInit();
			this.tabChapter2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.objectListView1)).EndInit();
			this.tabChapter3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.objectListView2)).EndInit();
			this.tabChapter4.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.objectListView3)).EndInit();
			this.tabChapter5.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.objectListView4)).EndInit();
			this.tabChapter6.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.objectListView5)).EndInit();
			this.tabChanges.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.objectListView6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
			this.cmsObjects.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtNumerKrs;
		private System.Windows.Forms.TextBox txtStanNaDzien;
		private System.Windows.Forms.TabControl tabDokumentPdf;
		private System.Windows.Forms.TabPage tabChapter1;
		private System.Windows.Forms.TabPage tabChapter2;
		private System.Windows.Forms.TabPage tabChapter3;
		private System.Windows.Forms.TabPage tabChapter4;
		private System.Windows.Forms.TabPage tabChapter5;
		private System.Windows.Forms.TabPage tabChapter6;
		private System.Windows.Forms.TabPage tabChanges;
		private BrightIdeasSoftware.ObjectListView olvDokumentPdf;
		private BrightIdeasSoftware.ObjectListView objectListView1;
		private BrightIdeasSoftware.ObjectListView objectListView2;
		private BrightIdeasSoftware.ObjectListView objectListView3;
		private BrightIdeasSoftware.ObjectListView objectListView4;
		private BrightIdeasSoftware.ObjectListView objectListView5;
		private BrightIdeasSoftware.ObjectListView objectListView6;
		private System.Windows.Forms.Label lInfo;
		private BrightIdeasSoftware.OLVColumn olvCategory;
		private BrightIdeasSoftware.OLVColumn olvColumn2;
		private BrightIdeasSoftware.OLVColumn olvColumn4;
		private BrightIdeasSoftware.OLVColumn olvColumn5;
		private BrightIdeasSoftware.OLVColumn olvColumn6;
		private BrightIdeasSoftware.OLVColumn olvColumn7;
		private BrightIdeasSoftware.OLVColumn olvLp;
		private BrightIdeasSoftware.OLVColumn olvColumn8;
		private System.Windows.Forms.ContextMenuStrip cmsActions;
		private System.Windows.Forms.ErrorProvider errorProvider;
		private System.Windows.Forms.Button btnActions;
		private System.Windows.Forms.ContextMenuStrip cmsObjects;
		private System.Windows.Forms.ToolStripMenuItem tsmiShowSourceDocument;
		private BrightIdeasSoftware.OLVColumn olvColumn1;
		private BrightIdeasSoftware.OLVColumn olvColumn3;
		/// <summary>
		/// Supplies the index passed to every GetKrsPage call and raises IndexChanged, which
		/// reloads the current tab.
		/// </summary>
		private DocumentIndex documentIndex;
		#endregion
    }
}
