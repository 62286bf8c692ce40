namespace MivoVo.Application.Controls
{
    partial class DocumentKW
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtOznaczenieKsiegiWieczystej = new System.Windows.Forms.TextBox();
            this.txtStanNaDzien = new System.Windows.Forms.TextBox();
            this.tabDokumentPdf = new System.Windows.Forms.TabControl();
            this.tabOznaczenieKsiegiWieczystej = new System.Windows.Forms.TabPage();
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
            this.tabOznaczenieNieruchomosci = new System.Windows.Forms.TabPage();
            this.objectListView1 = new BrightIdeasSoftware.ObjectListView();
            this.tabSpisPrawZwiazanychZWlasnoscia = new System.Windows.Forms.TabPage();
            this.objectListView2 = new BrightIdeasSoftware.ObjectListView();
            this.tabWlasnosc = new System.Windows.Forms.TabPage();
            this.objectListView3 = new BrightIdeasSoftware.ObjectListView();
            this.tabPrawaRoszczeniaIOgraniczenia = new System.Windows.Forms.TabPage();
            this.objectListView4 = new BrightIdeasSoftware.ObjectListView();
            this.tabHipoteka = new System.Windows.Forms.TabPage();
            this.objectListView5 = new BrightIdeasSoftware.ObjectListView();
            this.tabWnioskiIPodstawyWpisow = new System.Windows.Forms.TabPage();
            this.objectListView6 = new BrightIdeasSoftware.ObjectListView();
            this.lInfo = new System.Windows.Forms.Label();
            this.cmsActions = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.btnActions = new System.Windows.Forms.Button();
            this.cmsObjects = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiDisplaySourceDocument = new System.Windows.Forms.ToolStripMenuItem();
            this.documentIndex = new DocumentIndex();
            this.tabDokumentPdf.SuspendLayout();
            this.tabOznaczenieKsiegiWieczystej.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.olvDokumentPdf)).BeginInit();
            this.tabOznaczenieNieruchomosci.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.objectListView1)).BeginInit();
            this.tabSpisPrawZwiazanychZWlasnoscia.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.objectListView2)).BeginInit();
            this.tabWlasnosc.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.objectListView3)).BeginInit();
            this.tabPrawaRoszczeniaIOgraniczenia.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.objectListView4)).BeginInit();
            this.tabHipoteka.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.objectListView5)).BeginInit();
            this.tabWnioskiIPodstawyWpisow.SuspendLayout();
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
            this.label1.Size = new System.Drawing.Size(122, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "Numer księgi wieczystej:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(275, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(75, 13);
            this.label2.TabIndex = 10;
            this.label2.Text = "Stan na dzień:";
            // 
            // txtOznaczenieKsiegiWieczystej
            // 
            this.txtOznaczenieKsiegiWieczystej.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.txtOznaczenieKsiegiWieczystej.Location = new System.Drawing.Point(135, 6);
            this.txtOznaczenieKsiegiWieczystej.Name = "txtOznaczenieKsiegiWieczystej";
            this.txtOznaczenieKsiegiWieczystej.ReadOnly = true;
            this.txtOznaczenieKsiegiWieczystej.ShortcutsEnabled = false;
            this.txtOznaczenieKsiegiWieczystej.Size = new System.Drawing.Size(130, 20);
            this.txtOznaczenieKsiegiWieczystej.TabIndex = 11;
            // 
            // txtStanNaDzien
            // 
            this.txtStanNaDzien.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.txtStanNaDzien.Location = new System.Drawing.Point(352, 6);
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
            this.tabDokumentPdf.Controls.Add(this.tabOznaczenieKsiegiWieczystej);
            this.tabDokumentPdf.Controls.Add(this.tabOznaczenieNieruchomosci);
            this.tabDokumentPdf.Controls.Add(this.tabSpisPrawZwiazanychZWlasnoscia);
            this.tabDokumentPdf.Controls.Add(this.tabWlasnosc);
            this.tabDokumentPdf.Controls.Add(this.tabPrawaRoszczeniaIOgraniczenia);
            this.tabDokumentPdf.Controls.Add(this.tabHipoteka);
            this.tabDokumentPdf.Controls.Add(this.tabWnioskiIPodstawyWpisow);
            this.tabDokumentPdf.Location = new System.Drawing.Point(5, 28);
            this.tabDokumentPdf.Name = "tabDokumentPdf";
            this.tabDokumentPdf.SelectedIndex = 0;
            this.tabDokumentPdf.Size = new System.Drawing.Size(909, 477);
            this.tabDokumentPdf.TabIndex = 13;
            this.tabDokumentPdf.SelectedIndexChanged += new System.EventHandler(this.tabDokumentPdf_SelectedIndexChanged);
            // 
            // tabOznaczenieKsiegiWieczystej
            // 
            this.tabOznaczenieKsiegiWieczystej.Controls.Add(this.olvDokumentPdf);
            this.tabOznaczenieKsiegiWieczystej.Location = new System.Drawing.Point(4, 22);
            this.tabOznaczenieKsiegiWieczystej.Name = "tabOznaczenieKsiegiWieczystej";
            this.tabOznaczenieKsiegiWieczystej.Padding = new System.Windows.Forms.Padding(3);
            this.tabOznaczenieKsiegiWieczystej.Size = new System.Drawing.Size(901, 451);
            this.tabOznaczenieKsiegiWieczystej.TabIndex = 0;
            this.tabOznaczenieKsiegiWieczystej.Text = "Oznaczenie księgi wieczystej";
            this.tabOznaczenieKsiegiWieczystej.ToolTipText = "OKW";
            this.tabOznaczenieKsiegiWieczystej.UseVisualStyleBackColor = true;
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
            this.olvColumn1.Width = 147;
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
            this.olvColumn7.Width = 150;
            // 
            // olvColumn8
            // 
            this.olvColumn8.AspectName = "IndeksWykreslenia";
            this.olvColumn8.Text = "Indeks wykreślenia";
            this.olvColumn8.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.olvColumn8.Width = 150;
            // 
            // tabOznaczenieNieruchomosci
            // 
            this.tabOznaczenieNieruchomosci.Controls.Add(this.objectListView1);
            this.tabOznaczenieNieruchomosci.Location = new System.Drawing.Point(4, 22);
            this.tabOznaczenieNieruchomosci.Name = "tabOznaczenieNieruchomosci";
            this.tabOznaczenieNieruchomosci.Padding = new System.Windows.Forms.Padding(3);
            this.tabOznaczenieNieruchomosci.Size = new System.Drawing.Size(901, 451);
            this.tabOznaczenieNieruchomosci.TabIndex = 1;
            this.tabOznaczenieNieruchomosci.Text = "Oznaczenie nieruchomości";
            this.tabOznaczenieNieruchomosci.ToolTipText = "DZIAŁ I-O";
            this.tabOznaczenieNieruchomosci.UseVisualStyleBackColor = true;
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
            // tabSpisPrawZwiazanychZWlasnoscia
            // 
            this.tabSpisPrawZwiazanychZWlasnoscia.Controls.Add(this.objectListView2);
            this.tabSpisPrawZwiazanychZWlasnoscia.Location = new System.Drawing.Point(4, 22);
            this.tabSpisPrawZwiazanychZWlasnoscia.Name = "tabSpisPrawZwiazanychZWlasnoscia";
            this.tabSpisPrawZwiazanychZWlasnoscia.Padding = new System.Windows.Forms.Padding(3);
            this.tabSpisPrawZwiazanychZWlasnoscia.Size = new System.Drawing.Size(901, 451);
            this.tabSpisPrawZwiazanychZWlasnoscia.TabIndex = 2;
            this.tabSpisPrawZwiazanychZWlasnoscia.Text = "Spis praw związanych z własnością";
            this.tabSpisPrawZwiazanychZWlasnoscia.ToolTipText = "DZIAŁ I-SP";
            this.tabSpisPrawZwiazanychZWlasnoscia.UseVisualStyleBackColor = true;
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
            // tabWlasnosc
            // 
            this.tabWlasnosc.Controls.Add(this.objectListView3);
            this.tabWlasnosc.Location = new System.Drawing.Point(4, 22);
            this.tabWlasnosc.Name = "tabWlasnosc";
            this.tabWlasnosc.Padding = new System.Windows.Forms.Padding(3);
            this.tabWlasnosc.Size = new System.Drawing.Size(901, 451);
            this.tabWlasnosc.TabIndex = 3;
            this.tabWlasnosc.Text = "Własność";
            this.tabWlasnosc.ToolTipText = "DZIAŁ II";
            this.tabWlasnosc.UseVisualStyleBackColor = true;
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
            // tabPrawaRoszczeniaIOgraniczenia
            // 
            this.tabPrawaRoszczeniaIOgraniczenia.Controls.Add(this.objectListView4);
            this.tabPrawaRoszczeniaIOgraniczenia.Location = new System.Drawing.Point(4, 22);
            this.tabPrawaRoszczeniaIOgraniczenia.Name = "tabPrawaRoszczeniaIOgraniczenia";
            this.tabPrawaRoszczeniaIOgraniczenia.Padding = new System.Windows.Forms.Padding(3);
            this.tabPrawaRoszczeniaIOgraniczenia.Size = new System.Drawing.Size(901, 451);
            this.tabPrawaRoszczeniaIOgraniczenia.TabIndex = 4;
            this.tabPrawaRoszczeniaIOgraniczenia.Text = "Prawa roszczenia i ograniczenia";
            this.tabPrawaRoszczeniaIOgraniczenia.ToolTipText = "DZIAŁ III";
            this.tabPrawaRoszczeniaIOgraniczenia.UseVisualStyleBackColor = true;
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
            // tabHipoteka
            // 
            this.tabHipoteka.Controls.Add(this.objectListView5);
            this.tabHipoteka.Location = new System.Drawing.Point(4, 22);
            this.tabHipoteka.Name = "tabHipoteka";
            this.tabHipoteka.Padding = new System.Windows.Forms.Padding(3);
            this.tabHipoteka.Size = new System.Drawing.Size(901, 451);
            this.tabHipoteka.TabIndex = 5;
            this.tabHipoteka.Text = "Hipoteka";
            this.tabHipoteka.ToolTipText = "DZIAŁ IV";
            this.tabHipoteka.UseVisualStyleBackColor = true;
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
            // tabWnioskiIPodstawyWpisow
            // 
            this.tabWnioskiIPodstawyWpisow.Controls.Add(this.objectListView6);
            this.tabWnioskiIPodstawyWpisow.Location = new System.Drawing.Point(4, 22);
            this.tabWnioskiIPodstawyWpisow.Name = "tabWnioskiIPodstawyWpisow";
            this.tabWnioskiIPodstawyWpisow.Padding = new System.Windows.Forms.Padding(3);
            this.tabWnioskiIPodstawyWpisow.Size = new System.Drawing.Size(901, 451);
            this.tabWnioskiIPodstawyWpisow.TabIndex = 6;
            this.tabWnioskiIPodstawyWpisow.Text = "Wnioski i podstawy wpisów";
            this.tabWnioskiIPodstawyWpisow.ToolTipText = "WiPWwKW";
            this.tabWnioskiIPodstawyWpisow.UseVisualStyleBackColor = true;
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
            this.tsmiDisplaySourceDocument});
            this.cmsObjects.Name = "cmsObjects";
            this.cmsObjects.Size = new System.Drawing.Size(231, 48);
            // 
            // tsmiDisplaySourceDocument
            // 
            this.tsmiDisplaySourceDocument.Name = "tsmiDisplaySourceDocument";
            this.tsmiDisplaySourceDocument.Size = new System.Drawing.Size(230, 22);
            this.tsmiDisplaySourceDocument.Text = "Wyświetl dokument źródłowy";
            this.tsmiDisplaySourceDocument.Click += new System.EventHandler(this.tsmiDisplaySourceDocument_Click);
            // 
            // documentIndex
            // 
            this.documentIndex.BackColor = System.Drawing.Color.White;
            this.documentIndex.Location = new System.Drawing.Point(510, 4);
            this.documentIndex.Name = "documentIndex";
            this.documentIndex.Size = new System.Drawing.Size(175, 22);
            this.documentIndex.TabIndex = 16;
            // 
            // DocumentKW
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.documentIndex);
            this.Controls.Add(this.btnActions);
            this.Controls.Add(this.lInfo);
            this.Controls.Add(this.tabDokumentPdf);
            this.Controls.Add(this.txtStanNaDzien);
            this.Controls.Add(this.txtOznaczenieKsiegiWieczystej);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = "DocumentKW";
            this.Size = new System.Drawing.Size(918, 508);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.txtOznaczenieKsiegiWieczystej, 0);
            this.Controls.SetChildIndex(this.txtStanNaDzien, 0);
            this.Controls.SetChildIndex(this.tabDokumentPdf, 0);
            this.Controls.SetChildIndex(this.lInfo, 0);
            this.Controls.SetChildIndex(this.btnActions, 0);
            this.Controls.SetChildIndex(this.documentIndex, 0);
            this.tabDokumentPdf.ResumeLayout(false);
            this.tabOznaczenieKsiegiWieczystej.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.olvDokumentPdf)).EndInit();
            this.tabOznaczenieNieruchomosci.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.objectListView1)).EndInit();
            this.tabSpisPrawZwiazanychZWlasnoscia.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.objectListView2)).EndInit();
            this.tabWlasnosc.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.objectListView3)).EndInit();
            this.tabPrawaRoszczeniaIOgraniczenia.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.objectListView4)).EndInit();
            this.tabHipoteka.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.objectListView5)).EndInit();
            this.tabWnioskiIPodstawyWpisow.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.objectListView6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.cmsObjects.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtOznaczenieKsiegiWieczystej;
        private System.Windows.Forms.TextBox txtStanNaDzien;
        private System.Windows.Forms.TabControl tabDokumentPdf;
        private System.Windows.Forms.TabPage tabOznaczenieKsiegiWieczystej;
        private System.Windows.Forms.TabPage tabOznaczenieNieruchomosci;
        private System.Windows.Forms.TabPage tabSpisPrawZwiazanychZWlasnoscia;
        private System.Windows.Forms.TabPage tabWlasnosc;
        private System.Windows.Forms.TabPage tabPrawaRoszczeniaIOgraniczenia;
        private System.Windows.Forms.TabPage tabHipoteka;
        private System.Windows.Forms.TabPage tabWnioskiIPodstawyWpisow;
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
        private System.Windows.Forms.ToolStripMenuItem tsmiDisplaySourceDocument;
        private BrightIdeasSoftware.OLVColumn olvColumn1;
        private BrightIdeasSoftware.OLVColumn olvColumn3;
        private DocumentIndex documentIndex;
    }
}
