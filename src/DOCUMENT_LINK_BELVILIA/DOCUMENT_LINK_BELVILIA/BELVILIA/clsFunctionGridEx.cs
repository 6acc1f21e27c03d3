using System.Data;
using Janus.Windows.GridEX;

namespace BELVILIA
{
    public class clsFunctionGridEx
    {
        //Gắn dữ liệu: lưới không có layout dựng cột theo các cột của bảng
        public void FillDataGridEX1Table(GridEX grid, DataTable dt, string sLayout)
        {
            grid.DataSource = dt;
        }
    }
}
