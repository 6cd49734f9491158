namespace Connection.View
{
    /// <summary>
    /// Shows an error text that can be read and copied.
    /// </summary>
    public partial class frmErrorBox : DevExpress.XtraEditors.XtraForm
    {
        public frmErrorBox(string strError)
        {
            InitializeComponent();

            txtHata.Text = strError;
        }

        private void btnTamam_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }
    }
}
