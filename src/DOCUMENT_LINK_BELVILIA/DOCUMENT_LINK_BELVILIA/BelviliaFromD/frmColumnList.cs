using System.Data;

namespace BelviliaFromD
{
    //Chọn một cột (TENCOT) của bảng tham chiếu
    public class frmColumnList : BELVILIA.frmsConnect
    {
        public frmColumnList()
        {
            sColumnChon = "TENCOT";
            Text = "Chọn cột";
        }

        public DataTable dt_Column { get { return dt; } set { dt = value; } }
        public string sColumn { get { return sConnect; } }
    }
}
