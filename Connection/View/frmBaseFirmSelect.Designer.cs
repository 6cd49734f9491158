namespace Connection.View
{
    partial class frmBaseFirmSelect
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBaseFirmSelect));
            this.tlFirmalar = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.btnVazgec = new DevExpress.XtraEditors.SimpleButton();
            this.btnSec = new DevExpress.XtraEditors.SimpleButton();
            this.imgMain = new DevExpress.Utils.ImageCollection(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.tlFirmalar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgMain)).BeginInit();
            this.SuspendLayout();
            // 
            // tlFirmalar
            // 
            this.tlFirmalar.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn1});
            this.tlFirmalar.Dock = System.Windows.Forms.DockStyle.Left;
            this.tlFirmalar.KeyFieldName = "LOGICALREF";
            this.tlFirmalar.Location = new System.Drawing.Point(0, 0);
            this.tlFirmalar.Name = "tlFirmalar";
            this.tlFirmalar.OptionsBehavior.PopulateServiceColumns = true;
            this.tlFirmalar.OptionsMenu.EnableColumnMenu = false;
            this.tlFirmalar.OptionsMenu.EnableFooterMenu = false;
            this.tlFirmalar.OptionsView.ShowSummaryFooter = true;
            this.tlFirmalar.ParentFieldName = "PARENT_REF";
            this.tlFirmalar.Size = new System.Drawing.Size(270, 302);
            this.tlFirmalar.TabIndex = 0;
            this.tlFirmalar.DoubleClick += new System.EventHandler(this.tlFirmalar_DoubleClick);
            // 
            // treeListColumn1
            // 
            this.treeListColumn1.Caption = "Firmalar";
            this.treeListColumn1.FieldName = "ACIKLAMA";
            this.treeListColumn1.Name = "treeListColumn1";
            this.treeListColumn1.OptionsColumn.AllowEdit = false;
            this.treeListColumn1.OptionsColumn.AllowFocus = false;
            this.treeListColumn1.Visible = true;
            this.treeListColumn1.VisibleIndex = 0;
            // 
            // btnVazgec
            // 
            this.btnVazgec.Location = new System.Drawing.Point(276, 41);
            this.btnVazgec.Name = "btnVazgec";
            this.btnVazgec.Size = new System.Drawing.Size(77, 23);
            this.btnVazgec.TabIndex = 4;
            this.btnVazgec.Text = "Çıkış";
            this.btnVazgec.Click += new System.EventHandler(this.btnVazgec_Click);
            // 
            // btnSec
            // 
            this.btnSec.Location = new System.Drawing.Point(276, 12);
            this.btnSec.Name = "btnSec";
            this.btnSec.Size = new System.Drawing.Size(77, 23);
            this.btnSec.TabIndex = 3;
            this.btnSec.Text = "Seç";
            this.btnSec.Click += new System.EventHandler(this.btnSec_Click);
            // 
            // imgMain
            // 
            this.imgMain.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imgMain.ImageStream")));
            this.imgMain.Images.SetKeyName(0, "agency.png");
            this.imgMain.Images.SetKeyName(1, "Building-icon.png");
            // 
            // frmBaseFirmSelect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(358, 302);
            this.Controls.Add(this.btnVazgec);
            this.Controls.Add(this.btnSec);
            this.Controls.Add(this.tlFirmalar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmBaseFirmSelect";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Firma Seçimi";
            this.Load += new System.EventHandler(this.frmFirmaSecimi_Load);
            ((System.ComponentModel.ISupportInitialize)(this.tlFirmalar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgMain)).EndInit();
            this.ResumeLayout(false);

        }

        private DevExpress.XtraTreeList.TreeList tlFirmalar;
        private DevExpress.XtraEditors.SimpleButton btnVazgec;
        private DevExpress.XtraEditors.SimpleButton btnSec;
        private DevExpress.Utils.ImageCollection imgMain;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;
    }
}
