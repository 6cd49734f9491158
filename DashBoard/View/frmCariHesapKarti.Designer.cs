namespace DashBoard.View
{
    partial class frmCariHesapKarti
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
            this.lblCODE = new System.Windows.Forms.Label();
            this.txtCODE = new System.Windows.Forms.TextBox();
            this.lblDEFINITION_ = new System.Windows.Forms.Label();
            this.txtDEFINITION_ = new System.Windows.Forms.TextBox();
            this.lblTELNRS1 = new System.Windows.Forms.Label();
            this.txtTELNRS1 = new System.Windows.Forms.TextBox();
            this.lblTELNRS2 = new System.Windows.Forms.Label();
            this.txtTELNRS2 = new System.Windows.Forms.TextBox();
            this.lblFAXNR = new System.Windows.Forms.Label();
            this.txtFAXNR = new System.Windows.Forms.TextBox();
            this.lblADDRESS1 = new System.Windows.Forms.Label();
            this.txtADDRESS1 = new System.Windows.Forms.TextBox();
            this.lblADDRESS2 = new System.Windows.Forms.Label();
            this.txtADDRESS2 = new System.Windows.Forms.TextBox();
            this.lblCITY = new System.Windows.Forms.Label();
            this.txtCITY = new System.Windows.Forms.TextBox();
            this.lblTOWN = new System.Windows.Forms.Label();
            this.txtTOWN = new System.Windows.Forms.TextBox();
            this.lblILGILI = new System.Windows.Forms.Label();
            this.txtILGILI = new System.Windows.Forms.TextBox();
            this.btnKaydet = new DevExpress.XtraEditors.SimpleButton();
            this.btnKapat = new DevExpress.XtraEditors.SimpleButton();
            this.SuspendLayout();
            // 
            // lblCODE
            // 
            this.lblCODE.AutoSize = true;
            this.lblCODE.Location = new System.Drawing.Point(12, 15);
            this.lblCODE.Name = "lblCODE";
            this.lblCODE.Text = "Kodu";
            // 
            // txtCODE
            // 
            this.txtCODE.Location = new System.Drawing.Point(100, 12);
            this.txtCODE.Name = "txtCODE";
            this.txtCODE.Size = new System.Drawing.Size(250, 20);
            this.txtCODE.TabIndex = 0;
            // 
            // lblDEFINITION_
            // 
            this.lblDEFINITION_.AutoSize = true;
            this.lblDEFINITION_.Location = new System.Drawing.Point(12, 41);
            this.lblDEFINITION_.Name = "lblDEFINITION_";
            this.lblDEFINITION_.Text = "Açıklama";
            // 
            // txtDEFINITION_
            // 
            this.txtDEFINITION_.Location = new System.Drawing.Point(100, 38);
            this.txtDEFINITION_.Name = "txtDEFINITION_";
            this.txtDEFINITION_.Size = new System.Drawing.Size(250, 20);
            this.txtDEFINITION_.TabIndex = 1;
            // 
            // lblTELNRS1
            // 
            this.lblTELNRS1.AutoSize = true;
            this.lblTELNRS1.Location = new System.Drawing.Point(12, 67);
            this.lblTELNRS1.Name = "lblTELNRS1";
            this.lblTELNRS1.Text = "Telefon 1";
            // 
            // txtTELNRS1
            // 
            this.txtTELNRS1.Location = new System.Drawing.Point(100, 64);
            this.txtTELNRS1.Name = "txtTELNRS1";
            this.txtTELNRS1.Size = new System.Drawing.Size(250, 20);
            this.txtTELNRS1.TabIndex = 2;
            // 
            // lblTELNRS2
            // 
            this.lblTELNRS2.AutoSize = true;
            this.lblTELNRS2.Location = new System.Drawing.Point(12, 93);
            this.lblTELNRS2.Name = "lblTELNRS2";
            this.lblTELNRS2.Text = "Telefon 2";
            // 
            // txtTELNRS2
            // 
            this.txtTELNRS2.Location = new System.Drawing.Point(100, 90);
            this.txtTELNRS2.Name = "txtTELNRS2";
            this.txtTELNRS2.Size = new System.Drawing.Size(250, 20);
            this.txtTELNRS2.TabIndex = 3;
            // 
            // lblFAXNR
            // 
            this.lblFAXNR.AutoSize = true;
            this.lblFAXNR.Location = new System.Drawing.Point(12, 119);
            this.lblFAXNR.Name = "lblFAXNR";
            this.lblFAXNR.Text = "Fax";
            // 
            // txtFAXNR
            // 
            this.txtFAXNR.Location = new System.Drawing.Point(100, 116);
            this.txtFAXNR.Name = "txtFAXNR";
            this.txtFAXNR.Size = new System.Drawing.Size(250, 20);
            this.txtFAXNR.TabIndex = 4;
            // 
            // lblADDRESS1
            // 
            this.lblADDRESS1.AutoSize = true;
            this.lblADDRESS1.Location = new System.Drawing.Point(12, 145);
            this.lblADDRESS1.Name = "lblADDRESS1";
            this.lblADDRESS1.Text = "Adres 1";
            // 
            // txtADDRESS1
            // 
            this.txtADDRESS1.Location = new System.Drawing.Point(100, 142);
            this.txtADDRESS1.Name = "txtADDRESS1";
            this.txtADDRESS1.Size = new System.Drawing.Size(250, 20);
            this.txtADDRESS1.TabIndex = 5;
            // 
            // lblADDRESS2
            // 
            this.lblADDRESS2.AutoSize = true;
            this.lblADDRESS2.Location = new System.Drawing.Point(12, 171);
            this.lblADDRESS2.Name = "lblADDRESS2";
            this.lblADDRESS2.Text = "Adres 2";
            // 
            // txtADDRESS2
            // 
            this.txtADDRESS2.Location = new System.Drawing.Point(100, 168);
            this.txtADDRESS2.Name = "txtADDRESS2";
            this.txtADDRESS2.Size = new System.Drawing.Size(250, 20);
            this.txtADDRESS2.TabIndex = 6;
            // 
            // lblCITY
            // 
            this.lblCITY.AutoSize = true;
            this.lblCITY.Location = new System.Drawing.Point(12, 197);
            this.lblCITY.Name = "lblCITY";
            this.lblCITY.Text = "Şehir";
            // 
            // txtCITY
            // 
            this.txtCITY.Location = new System.Drawing.Point(100, 194);
            this.txtCITY.Name = "txtCITY";
            this.txtCITY.Size = new System.Drawing.Size(250, 20);
            this.txtCITY.TabIndex = 7;
            // 
            // lblTOWN
            // 
            this.lblTOWN.AutoSize = true;
            this.lblTOWN.Location = new System.Drawing.Point(12, 223);
            this.lblTOWN.Name = "lblTOWN";
            this.lblTOWN.Text = "Semt";
            // 
            // txtTOWN
            // 
            this.txtTOWN.Location = new System.Drawing.Point(100, 220);
            this.txtTOWN.Name = "txtTOWN";
            this.txtTOWN.Size = new System.Drawing.Size(250, 20);
            this.txtTOWN.TabIndex = 8;
            // 
            // lblILGILI
            // 
            this.lblILGILI.AutoSize = true;
            this.lblILGILI.Location = new System.Drawing.Point(12, 249);
            this.lblILGILI.Name = "lblILGILI";
            this.lblILGILI.Text = "İlgili";
            // 
            // txtILGILI
            // 
            this.txtILGILI.Location = new System.Drawing.Point(100, 246);
            this.txtILGILI.Name = "txtILGILI";
            this.txtILGILI.Size = new System.Drawing.Size(250, 20);
            this.txtILGILI.TabIndex = 9;
            // 
            // btnKaydet
            // 
            this.btnKaydet.Location = new System.Drawing.Point(194, 278);
            this.btnKaydet.Name = "btnKaydet";
            this.btnKaydet.Size = new System.Drawing.Size(75, 23);
            this.btnKaydet.TabIndex = 10;
            this.btnKaydet.Text = "Kaydet";
            this.btnKaydet.Click += new System.EventHandler(this.btnKaydet_Click);
            // 
            // btnKapat
            // 
            this.btnKapat.Location = new System.Drawing.Point(275, 278);
            this.btnKapat.Name = "btnKapat";
            this.btnKapat.Size = new System.Drawing.Size(75, 23);
            this.btnKapat.TabIndex = 11;
            this.btnKapat.Text = "Kapat";
            this.btnKapat.Click += new System.EventHandler(this.btnKapat_Click);
            // 
            // frmCariHesapKarti
            // 
            this.Load += new System.EventHandler(this.frmCariHesapKarti_Load);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(362, 313);
            this.Controls.Add(this.txtCODE);
            this.Controls.Add(this.lblCODE);
            this.Controls.Add(this.txtDEFINITION_);
            this.Controls.Add(this.lblDEFINITION_);
            this.Controls.Add(this.txtTELNRS1);
            this.Controls.Add(this.lblTELNRS1);
            this.Controls.Add(this.txtTELNRS2);
            this.Controls.Add(this.lblTELNRS2);
            this.Controls.Add(this.txtFAXNR);
            this.Controls.Add(this.lblFAXNR);
            this.Controls.Add(this.txtADDRESS1);
            this.Controls.Add(this.lblADDRESS1);
            this.Controls.Add(this.txtADDRESS2);
            this.Controls.Add(this.lblADDRESS2);
            this.Controls.Add(this.txtCITY);
            this.Controls.Add(this.lblCITY);
            this.Controls.Add(this.txtTOWN);
            this.Controls.Add(this.lblTOWN);
            this.Controls.Add(this.txtILGILI);
            this.Controls.Add(this.lblILGILI);
            this.Controls.Add(this.btnKaydet);
            this.Controls.Add(this.btnKapat);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCariHesapKarti";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Cari Hesap Kartı";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label lblCODE;
        private System.Windows.Forms.TextBox txtCODE;
        private System.Windows.Forms.Label lblDEFINITION_;
        private System.Windows.Forms.TextBox txtDEFINITION_;
        private System.Windows.Forms.Label lblTELNRS1;
        private System.Windows.Forms.TextBox txtTELNRS1;
        private System.Windows.Forms.Label lblTELNRS2;
        private System.Windows.Forms.TextBox txtTELNRS2;
        private System.Windows.Forms.Label lblFAXNR;
        private System.Windows.Forms.TextBox txtFAXNR;
        private System.Windows.Forms.Label lblADDRESS1;
        private System.Windows.Forms.TextBox txtADDRESS1;
        private System.Windows.Forms.Label lblADDRESS2;
        private System.Windows.Forms.TextBox txtADDRESS2;
        private System.Windows.Forms.Label lblCITY;
        private System.Windows.Forms.TextBox txtCITY;
        private System.Windows.Forms.Label lblTOWN;
        private System.Windows.Forms.TextBox txtTOWN;
        private System.Windows.Forms.Label lblILGILI;
        private System.Windows.Forms.TextBox txtILGILI;
        private DevExpress.XtraEditors.SimpleButton btnKaydet;
        private DevExpress.XtraEditors.SimpleButton btnKapat;
    }
}
