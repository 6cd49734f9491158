/*
 * Builds a two-level tree of firms and their periods and lets the user pick one period, handing
 * back the firm and period numbers through public string fields. On load, each row from
 * cUtils.GetUserFirmList becomes a root node, and the rows from cUtils.GetFirmPeriodList for that
 * firm become its children, linked through LOGICALREF and PARENT_REF, which the tree list uses as
 * its key and parent fields. Choosing, by button or double-click, accepts only a period node,
 * parses the numbers from the display texts and closes with DialogResult.OK, while exit closes
 * with No.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Connection.Utils;

namespace Connection.View
{
    public partial class frmBaseFirmSelect : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Set by btnSec_Click just before closing with OK; strFirmaAd keeps the firm node's whole
        /// display text, prefix included.
        /// </summary>
        public string strFirmNo = "";
        public string strPeriodNo = "";
        public string strFirmaAd = "";

        public frmBaseFirmSelect()
        {
            InitializeComponent();
        }

        private void frmFirmaSecimi_Load(object sender, EventArgs e)
        {
            System.Data.DataTable dt = new System.Data.DataTable("Temp");
            System.Data.DataColumn colRef = new System.Data.DataColumn();

            colRef.DataType = System.Type.GetType("System.Int32");
            // Auto-increment from 1 gives every added row a unique key without setting it by hand.
            colRef.AutoIncrement = true;
            colRef.AutoIncrementSeed = 1;
            colRef.AutoIncrementStep = 1;
            colRef.ColumnName = "LOGICALREF";
            dt.Columns.Add(colRef);
            dt.Columns.Add("ACIKLAMA", System.Type.GetType("System.String"));
            dt.Columns.Add("PARENT_REF", System.Type.GetType("System.Int32"));


            System.Data.DataTable dtAll = cUtils.GetUserFirmList();
            System.Data.DataRow rw;
            string strAciklama = "";
            int intFirmaRef = 0;

            System.Data.DataTable dtPeriyod;

            foreach (System.Data.DataRow dr in dtAll.Select("", "NR ASC"))
            {
                strAciklama = "(" + Convert.ToInt32(dr["NR"]).ToString("000") + ") - " + dr["NAME2"].ToString();

                rw = dt.NewRow();
                rw["ACIKLAMA"] = strAciklama;
                // Keys start at 1, so -1 matches no row and makes each firm a root node.
                rw["PARENT_REF"] = -1;
                dt.Rows.Add(rw);

                // Keys only grow, so the maximum right after adding is the firm row's own key,
                // e.g. 4 when three rows were already added; its period rows use it as their
                // parent.
                intFirmaRef = Convert.ToInt32(dt.Compute("MAX(LOGICALREF)", ""));

                if (intFirmaRef > 0)
                {
                    dtPeriyod = cUtils.GetFirmPeriodList(Convert.ToInt32(dr["NR"]));
                    foreach (System.Data.DataRow drP in dtPeriyod.Rows)
                    {
                        // Period 3 gives "(03) - (start...end)", with dates in the current
                        // culture's short format.
                        strAciklama = "(" + Convert.ToInt32(drP["NR"]).ToString("00") + ") - (" + Convert.ToDateTime(drP["BEGDATE"]).ToShortDateString() + "..." + Convert.ToDateTime(drP["ENDDATE"]).ToShortDateString() + ")";
                        rw = dt.NewRow();
                        rw["ACIKLAMA"] = strAciklama;
                        rw["PARENT_REF"] = intFirmaRef;
                        dt.Rows.Add(rw);
                    }
                }

                strAciklama = "";
            }

            tlFirmalar.SelectImageList = imgMain;
            tlFirmalar.DataSource = dt;
        }

        private void btnSec_Click(object sender, EventArgs e)
        {
            DevExpress.XtraTreeList.Nodes.TreeListNode trListNode;
            trListNode = tlFirmalar.FocusedNode;

            // A firm with no periods is childless too, so the ParentNode check keeps firm nodes
            // out; otherwise the click does nothing and the form stays open.
            if (trListNode != null && !trListNode.HasChildren && trListNode.ParentNode != null)
            {
                strFirmNo = trListNode.ParentNode.GetDisplayText(0);
                strFirmaAd = strFirmNo;
                // Keeps the first five characters, the "(NNN)" prefix built with format "000" in
                // frmFirmaSecimi_Load, so "(007) - Name" gives "007". Changing that format breaks this.
                strFirmNo = strFirmNo.Remove(5, (strFirmNo.Length - 5)).Replace("(", "").Replace(")", "").Trim();

                strPeriodNo = trListNode.GetDisplayText(0);
                // Keeps the four-character "(NN)" prefix from the "00" format in frmFirmaSecimi_Load,
                // so "(03) - (...)" gives "03".
                strPeriodNo = strPeriodNo.Remove(4, (strPeriodNo.Length - 4)).Replace("(", "").Replace(")", "").Trim();

                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
        }

        private void btnVazgec_Click(object sender, EventArgs e)
        {
            // The public fields stay unchanged here.
            this.DialogResult = System.Windows.Forms.DialogResult.No;
            this.Close();
        }

        private void tlFirmalar_DoubleClick(object sender, EventArgs e)
        {
            // Double-click goes through the same checks as the select button.
            btnSec.PerformClick();
        }
    }
}
