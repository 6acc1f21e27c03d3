/*
 * Shows the DataTable that callers must put in dt before the form loads and, on OK, copies the
 * sColumnChon field of the first row whose CHON column holds true into sConnect.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace BELVILIA
{
    //Chọn chuỗi kết nối mẫu (DM_SQLCONNECT), dòng được đánh dấu CHON
    public class frmsConnect : Form
    {
        public DataTable dt;
        public string sConnect = "";
        /// <summary>
        /// Names the column whose value OK returns; frmColumnList sets it to TENCOT.
        /// </summary>
        protected string sColumnChon = "SCONNECT";

        private BelviliaControls.BelviliaGridEX dtgChon;
        private Panel pnlBtn;
        private Button btnOK;
        private Button btnCancel;

        public frmsConnect()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.dtgChon = new BelviliaControls.BelviliaGridEX();
            this.pnlBtn = new Panel();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.dtgChon.Dock = DockStyle.Fill;
            this.dtgChon.Name = "dtgChon";
            this.pnlBtn.Controls.Add(this.btnOK);
            this.pnlBtn.Controls.Add(this.btnCancel);
            this.pnlBtn.Dock = DockStyle.Bottom;
            this.pnlBtn.Height = 26;
            this.btnOK.Dock = DockStyle.Right;
            this.btnOK.Name = "btnOK";
            this.btnOK.Text = "Đồng ý";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Dock = DockStyle.Right;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Text = "Hủy";
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(500, 300);
            this.Controls.Add(this.dtgChon);
            this.Controls.Add(this.pnlBtn);
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Chọn chuỗi kết nối";
            this.Load += new EventHandler(this.frmsConnect_Load);
        }

        private void frmsConnect_Load(object sender, EventArgs e)
        {
            dtgChon.DataSource = dt;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            dtgChon.EndEdit();
            if (dt != null)
                foreach (DataRow dr in dt.Rows)
                    if (dr["CHON"] is bool && (bool)dr["CHON"])
                    {
                        sConnect = dr[sColumnChon].ToString();
                        break;
                    }
            DialogResult = DialogResult.OK;
        }
    }
}
