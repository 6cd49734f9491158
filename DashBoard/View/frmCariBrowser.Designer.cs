#pragma warning disable 1591

namespace DashBoard.View
{
    partial class frmCariBrowser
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCariBrowser));
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnExcel = new DevExpress.XtraEditors.SimpleButton();
            this.btnKapat = new DevExpress.XtraEditors.SimpleButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.grdCariHesapListesi = new DevExpress.XtraGrid.GridControl();
            this.ctMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.btnEkle = new System.Windows.Forms.ToolStripMenuItem();
            this.btnDegistir = new System.Windows.Forms.ToolStripMenuItem();
            this.btnCikar = new System.Windows.Forms.ToolStripMenuItem();
            this.btnYenile = new System.Windows.Forms.ToolStripMenuItem();
            this.gvCariHesapListesi = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcLOGICALREF = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCODE = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDEFINITION_ = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTELNRS1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTELNRS2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcFAXNR = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcADDRESS1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcADDRESS2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCITY = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTOWN = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcILGILI = new DevExpress.XtraGrid.Columns.GridColumn();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdCariHesapListesi)).BeginInit();
            this.ctMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvCariHesapListesi)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnExcel);
            this.panel1.Controls.Add(this.btnKapat);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 404);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(880, 30);
            this.panel1.TabIndex = 0;
            // 
            // btnExcel
            // 
            this.btnExcel.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnExcel.Location = new System.Drawing.Point(0, 0);
            this.btnExcel.Name = "btnExcel";
            this.btnExcel.Size = new System.Drawing.Size(71, 30);
            this.btnExcel.TabIndex = 4;
            this.btnExcel.Text = "Excel [F12]";
            this.btnExcel.Click += new System.EventHandler(this.btnExcel_Click);
            // 
            // btnKapat
            // 
            this.btnKapat.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnKapat.Location = new System.Drawing.Point(805, 0);
            this.btnKapat.Name = "btnKapat";
            this.btnKapat.Size = new System.Drawing.Size(75, 30);
            this.btnKapat.TabIndex = 3;
            this.btnKapat.Text = "Kapat [F4]";
            this.btnKapat.Click += new System.EventHandler(this.btnKapat_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.grdCariHesapListesi);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(880, 404);
            this.panel2.TabIndex = 1;
            // 
            // grdCariHesapListesi
            // 
            this.grdCariHesapListesi.ContextMenuStrip = this.ctMenu;
            this.grdCariHesapListesi.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdCariHesapListesi.Location = new System.Drawing.Point(0, 0);
            this.grdCariHesapListesi.MainView = this.gvCariHesapListesi;
            this.grdCariHesapListesi.Name = "grdCariHesapListesi";
            this.grdCariHesapListesi.Size = new System.Drawing.Size(880, 404);
            this.grdCariHesapListesi.TabIndex = 0;
            this.grdCariHesapListesi.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvCariHesapListesi});
            // 
            // ctMenu
            // 
            this.ctMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnEkle,
            this.btnDegistir,
            this.btnCikar,
            this.btnYenile});
            this.ctMenu.Name = "ctMenu";
            this.ctMenu.Size = new System.Drawing.Size(153, 114);
            // 
            // btnEkle
            // 
            this.btnEkle.Name = "btnEkle";
            this.btnEkle.Size = new System.Drawing.Size(152, 22);
            this.btnEkle.Text = "Ekle";
            this.btnEkle.Click += new System.EventHandler(this.btnEkle_Click);
            // 
            // btnDegistir
            // 
            this.btnDegistir.Name = "btnDegistir";
            this.btnDegistir.Size = new System.Drawing.Size(152, 22);
            this.btnDegistir.Text = "Değiştir";
            this.btnDegistir.Click += new System.EventHandler(this.btnDegistir_Click);
            // 
            // btnCikar
            // 
            this.btnCikar.Name = "btnCikar";
            this.btnCikar.Size = new System.Drawing.Size(152, 22);
            this.btnCikar.Text = "Çıkar";
            this.btnCikar.Click += new System.EventHandler(this.btnCikar_Click);
            // 
            // btnYenile
            // 
            this.btnYenile.Name = "btnYenile";
            this.btnYenile.Size = new System.Drawing.Size(152, 22);
            this.btnYenile.Text = "Yenile";
            this.btnYenile.Click += new System.EventHandler(this.btnYenile_Click);
            // 
            // gvCariHesapListesi
            // 
            this.gvCariHesapListesi.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcLOGICALREF,
            this.gcCODE,
            this.gcDEFINITION_,
            this.gcTELNRS1,
            this.gcTELNRS2,
            this.gcFAXNR,
            this.gcADDRESS1,
            this.gcADDRESS2,
            this.gcCITY,
            this.gcTOWN,
            this.gcILGILI});
            this.gvCariHesapListesi.GridControl = this.grdCariHesapListesi;
            this.gvCariHesapListesi.Name = "gvCariHesapListesi";
            this.gvCariHesapListesi.OptionsView.ShowGroupPanel = false;
            // 
            // gcLOGICALREF
            // 
            this.gcLOGICALREF.Caption = "LOGICALREF";
            this.gcLOGICALREF.FieldName = "LOGICALREF";
            this.gcLOGICALREF.Name = "gcLOGICALREF";
            // 
            // gcCODE
            // 
            this.gcCODE.Caption = "Kodu";
            this.gcCODE.FieldName = "CODE";
            this.gcCODE.Name = "gcCODE";
            this.gcCODE.Visible = true;
            this.gcCODE.VisibleIndex = 0;
            // 
            // gcDEFINITION_
            // 
            this.gcDEFINITION_.Caption = "Açıklama";
            this.gcDEFINITION_.FieldName = "DEFINITION_";
            this.gcDEFINITION_.Name = "gcDEFINITION_";
            this.gcDEFINITION_.Visible = true;
            this.gcDEFINITION_.VisibleIndex = 1;
            // 
            // gcTELNRS1
            // 
            this.gcTELNRS1.Caption = "Telefon 1";
            this.gcTELNRS1.FieldName = "TELNRS1";
            this.gcTELNRS1.Name = "gcTELNRS1";
            this.gcTELNRS1.Visible = true;
            this.gcTELNRS1.VisibleIndex = 2;
            // 
            // gcTELNRS2
            // 
            this.gcTELNRS2.Caption = "Telefon 2";
            this.gcTELNRS2.FieldName = "TELNRS2";
            this.gcTELNRS2.Name = "gcTELNRS2";
            this.gcTELNRS2.Visible = true;
            this.gcTELNRS2.VisibleIndex = 3;
            // 
            // gcFAXNR
            // 
            this.gcFAXNR.Caption = "Fax";
            this.gcFAXNR.FieldName = "FAXNR";
            this.gcFAXNR.Name = "gcFAXNR";
            this.gcFAXNR.Visible = true;
            this.gcFAXNR.VisibleIndex = 4;
            // 
            // gcADDRESS1
            // 
            this.gcADDRESS1.Caption = "Adres 1";
            this.gcADDRESS1.FieldName = "ADDRESS1";
            this.gcADDRESS1.Name = "gcADDRESS1";
            this.gcADDRESS1.Visible = true;
            this.gcADDRESS1.VisibleIndex = 5;
            // 
            // gcADDRESS2
            // 
            this.gcADDRESS2.Caption = "Adres 2";
            this.gcADDRESS2.FieldName = "ADDRESS2";
            this.gcADDRESS2.Name = "gcADDRESS2";
            this.gcADDRESS2.Visible = true;
            this.gcADDRESS2.VisibleIndex = 6;
            // 
            // gcCITY
            // 
            this.gcCITY.Caption = "Şehir";
            this.gcCITY.FieldName = "CITY";
            this.gcCITY.Name = "gcCITY";
            this.gcCITY.Visible = true;
            this.gcCITY.VisibleIndex = 7;
            // 
            // gcTOWN
            // 
            this.gcTOWN.Caption = "Semt";
            this.gcTOWN.FieldName = "TOWN";
            this.gcTOWN.Name = "gcTOWN";
            this.gcTOWN.Visible = true;
            this.gcTOWN.VisibleIndex = 8;
            // 
            // gcILGILI
            // 
            this.gcILGILI.Caption = "İlgili";
            this.gcILGILI.FieldName = "ILGILI";
            this.gcILGILI.Name = "gcILGILI";
            this.gcILGILI.Visible = true;
            this.gcILGILI.VisibleIndex = 9;
            // 
            // frmCariBrowser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(880, 434);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "frmCariBrowser";
            this.Text = "Cari Hesaplar";
            this.Shown += new System.EventHandler(this.frmCariBrowser_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmCariBrowser_KeyDown);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdCariHesapListesi)).EndInit();
            this.ctMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gvCariHesapListesi)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private DevExpress.XtraEditors.SimpleButton btnExcel;
        private DevExpress.XtraEditors.SimpleButton btnKapat;
        private DevExpress.XtraGrid.GridControl grdCariHesapListesi;
        private DevExpress.XtraGrid.Views.Grid.GridView gvCariHesapListesi;
        private DevExpress.XtraGrid.Columns.GridColumn gcLOGICALREF;
        private DevExpress.XtraGrid.Columns.GridColumn gcCODE;
        private DevExpress.XtraGrid.Columns.GridColumn gcDEFINITION_;
        private DevExpress.XtraGrid.Columns.GridColumn gcTELNRS1;
        private DevExpress.XtraGrid.Columns.GridColumn gcTELNRS2;
        private DevExpress.XtraGrid.Columns.GridColumn gcFAXNR;
        private DevExpress.XtraGrid.Columns.GridColumn gcADDRESS1;
        private DevExpress.XtraGrid.Columns.GridColumn gcADDRESS2;
        private DevExpress.XtraGrid.Columns.GridColumn gcCITY;
        private DevExpress.XtraGrid.Columns.GridColumn gcTOWN;
        private DevExpress.XtraGrid.Columns.GridColumn gcILGILI;
        private System.Windows.Forms.ContextMenuStrip ctMenu;
        private System.Windows.Forms.ToolStripMenuItem btnEkle;
        private System.Windows.Forms.ToolStripMenuItem btnDegistir;
        private System.Windows.Forms.ToolStripMenuItem btnCikar;
        private System.Windows.Forms.ToolStripMenuItem btnYenile;
    }
}

#pragma warning restore 1591
