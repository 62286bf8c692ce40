namespace MivoVo.Application.Controls
{
    partial class DocumentMSiG
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtDocumentNumber = new System.Windows.Forms.TextBox();
            this.txtDate = new System.Windows.Forms.TextBox();
            this.tabDokumentPdf = new System.Windows.Forms.TabControl();
            this.tabChapter1 = new System.Windows.Forms.TabPage();
            this.olvDokumentPdf = new BrightIdeasSoftware.ObjectListView();
            this.olvCategory = new BrightIdeasSoftware.OLVColumn();
            this.olvLp = new BrightIdeasSoftware.OLVColumn();
            this.olvColumnPosition = new BrightIdeasSoftware.OLVColumn();
            this.olvColumnEntityName = new BrightIdeasSoftware.OLVColumn();
            this.olvColumnKRS = new BrightIdeasSoftware.OLVColumn();
            this.olvColumnREGON = new BrightIdeasSoftware.OLVColumn();
            this.olvColumnNIP = new BrightIdeasSoftware.OLVColumn();
            this.olvColumnPESEL = new BrightIdeasSoftware.OLVColumn();
            this.olvColumnRefernceNumber = new BrightIdeasSoftware.OLVColumn();
            this.tabChapter2 = new System.Windows.Forms.TabPage();
            this.objectListView1 = new BrightIdeasSoftware.ObjectListView();
            this.tabChapter3 = new System.Windows.Forms.TabPage();
            this.objectListView2 = new BrightIdeasSoftware.ObjectListView();
            this.tabChapter4 = new System.Windows.Forms.TabPage();
            this.objectListView3 = new BrightIdeasSoftware.ObjectListView();
            this.tabChapter5 = new System.Windows.Forms.TabPage();
            this.objectListView4 = new BrightIdeasSoftware.ObjectListView();
            this.tabChapter8 = new System.Windows.Forms.TabPage();
            this.objectListView5 = new BrightIdeasSoftware.ObjectListView();
            this.tabChapter9 = new System.Windows.Forms.TabPage();
            this.objectListView6 = new BrightIdeasSoftware.ObjectListView();
            this.tabChapter10 = new System.Windows.Forms.TabPage();
            this.tabChapter11 = new System.Windows.Forms.TabPage();
            this.tabChapter15 = new System.Windows.Forms.TabPage();
            this.lInfo = new System.Windows.Forms.Label();
            this.cmsActions = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.btnActions = new System.Windows.Forms.Button();
            this.cmsObjects = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiDisplaySourceDocument = new System.Windows.Forms.ToolStripMenuItem();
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
            this.tabChapter8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.objectListView5)).BeginInit();
            this.tabChapter9.SuspendLayout();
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
            this.label1.Size = new System.Drawing.Size(97, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "Numer dokumentu:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(266, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(75, 13);
            this.label2.TabIndex = 10;
            this.label2.Text = "Data wydania:";
            // 
            // txtDocumentNumber
            // 
            this.txtDocumentNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.txtDocumentNumber.Location = new System.Drawing.Point(111, 6);
            this.txtDocumentNumber.Name = "txtDocumentNumber";
            this.txtDocumentNumber.ReadOnly = true;
            this.txtDocumentNumber.ShortcutsEnabled = false;
            this.txtDocumentNumber.Size = new System.Drawing.Size(149, 20);
            this.txtDocumentNumber.TabIndex = 11;
            // 
            // txtDate
            // 
            this.txtDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.txtDate.Location = new System.Drawing.Point(343, 6);
            this.txtDate.Name = "txtDate";
            this.txtDate.ReadOnly = true;
            this.txtDate.Size = new System.Drawing.Size(133, 20);
            this.txtDate.TabIndex = 12;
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
            this.tabDokumentPdf.Controls.Add(this.tabChapter8);
            this.tabDokumentPdf.Controls.Add(this.tabChapter9);
            this.tabDokumentPdf.Controls.Add(this.tabChapter10);
            this.tabDokumentPdf.Controls.Add(this.tabChapter11);
            this.tabDokumentPdf.Controls.Add(this.tabChapter15);
            this.tabDokumentPdf.Location = new System.Drawing.Point(5, 28);
            this.tabDokumentPdf.Name = "tabDokumentPdf";
            this.tabDokumentPdf.SelectedIndex = 0;
            this.tabDokumentPdf.ShowToolTips = true;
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
            this.tabChapter1.Text = "I.";
            this.tabChapter1.ToolTipText = "I. OGŁOSZENIA WYMAGANE PRZEZ KODEKS SPÓŁEK HANDLOWYCH";
            this.tabChapter1.UseVisualStyleBackColor = true;
            // 
            // olvDokumentPdf
            // 
            this.olvDokumentPdf.AllColumns.Add(this.olvCategory);
            this.olvDokumentPdf.AllColumns.Add(this.olvLp);
            this.olvDokumentPdf.AllColumns.Add(this.olvColumnPosition);
            this.olvDokumentPdf.AllColumns.Add(this.olvColumnEntityName);
            this.olvDokumentPdf.AllColumns.Add(this.olvColumnKRS);
            this.olvDokumentPdf.AllColumns.Add(this.olvColumnREGON);
            this.olvDokumentPdf.AllColumns.Add(this.olvColumnNIP);
            this.olvDokumentPdf.AllColumns.Add(this.olvColumnPESEL);
            this.olvDokumentPdf.AllColumns.Add(this.olvColumnRefernceNumber);
            this.olvDokumentPdf.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.olvDokumentPdf.CellEditUseWholeCell = false;
            this.olvDokumentPdf.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvCategory,
            this.olvColumnPosition,
            this.olvColumnEntityName,
            this.olvColumnKRS,
            this.olvColumnREGON,
            this.olvColumnNIP,
            this.olvColumnPESEL,
            this.olvColumnRefernceNumber});
            this.olvDokumentPdf.Cursor = System.Windows.Forms.Cursors.Default;
            this.olvDokumentPdf.FullRowSelect = true;
            this.olvDokumentPdf.GridLines = true;
            this.olvDokumentPdf.HideSelection = false;
            this.olvDokumentPdf.Location = new System.Drawing.Point(0, 0);
            this.olvDokumentPdf.MultiSelect = false;
            this.olvDokumentPdf.Name = "olvDokumentPdf";
            this.olvDokumentPdf.SelectColumnsMenuStaysOpen = false;
            this.olvDokumentPdf.SelectColumnsOnRightClick = false;
            this.olvDokumentPdf.SelectColumnsOnRightClickBehaviour = BrightIdeasSoftware.ObjectListView.ColumnSelectBehaviour.None;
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
            this.olvCategory.AspectName = "TableTitle";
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
            // olvColumnPosition
            // 
            this.olvColumnPosition.AspectName = "Position";
            this.olvColumnPosition.AspectToStringFormat = "Poz. {0}";
            this.olvColumnPosition.Sortable = false;
            this.olvColumnPosition.Text = "Pozycja";
            this.olvColumnPosition.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.olvColumnPosition.Width = 80;
            // 
            // olvColumnEntityName
            // 
            this.olvColumnEntityName.AspectName = "EntityName";
            this.olvColumnEntityName.Sortable = false;
            this.olvColumnEntityName.Text = "Nazwa podmiotu";
            this.olvColumnEntityName.Width = 500;
            // 
            // olvColumnKRS
            // 
            this.olvColumnKRS.AspectName = "KRS";
            this.olvColumnKRS.Text = "KRS";
            this.olvColumnKRS.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.olvColumnKRS.Width = 75;
            // 
            // olvColumnREGON
            // 
            this.olvColumnREGON.AspectName = "REGON";
            this.olvColumnREGON.Text = "REGON";
            this.olvColumnREGON.Width = 75;
            // 
            // olvColumnNIP
            // 
            this.olvColumnNIP.AspectName = "NIP";
            this.olvColumnNIP.Sortable = false;
            this.olvColumnNIP.Text = "NIP";
            this.olvColumnNIP.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.olvColumnNIP.Width = 75;
            // 
            // olvColumnPESEL
            // 
            this.olvColumnPESEL.AspectName = "PESEL";
            this.olvColumnPESEL.Sortable = false;
            this.olvColumnPESEL.Text = "PESEL";
            this.olvColumnPESEL.Width = 75;
            // 
            // olvColumnRefernceNumber
            // 
            this.olvColumnRefernceNumber.AspectName = "ReferenceNumber";
            this.olvColumnRefernceNumber.Sortable = false;
            this.olvColumnRefernceNumber.Text = "Numer referencyjny";
            this.olvColumnRefernceNumber.Width = 200;
            // 
            // tabChapter2
            // 
            this.tabChapter2.Controls.Add(this.objectListView1);
            this.tabChapter2.Location = new System.Drawing.Point(4, 22);
            this.tabChapter2.Name = "tabChapter2";
            this.tabChapter2.Padding = new System.Windows.Forms.Padding(3);
            this.tabChapter2.Size = new System.Drawing.Size(901, 451);
            this.tabChapter2.TabIndex = 1;
            this.tabChapter2.Text = "II.";
            this.tabChapter2.ToolTipText = "II. WPISY DO EWIDENCJI PARTII POLITYCZNYCH";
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
            this.tabChapter3.Text = "III.";
            this.tabChapter3.ToolTipText = "III. OGŁOSZENIA WYMAGANE PRZEZ PRAWO UPADŁOŚCIOWE";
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
            this.tabChapter4.Text = "IV.";
            this.tabChapter4.ToolTipText = "IV. OGŁOSZENIA WYMAGANE PRZEZ USTAWĘ O KRAJOWYM REJESTRZE SĄDOWYM";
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
            this.tabChapter5.Text = "V.";
            this.tabChapter5.ToolTipText = "V. OGŁOSZENIA WYMAGANE PRZEZ KODEKS POSTĘPOWANIA CYWILNEGO";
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
            // tabChapter8
            // 
            this.tabChapter8.Controls.Add(this.objectListView5);
            this.tabChapter8.Location = new System.Drawing.Point(4, 22);
            this.tabChapter8.Name = "tabChapter8";
            this.tabChapter8.Padding = new System.Windows.Forms.Padding(3);
            this.tabChapter8.Size = new System.Drawing.Size(901, 451);
            this.tabChapter8.TabIndex = 5;
            this.tabChapter8.Text = "VIII.";
            this.tabChapter8.ToolTipText = "VIII. OGŁOSZENIA WYMAGANE PRZEZ PRAWO BANKOWE";
            this.tabChapter8.UseVisualStyleBackColor = true;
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
            // tabChapter9
            // 
            this.tabChapter9.Controls.Add(this.objectListView6);
            this.tabChapter9.Location = new System.Drawing.Point(4, 22);
            this.tabChapter9.Name = "tabChapter9";
            this.tabChapter9.Padding = new System.Windows.Forms.Padding(3);
            this.tabChapter9.Size = new System.Drawing.Size(901, 451);
            this.tabChapter9.TabIndex = 6;
            this.tabChapter9.Text = "IX.";
            this.tabChapter9.ToolTipText = "IX. OGŁOSZENIA WYMAGANE PRZEZ PRAWO RESTRUKTURYZACYJNE";
            this.tabChapter9.UseVisualStyleBackColor = true;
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
            // tabChapter10
            // 
            this.tabChapter10.Location = new System.Drawing.Point(4, 22);
            this.tabChapter10.Name = "tabChapter10";
            this.tabChapter10.Padding = new System.Windows.Forms.Padding(3);
            this.tabChapter10.Size = new System.Drawing.Size(901, 451);
            this.tabChapter10.TabIndex = 7;
            this.tabChapter10.Text = "X.";
            this.tabChapter10.ToolTipText = "X. OGŁOSZENIA WYMAGANE PRZEZ USTAWĘ O RACHUNKOWOŚCI";
            this.tabChapter10.UseVisualStyleBackColor = true;
            // 
            // tabChapter11
            // 
            this.tabChapter11.Location = new System.Drawing.Point(4, 22);
            this.tabChapter11.Name = "tabChapter11";
            this.tabChapter11.Padding = new System.Windows.Forms.Padding(3);
            this.tabChapter11.Size = new System.Drawing.Size(901, 451);
            this.tabChapter11.TabIndex = 8;
            this.tabChapter11.Text = "XI.";
            this.tabChapter11.ToolTipText = "XI. INNE";
            this.tabChapter11.UseVisualStyleBackColor = true;
            // 
            // tabChapter15
            // 
            this.tabChapter15.Location = new System.Drawing.Point(4, 22);
            this.tabChapter15.Name = "tabChapter15";
            this.tabChapter15.Padding = new System.Windows.Forms.Padding(3);
            this.tabChapter15.Size = new System.Drawing.Size(901, 451);
            this.tabChapter15.TabIndex = 9;
            this.tabChapter15.Text = "XV.";
            this.tabChapter15.ToolTipText = "XV. WPISY DO KRAJOWEGO REJESTRU SĄDOWEGO";
            this.tabChapter15.UseVisualStyleBackColor = true;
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
            // DocumentMSiG
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnActions);
            this.Controls.Add(this.lInfo);
            this.Controls.Add(this.tabDokumentPdf);
            this.Controls.Add(this.txtDate);
            this.Controls.Add(this.txtDocumentNumber);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = "DocumentMSiG";
            this.Size = new System.Drawing.Size(918, 508);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.txtDocumentNumber, 0);
            this.Controls.SetChildIndex(this.txtDate, 0);
            this.Controls.SetChildIndex(this.tabDokumentPdf, 0);
            this.Controls.SetChildIndex(this.lInfo, 0);
            this.Controls.SetChildIndex(this.btnActions, 0);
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
            this.tabChapter8.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.objectListView5)).EndInit();
            this.tabChapter9.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.objectListView6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.cmsObjects.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtDocumentNumber;
        private System.Windows.Forms.TextBox txtDate;
        private System.Windows.Forms.TabControl tabDokumentPdf;
        private System.Windows.Forms.TabPage tabChapter1;
        private System.Windows.Forms.TabPage tabChapter2;
        private System.Windows.Forms.TabPage tabChapter3;
        private System.Windows.Forms.TabPage tabChapter4;
        private System.Windows.Forms.TabPage tabChapter5;
        private System.Windows.Forms.TabPage tabChapter8;
        private System.Windows.Forms.TabPage tabChapter9;
        private BrightIdeasSoftware.ObjectListView olvDokumentPdf;
        private BrightIdeasSoftware.ObjectListView objectListView1;
        private BrightIdeasSoftware.ObjectListView objectListView2;
        private BrightIdeasSoftware.ObjectListView objectListView3;
        private BrightIdeasSoftware.ObjectListView objectListView4;
        private BrightIdeasSoftware.ObjectListView objectListView5;
        private BrightIdeasSoftware.ObjectListView objectListView6;
        private System.Windows.Forms.Label lInfo;
        private BrightIdeasSoftware.OLVColumn olvCategory;
        private BrightIdeasSoftware.OLVColumn olvColumnPosition;
        private BrightIdeasSoftware.OLVColumn olvColumnEntityName;
        private BrightIdeasSoftware.OLVColumn olvColumnNIP;
        private BrightIdeasSoftware.OLVColumn olvColumnPESEL;
        private BrightIdeasSoftware.OLVColumn olvColumnRefernceNumber;
        private BrightIdeasSoftware.OLVColumn olvLp;
        private System.Windows.Forms.ContextMenuStrip cmsActions;
        private System.Windows.Forms.ErrorProvider errorProvider;
        private System.Windows.Forms.Button btnActions;
        private System.Windows.Forms.ContextMenuStrip cmsObjects;
        private System.Windows.Forms.ToolStripMenuItem tsmiDisplaySourceDocument;
        private BrightIdeasSoftware.OLVColumn olvColumnREGON;
        private BrightIdeasSoftware.OLVColumn olvColumnKRS;
        private System.Windows.Forms.TabPage tabChapter10;
        private System.Windows.Forms.TabPage tabChapter11;
        private System.Windows.Forms.TabPage tabChapter15;
    }
}
