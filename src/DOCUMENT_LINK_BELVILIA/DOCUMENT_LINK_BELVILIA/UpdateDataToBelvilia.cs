/*
 * Sets up and runs table-to-table copy jobs from an Excel sheet or a SQL Server query into the
 * database whose connection Load builds from LOGINSQL.BSC. The user picks a source (which fills
 * dtgNguon and the source-column list dt_Dulieu) and a target table (which fills one mapping row
 * per target column in dt_Inport, edited in dtgChon). btnSave stores the job header in
 * HT_UPDATE_DATA and the mappings in HT_UPDATE_DATA_DETAIL. btnInsert replays every stored job in
 * ORDERS order, by hand or from the timer. Load must run first: it sets sConnTo and creates
 * dt_Inport and dt_Dulieu, which the other handlers use without null checks.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using BELVILIA;
using System.Data.OleDb;
using BelviliaCore;
namespace UPDATEDATATOVPARCRM
{
    public partial class UpdateDataToBelvilia : Form
    {
        #region Khai báo biến
        /// <summary>
        /// Shared helper for SQL reads and writes, value conversion and password decryption; every
        /// database call here that is not a raw SqlCommand goes through it.
        /// </summary>
        private BelviliaLib.BelviliaFunction ftn = new BelviliaLib.BelviliaFunction(true);
        private BelviliaCore.BelviliaStr k = new BelviliaStr();
        /// <summary>
        /// Binds a DataTable to a grid; each call here passes the same layout file name,
        /// INPORT.BSC.
        /// </summary>
        private clsFunctionGridEx ftn_g = new clsFunctionGridEx();

        /// <summary>
        /// Source connection string. btnFind_Click sets it to a Jet/Excel string, and the SQL
        /// branch of cboTable_SelectedValueChanged and btnSql2000_Click copy it from
        /// txtStringConnect. The Excel branch of cboTable_SelectedValueChanged reads it, so a sheet
        /// can only be read after a file has been picked.
        /// </summary>
        private string sConn;
        /// <summary>
        /// Target connection string, built once in Load and used for every read and write of the
        /// job tables and the target data.
        /// </summary>
        private string sConnTo = "";
        /// <summary>
        /// Mapping rows bound to dtgChon, one per target column: SOURCE holds the target column
        /// name, DATA the chosen source column, TABLES and COLUMNS an optional lookup table and
        /// column, KEY a flag, and DATATYPE the .NET type name of the target column.
        /// </summary>
        private DataTable dt_Inport;
        /// <summary>
        /// Source column list behind the DATA dropdown of dtgChon: STT is the 1-based column
        /// position and TENCOT the column name.
        /// </summary>
        private DataTable dt_Dulieu;
        #region Khai bao URL
        /// <summary>
        /// Connection settings read line by line from the login file by CreateSQLConnect and turned
        /// into a connection string by ReCreateSQLConnect.
        /// </summary>
        private string sServerName;
        private string sDataBaseName;
        private string sTaikhoan;
        private string sMatkhau;
        private string sKieuKN;
        /// <summary>
        /// Any nonzero value makes ReCreateSQLConnect ignore the other settings and attach the
        /// bundled sample database instead.
        /// </summary>
        private int iMau;
        private string sTaikhoangui;
        /// <summary>
        /// When true, the server name gets the \SQLEXPRESS instance suffix.
        /// </summary>
        private bool iSql;
        #endregion

        /// <summary>
        /// Path of the login file; while it is empty, Load falls back to LOGINSQL.BSC beside the
        /// executable.
        /// </summary>
        private string strSQLFile = "";
        /// <summary>
        /// A_UPDATE_DATA of the job being edited. At zero or below, btnSave_Click inserts a new job
        /// and then stores the new id here, so a second save updates that job. btnNew_Click resets
        /// it to 0.
        /// </summary>
        private int iCommand;
        #endregion

        #region Ham tao
        public UpdateDataToBelvilia()
        {
            InitializeComponent();
        }
        #endregion

        /// <summary>
        /// Builds the target connection, fills the source-kind, target-table and job lists, and
        /// creates the two working tables that later handlers fill.
        /// </summary>
        private void UpdateDataToBelvilia_Load(object sender, EventArgs e)
        {
           
                SqlConnection sqlcon;
                // The open and close only prove the target database is reachable. A failure is
                // shown, but loading goes on with whatever string was built, so the queries below
                // may still fail.
                try
                {
                    if (!ftn.CheckLength(strSQLFile))
                    {
                        strSQLFile = Application.StartupPath.TrimEnd('\\') + "\\LOGINSQL.BSC";
                    }
                    sConnTo = CreateSQLConnect(strSQLFile);
                    sqlcon = new SqlConnection(sConnTo);
                    sqlcon.Open();
                    sqlcon.Close();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
                #region Kiểu dữ liệu nguồn
                // Source kinds. The STT values matter: 1 means Excel and 2 means SQL Server, and
                // handlers compare SelectedValue against 1.
                DataTable dt_kieudl = new DataTable();
                dt_kieudl.Columns.Add(new DataColumn("STT", typeof(int)));
                dt_kieudl.Columns.Add(new DataColumn("TENKIEUDL", typeof(string)));
                DataRow dr = dt_kieudl.NewRow();
                dr[0] = 1;
                dr[1] = "Từ File Excel";
                dt_kieudl.Rows.Add(dr);
                dr = dt_kieudl.NewRow();
                dr[0] = 2;
                dr[1] = "Từ SQLServer";
                dt_kieudl.Rows.Add(dr);
                cboKieuDL.DataSource = dt_kieudl;
                cboKieuDL.ValueMember = "STT";
                cboKieuDL.DisplayMember = "TENKIEUDL";
                // Index 1 is the SQL Server row (STT 2), so the form opens in SQL mode. The Excel
                // panel is also hidden directly so the start state matches that choice.
                cboKieuDL.SelectedIndex = 1;
                pnlExcel.Visible = false;
                #endregion
                // Column order must stay as listed, because cboTableDich_SelectedValueChanged
                // fills rows by index 0 to 5. These tables are created before cboTableDich gets
                // its DataSource, since that binding can raise its SelectedValueChanged handler,
                // which clears and fills them.
                dt_Inport = new DataTable();
                dt_Inport.Columns.Add(new DataColumn("SOURCE", typeof(string)));
                dt_Inport.Columns.Add(new DataColumn("DATA", typeof(string)));
                dt_Inport.Columns.Add(new DataColumn("TABLES", typeof(string)));
                dt_Inport.Columns.Add(new DataColumn("COLUMNS", typeof(string)));
                dt_Inport.Columns.Add(new DataColumn("KEY", typeof(bool)));
                dt_Inport.Columns.Add(new DataColumn("DATATYPE", typeof(string)));
                dt_Dulieu = new DataTable();
                dt_Dulieu.Columns.Add(new DataColumn("STT", typeof(int)));
                dt_Dulieu.Columns.Add(new DataColumn("TENCOT", typeof(string)));
                // Target tables come from sys.tables, so views cannot be chosen as a target;
                // object_id is the value and name is the shown text.
                DataTable dt = ftn.DT_DataTable("SELECT * FROM sys.tables  ORDER BY name", sConnTo);
                cboTableDich.DataSource = dt;
                cboTableDich.ValueMember = "object_id";
                cboTableDich.DisplayMember = "name";
                // Lists stored jobs with an extra DELETES bit, always 0 from the query, which the
                // user ticks in dtgCommand to mark jobs for btnDelete_Click.
                string sSql = "SELECT * ,CONVERT(BIT,0) AS DELETES FROM HT_UPDATE_DATA";
                dt = ftn.DT_DataTable(sSql, sConnTo);
                dtgCommand.DataSource = dt;
        }

        //Tạo kết nối SQL
        private string CreateSQLConnect(string _sysSQLFileName)
        {
            // Reads the login file in fixed line order: server, database, account, encrypted
            // password, connection kind, one more line into a local, sample flag, two more lines
            // into locals, and the SQLEXPRESS flag. Returns "" for an empty path. For a missing
            // file it still builds a string from the current field values.
            string strConn = "";
            try
            {
                // With nothing read, ReCreateSQLConnect sees iMau 0 and a null sKieuKN, so it
                // takes the Integrated Security branch with empty parts: "Server=;Database=;User
                // ID=;Password=;Integrated Security=SSPI".
                if (_sysSQLFileName == null || _sysSQLFileName.Length == 0) return "";
                if (File.Exists(_sysSQLFileName))
                {
                    StreamReader fs = File.OpenText(_sysSQLFileName);
                    try
                    {
                        sServerName = fs.ReadLine();
                        sDataBaseName = fs.ReadLine();
                        sTaikhoan = fs.ReadLine();
                        sMatkhau = "";
                        string sObj = ftn.ObjectToString(fs.ReadLine());
                        // The password stays "" unless the line passes ftn.CheckLength; only then
                        // is it decrypted with the fixed key passed here.
                        if (ftn.CheckLength(sObj))
                            sMatkhau = ftn.Decrypt(sObj, "Belvilia");
                        sKieuKN = fs.ReadLine();
                        string sPost = fs.ReadLine();
                        iMau = ftn.ObjectToInt(fs.ReadLine());
                        string susername = fs.ReadLine();
                        string password = fs.ReadLine();
                        iSql = ftn.ObjectToBool(fs.ReadLine());
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                        fs.Close();
                    }
                }
                // Runs after the read whether or not the file existed or the read failed part way,
                // so fields set before a failed line are still used.
                strConn = ReCreateSQLConnect();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return strConn;
        }
        private string ReCreateSQLConnect()
        {
            // Picks one of five shapes: the sample-database string when iMau is nonzero; otherwise
            // "1" in sKieuKN gives a data source/user id/password string, and any other value
            // gives a Server/Database string with Integrated Security=SSPI. In either case iSql
            // adds \SQLEXPRESS to the server. For example, kind "1", iSql true and server SRV give
            // "data source=SRV\SQLEXPRESS". Any exception leaves the result "".
            string strConn = "";
            try
            {

                if (iMau == 0)
                {
                    if (sKieuKN == "1")
                    {
                        if (iSql)
                        {
                            strConn = "Persist Security Info = True;data source=" + sServerName + "\\SQLEXPRESS";//data source
                            strConn += ";initial catalog=" + sDataBaseName;//tên CSDL
                            strConn += ";user id=" + sTaikhoan;
                            strConn += ";password=" + sMatkhau;
                            strConn += ";";

                        }
                        else
                        {
                            strConn = "Persist Security Info = True;data source=" + sServerName;//data source
                            strConn += ";initial catalog=" + sDataBaseName;//tên CSDL
                            strConn += ";user id=" + sTaikhoan;
                            strConn += ";password=" + sMatkhau;
                            strConn += ";";
                        }
                    }
                    else
                    {
                        if (iSql)
                        {
                            strConn = "Server=" + sServerName + "\\SQLEXPRESS;Database=" + sDataBaseName + ";User ID=" + sTaikhoan + ";Password=" + sMatkhau + ";Integrated Security=SSPI";
                        }
                        else
                        {
                            strConn = "Server=" + sServerName + ";Database=" + sDataBaseName + ";User ID=" + sTaikhoan + ";Password=" + sMatkhau + ";Integrated Security=SSPI";
                        }


                    }
                }
                else
                {
                    // Attaches BELVILIA_CRM_MAU.mdf from the application's DataDirectory on the
                    // local SQLEXPRESS instance as a user instance.
                    strConn = "Data Source=.\\SQLEXPRESS;AttachDbFilename=|DataDirectory|BELVILIA_CRM_MAU.mdf;Integrated Security=True;Connect Timeout=30;User Instance=True";
                }
            }
            catch
            {
            }
            return strConn;
        }



        /// <summary>
        /// Lets the user pick a stored connection from DM_SQLCONNECT, with a CHON bit added for
        /// selection. On OK the picked string goes into txtStringConnect without being tested.
        /// </summary>
        private void btnsConnect_Click(object sender, EventArgs e)
        {
            frmsConnect f = new frmsConnect();
            string sSqlT = "SELECT * ,CONVERT(BIT,0) AS CHON FROM DM_SQLCONNECT";
            DataTable dt = ftn.DT_DataTable(sSqlT, sConnTo);
            f.dt = dt;
            if (f.ShowDialog() == DialogResult.OK)
            {
                txtStringConnect.BelviliaText = f.sConnect;
            }
        }

        /// <summary>
        /// Opening the connection from txtStringConnect checks it. On success, cboTable is filled
        /// with the source database's tables and views merged by UNION and sorted by name. On
        /// failure the message is shown and cboTable keeps its earlier list.
        /// </summary>
        private void btnTestConnect_Click(object sender, EventArgs e)
        {
            try
            {
                SqlConnection sqlcon = new SqlConnection(txtStringConnect.BelviliaText);
                sqlcon.Open();
                sqlcon.Close();
                MessageBox.Show("Kết nối thành công!");
                DataTable dt = ftn.DT_DataTable("SELECT object_id,name FROM sys.tables  UNION (SELECT object_id,name FROM sys.views ) Order by name ", txtStringConnect.BelviliaText);
                cboTable.DataSource = dt;
                cboTable.ValueMember = "object_id";
                cboTable.DisplayMember = "name";

            }
            catch (Exception ex)
            {
                MessageBox.Show("Kết nối thất bại:"+ex.Message);
            }
        }

        /// <summary>
        /// Loads the chosen source table into dtgNguon. The Excel branch reads the sheet through
        /// OleDb with the Jet string in sConn. The SQL branch also writes the query into txtSql,
        /// where btnSave_Click stores it as SQLEXQ, and rebuilds the source column list.
        /// </summary>
        private void cboTable_SelectedValueChanged(object sender, EventArgs e)
        {
            if (ftn.ObjectToInt(cboKieuDL.SelectedValue) == 1)
            {
                // The name is bracketed because sheet names returned by the OleDb schema can hold
                // characters that are not plain identifiers. This branch leaves dt_Dulieu and
                // txtSql untouched; the DATA dropdown gets the sheet's columns only when
                // cboTableDich_SelectedValueChanged rebuilds dt_Dulieu from dtgNguon.
                string sSql = "SELECT * FROM [" + cboTable.BelviliaText + "]";
                DataTable dt = new DataTable();
                OleDbConnection concon;
                concon = new OleDbConnection();
                concon.ConnectionString = sConn;
                concon.Open();
                OleDbCommand cmd = new OleDbCommand(sSql, concon);
                OleDbDataAdapter DataAdapter = new OleDbDataAdapter(cmd);
                DataAdapter.Fill(dt);
                concon.Close();
                ftn_g.FillDataGridEX1Table(dtgNguon, dt, "INPORT.BSC");
            }
            else
            {
                sConn = txtStringConnect.BelviliaText;
                string sSql = "SELECT * FROM " + cboTable.BelviliaText + "";
                DataTable dt = ftn.DT_DataTable(sSql, sConn);
                ftn_g.FillDataGridEX1Table(dtgNguon, dt, "INPORT.BSC");
                txtSql.BelviliaText = sSql;
                // Reads the columns back from the grid's DataSource, which FillDataGridEX1Table
                // bound. A source with columns ID and NAME gives rows (1, ID) and (2, NAME).
                dt_Dulieu.Rows.Clear();
                dt = (DataTable)dtgNguon.DataSource;
                if (dt != null && dt.Columns.Count > 0)
                    for (int i = 0; i < dt.Columns.Count; i++)
                    {
                        DataRow dr = dt_Dulieu.NewRow();
                        dr[0] = i + 1;
                        dr[1] = dt.Columns[i].ColumnName;
                        dt_Dulieu.Rows.Add(dr);
                    }

            }


        }

        /// <summary>
        /// Shows the target table's data and starts a fresh mapping, one dt_Inport row per target
        /// column. All earlier mappings are cleared, so changing the target discards unsaved
        /// choices. The source column list is then rebuilt from whatever dtgNguon shows, so picking
        /// the source first fills the DATA dropdown.
        /// </summary>
        private void cboTableDich_SelectedValueChanged(object sender, EventArgs e)
        {
            string sSql = "SELECT * FROM " + cboTableDich.BelviliaText + "";
            System.Data.DataTable dt = ftn.DT_DataTable(sSql, sConnTo);
            ftn_g.FillDataGridEX1Table(dtgDich, dt, "INPORT.BSC");
            #region Insert du lieu
            dt_Inport.Rows.Clear();
            dt_Dulieu.Rows.Clear();
            sSql = "SELECT * FROM " + cboTableDich.BelviliaText + "";
            dt = ftn.DT_DataTable(sSql, sConnTo);
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                DataRow dr = dt_Inport.NewRow();
                dr[0] = dt.Columns[i].ColumnName;
                dr[1] = "";
                dr[2] = "";
                dr[3] = "";
                dr[4] = false;
                // Stores the .NET type name, such as "System.Int32", as text. btnInsert_Click
                // later compares against these exact strings to choose the parameter type.
                dr[5] = dt.Columns[i].DataType.ToString();
                dt_Inport.Rows.Add(dr);
            }
            dt = (DataTable)dtgNguon.DataSource;
            if (dt != null && dt.Columns.Count > 0)
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    DataRow dr = dt_Dulieu.NewRow();
                    dr[0] = i + 1;
                    dr[1] = dt.Columns[i].ColumnName;
                    dt_Dulieu.Rows.Add(dr);
                }
            dtgChon.DataSource = dt_Inport;
            #region them bang
            // DATA and TABLES are drop-downs defined in dtgChon's stored layout. TABLES lists the
            // target database's tables, which can serve as lookup tables for a mapped column.
            dtgChon.DropDowns["DATA"].DataSource = dt_Dulieu;
            dt = ftn.DT_DataTable("SELECT * FROM sys.tables  ORDER BY name", sConnTo);
            dtgChon.DropDowns["TABLES"].DataSource = dt;
            #endregion
            #endregion
        }

        /// <summary>
        /// On a double-click in the COLUMNS cell of a data row, reads the table named in that row's
        /// TABLES cell just to list its column names. It shows them in frmColumnList, and on OK
        /// writes the returned f.sColumn into the cell. Other cells and header or filter rows do
        /// nothing.
        /// </summary>
        private void dtgChon_DoubleClick(object sender, EventArgs e)
        {
            DataTable dt_cot = new DataTable();
            dt_cot.Columns.Add(new DataColumn("CHON", typeof(bool)));
            dt_cot.Columns.Add(new DataColumn("TENCOT", typeof(string)));
            Janus.Windows.GridEX.GridEXRow dr = dtgChon.CurrentRow;
            if (dr != null && dr.RowType == Janus.Windows.GridEX.RowType.Record)
            {
                if (dtgChon.CurrentColumn != null)
                {
                    if (dtgChon.CurrentColumn.Key == "COLUMNS")
                    {
                        DataTable dt = ftn.DT_DataTable("SELECT * FROM " + dr.Cells["TABLES"].Value.ToString(), sConnTo);
                        if (dt != null)
                        {
                            for (int i = 0; i < dt.Columns.Count; i++)
                            {
                                DataRow newdr = dt_cot.NewRow();
                                newdr[0] = false;
                                newdr[1] = dt.Columns[i].ColumnName;
                                dt_cot.Rows.Add(newdr);

                            }
                            BelviliaFromD.frmColumnList f = new BelviliaFromD.frmColumnList();
                            f.dt_Column = dt_cot;
                            if (f.ShowDialog() == DialogResult.OK)
                            {
                                dr.Cells["COLUMNS"].Value = f.sColumn;

                            }
                        }
                    }


                }
            }
        }

        /// <summary>
        /// Saves the job on screen. A new job (iCommand at zero or below) is inserted, then reread
        /// to learn its id. An existing job has its header updated and all its detail rows
        /// replaced. Detail rows are written only for mapping rows where both SOURCE and DATA are
        /// filled. The job grid is reloaded at the end.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            string sSql = "";
            DataTable dt = new DataTable();
            SqlConnection sqlcon = new SqlConnection(sConnTo);
            sqlcon.Open();
            SqlCommand cmd = new SqlCommand();
            if (iCommand <= 0)
            {
                sSql = "INSERT INTO HT_UPDATE_DATA(ID_COMMAND_SQL,ID_DATATYPE_FROM,SCONNECT_FROM,TABLE_FROM,TABLE_TO,SQLEXQ) VALUES(@ID_COMMAND_SQL,@ID_DATATYPE_FROM,@SCONNECT_FROM,@TABLE_FROM,@TABLE_TO,@SQLEXQ)";
                cmd = new SqlCommand(sSql, sqlcon);
                cmd.Parameters.Add("@ID_COMMAND_SQL", SqlDbType.NVarChar).Value = txtIDCommand.BelviliaText;
                cmd.Parameters.Add("@ID_DATATYPE_FROM", SqlDbType.Int).Value = ftn.ObjectToInt(cboKieuDL.SelectedValue);
                cmd.Parameters.Add("@TABLE_FROM", SqlDbType.NVarChar).Value = cboTable.BelviliaText;
                cmd.Parameters.Add("@TABLE_TO", SqlDbType.NVarChar).Value = cboTableDich.BelviliaText;
                cmd.Parameters.Add("@SCONNECT_FROM", SqlDbType.NVarChar).Value = txtStringConnect.BelviliaText;
                cmd.Parameters.Add("@SQLEXQ", SqlDbType.NVarChar).Value = txtSql.BelviliaText;
                cmd.ExecuteNonQuery();
                // Takes the highest A_UPDATE_DATA among jobs sharing this ID_COMMAND_SQL. With
                // duplicate codes, that is the row just inserted only when new ids are larger than
                // old ones.
                sSql = "SELECT * FROM HT_UPDATE_DATA WHERE ID_COMMAND_SQL=@ID_COMMAND_SQL ORDER BY A_UPDATE_DATA DESC";
                cmd = new SqlCommand(sSql, sqlcon);
                cmd.Parameters.Add("@ID_COMMAND_SQL", SqlDbType.NVarChar).Value = txtIDCommand.BelviliaText;
                dt = new DataTable();
                new SqlDataAdapter(cmd).Fill(dt);
                if (dt != null && dt.Rows.Count > 0)
                {
                    iCommand = ftn.ObjectToInt(dt.Rows[0]["A_UPDATE_DATA"]);
                    sSql = "INSERT INTO HT_UPDATE_DATA_DETAIL(J_UPDATE_DATA,COLUMN_FROM,COLUMN_TO,TABLE_RE,COLUMN_RE,KEYS,DATA_TYPE) VALUES(@J_UPDATE_DATA,@COLUMN_FROM,@COLUMN_TO,@TABLE_RE,@COLUMN_RE,@KEYS,@DATA_TYPE)";
                    dt = (DataTable)dtgChon.DataSource;
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            if (ftn.ObjectToString(dt.Rows[i]["SOURCE"]) != "" && ftn.ObjectToString(dt.Rows[i]["DATA"]) != "")
                            {
                                cmd = new SqlCommand(sSql, sqlcon);
                                cmd.Parameters.Add("@J_UPDATE_DATA", SqlDbType.Int).Value = iCommand;
                                // The names cross over: COLUMN_FROM takes the mapping's DATA (the
                                // source column) and COLUMN_TO its SOURCE (the target column).
                                // btnInsert_Click reads them the same way.
                                cmd.Parameters.Add("@COLUMN_FROM", SqlDbType.NVarChar).Value = ftn.ObjectToString(dt.Rows[i]["DATA"]);
                                cmd.Parameters.Add("@COLUMN_TO", SqlDbType.NVarChar).Value = ftn.ObjectToString(dt.Rows[i]["SOURCE"]);
                                cmd.Parameters.Add("@TABLE_RE", SqlDbType.NVarChar).Value = ftn.ObjectToString(dt.Rows[i]["TABLES"]);
                                cmd.Parameters.Add("@COLUMN_RE", SqlDbType.NVarChar).Value = ftn.ObjectToString(dt.Rows[i]["COLUMNS"]);
                                cmd.Parameters.Add("@KEYS", SqlDbType.Bit).Value = ftn.ObjectToBool(dt.Rows[i]["KEY"]);
                                cmd.Parameters.Add("@DATA_TYPE", SqlDbType.NVarChar).Value = ftn.ObjectToString(dt.Rows[i]["DATATYPE"]);
                                cmd.ExecuteNonQuery();
                            }
                        }

                    }
                }
                sqlcon.Close();
            }
            else
            {
                sSql = "UPDATE HT_UPDATE_DATA SET ID_COMMAND_SQL=@ID_COMMAND_SQL,ID_DATATYPE_FROM=@ID_DATATYPE_FROM,SCONNECT_FROM=@SCONNECT_FROM,TABLE_FROM=@TABLE_FROM,TABLE_TO=@TABLE_TO,SQLEXQ=@SQLEXQ WHERE  A_UPDATE_DATA=@A_UPDATE_DATA";
                cmd = new SqlCommand(sSql, sqlcon);
                cmd.Parameters.Add("@ID_COMMAND_SQL", SqlDbType.NVarChar).Value = txtIDCommand.BelviliaText;
                cmd.Parameters.Add("@ID_DATATYPE_FROM", SqlDbType.Int).Value = ftn.ObjectToInt(cboKieuDL.SelectedValue);
                cmd.Parameters.Add("@TABLE_FROM", SqlDbType.NVarChar).Value = cboTable.BelviliaText;
                cmd.Parameters.Add("@TABLE_TO", SqlDbType.NVarChar).Value = cboTableDich.BelviliaText;
                cmd.Parameters.Add("@SCONNECT_FROM", SqlDbType.NVarChar).Value = txtStringConnect.BelviliaText;
                cmd.Parameters.Add("@SQLEXQ", SqlDbType.NVarChar).Value = txtSql.BelviliaText;
                cmd.Parameters.Add("@A_UPDATE_DATA", SqlDbType.Int).Value = iCommand;
                cmd.ExecuteNonQuery();
                #region Insert
                // Uses ftn on its own connection to delete every existing detail row of this job
                // before re-inserting, so a mapping row cleared on screen disappears from the
                // stored job.
                sSql = "DELETE FROM HT_UPDATE_DATA_DETAIL WHERE J_UPDATE_DATA=" + iCommand;
                ftn.SQL_ExecuteNonQuery(sSql, sConnTo);
                sSql = "INSERT INTO HT_UPDATE_DATA_DETAIL(J_UPDATE_DATA,COLUMN_FROM,COLUMN_TO,TABLE_RE,COLUMN_RE,KEYS,DATA_TYPE) VALUES(@J_UPDATE_DATA,@COLUMN_FROM,@COLUMN_TO,@TABLE_RE,@COLUMN_RE,@KEYS,@DATA_TYPE)";
                dt = (DataTable)dtgChon.DataSource;
                if (dt != null && dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        if (ftn.ObjectToString(dt.Rows[i]["SOURCE"]) != "" && ftn.ObjectToString(dt.Rows[i]["DATA"]) != "")
                        {
                            cmd = new SqlCommand(sSql, sqlcon);
                            cmd.Parameters.Add("@J_UPDATE_DATA", SqlDbType.Int).Value = iCommand;
                            cmd.Parameters.Add("@COLUMN_FROM", SqlDbType.NVarChar).Value = ftn.ObjectToString(dt.Rows[i]["DATA"]);
                            cmd.Parameters.Add("@COLUMN_TO", SqlDbType.NVarChar).Value = ftn.ObjectToString(dt.Rows[i]["SOURCE"]);
                            cmd.Parameters.Add("@TABLE_RE", SqlDbType.NVarChar).Value = ftn.ObjectToString(dt.Rows[i]["TABLES"]);
                            cmd.Parameters.Add("@COLUMN_RE", SqlDbType.NVarChar).Value = ftn.ObjectToString(dt.Rows[i]["COLUMNS"]);
                            cmd.Parameters.Add("@KEYS", SqlDbType.Bit).Value = ftn.ObjectToBool(dt.Rows[i]["KEY"]);
                            cmd.Parameters.Add("@DATA_TYPE", SqlDbType.NVarChar).Value = ftn.ObjectToString(dt.Rows[i]["DATATYPE"]);
                            cmd.ExecuteNonQuery();
                        }
                    }

                }
                sqlcon.Close();
                #endregion
            }
            sSql = "SELECT * ,CONVERT(BIT,0) AS DELETES FROM HT_UPDATE_DATA";
            dt = ftn.DT_DataTable(sSql, sConnTo);
            dtgCommand.DataSource = dt;

        }

        /// <summary>
        /// Sets iCommand to 0 so the next save inserts a new job, and clears the selections and
        /// grids. The connection string and query text boxes keep their contents, so they carry
        /// into the new job.
        /// </summary>
        private void btnNew_Click(object sender, EventArgs e)
        {
            iCommand = 0;
            txtIDCommand.BelviliaText = "";
            cboKieuDL.BelviliaText = "";
            cboTable.BelviliaText = "";
            cboTableDich.BelviliaText = "";
            dtgChon.DataSource = null;
            dtgDich.DataSource = null;
            dtgNguon.DataSource = null;
        }

        /// <summary>
        /// Writes each row's ORDERS value, as edited in dtgCommand, back to HT_UPDATE_DATA by id.
        /// btnInsert_Click runs the jobs in that order.
        /// </summary>
        private void btnOrder_Click(object sender, EventArgs e)
        {
            DataTable dt = (DataTable)dtgCommand.DataSource;
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    string sSql = "UPDATE HT_UPDATE_DATA SET ORDERS = " + ftn.ObjectToInt(dt.Rows[i]["ORDERS"]) + " WHERE A_UPDATE_DATA=" + ftn.ObjectToInt(dt.Rows[i]["A_UPDATE_DATA"]);
                    ftn.SQL_ExecuteNonQuery(sSql, sConnTo);

                }
            }
        }

        /// <summary>
        /// Runs every stored job in ORDERS order. For each job it joins the detail rows into comma
        /// lists, reads the source rows, and sends one parameterised INSERT per source row into
        /// TABLE_TO. A failed row is counted and skipped. After all jobs, one message reports the
        /// count and the last error. Failures outside the per-row try, such as a source that cannot
        /// be opened, escape and end the whole run.
        /// </summary>
        private void btnInsert_Click(object sender, EventArgs e)
        {
            string sSql = "Select * FROM         dbo.HT_UPDATE_DATA ORDER BY ORDERS";
            DataTable dt = ftn.DT_DataTable(sSql, sConnTo);
            if (dt != null && dt.Rows.Count > 0)
            {
                SqlConnection sqlcon = new SqlConnection(sConnTo);
                sqlcon.Open();
                SqlCommand cmd = new SqlCommand();
                int iLoi = 0;
                string sLoi = "";
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    #region Edit SQL
                    string sColumn_From = "";
                    string sColumn_TO = "";
                    string sColumn_TO_KEY = "";
                    string sTableRe = "";
                    string sColumn_RE = "";
                    string sKeys = "";
                    string sDtTypes = "";
                    // The lists are built in detail-row order and later split back by index, so
                    // entry k of every list belongs to the same mapping.
                    sSql = "SELECT * FROM HT_UPDATE_DATA_DETAIL WHERE J_UPDATE_DATA=" + ftn.ObjectToInt(dt.Rows[i]["A_UPDATE_DATA"]) + "";
                    DataTable dt_Detail = ftn.DT_DataTable(sSql, sConnTo);
                    if (dt_Detail != null && dt_Detail.Rows.Count > 0)
                    {
                        for (int j = 0; j < dt_Detail.Rows.Count; j++)
                        {
                            sColumn_From += dt_Detail.Rows[j]["COLUMN_FROM"] + ",";
                            sColumn_TO += dt_Detail.Rows[j]["COLUMN_TO"] + ",";
                            sColumn_TO_KEY += "@" + dt_Detail.Rows[j]["COLUMN_TO"] + ",";
                            sTableRe += dt_Detail.Rows[j]["TABLE_RE"] + ",";
                            sColumn_RE += dt_Detail.Rows[j]["COLUMN_RE"] + ",";
                            sKeys += dt_Detail.Rows[j]["KEYS"] + ",";
                            sDtTypes += dt_Detail.Rows[j]["DATA_TYPE"] + ",";
                        }
                    }
                    // sTableRe and sColumn_RE keep their trailing comma, so their split arrays
                    // have one extra empty entry. The per-column loop is bounded by sTO_EDIT's
                    // length, so the indexes still line up.
                    sColumn_From = sColumn_From.TrimEnd(',');
                    sColumn_TO = sColumn_TO.TrimEnd(',');
                    sKeys = sKeys.TrimEnd(',');
                    sDtTypes = sDtTypes.TrimEnd(',');
                    sColumn_TO_KEY = sColumn_TO_KEY.TrimEnd(',');
                    DataTable dt_insert = new DataTable();
                    // Excel jobs read the whole TABLE_FROM sheet and ignore SQLEXQ. SQL jobs run
                    // the stored SQLEXQ query and ignore TABLE_FROM.
                    if (ftn.ObjectToInt(dt.Rows[i]["ID_DATATYPE_FROM"]) == 1)
                    {
                        sSql = "SELECT * FROM [" + ftn.ObjectToString(dt.Rows[i]["TABLE_FROM"]) + "]";
                        OleDbConnection concon;
                        concon = new OleDbConnection();
                        concon.ConnectionString = ftn.ObjectToString(dt.Rows[i]["SCONNECT_FROM"]);
                        concon.Open();
                        OleDbCommand cmd1 = new OleDbCommand(sSql, concon);
                        OleDbDataAdapter DataAdapter = new OleDbDataAdapter(cmd1);
                        DataAdapter.Fill(dt_insert);
                        concon.Close();
                    }
                    else
                    {
                        // Opening the source first makes an unreachable source throw here, outside
                        // the per-row try.
                        SqlConnection sqlconFrom = new SqlConnection(ftn.ObjectToString(dt.Rows[i]["SCONNECT_FROM"]));
                        sqlconFrom.Open();
                        sSql = ftn.ObjectToString(dt.Rows[i]["SQLEXQ"]);
                        dt_insert = ftn.DT_DataTable(sSql, ftn.ObjectToString(dt.Rows[i]["SCONNECT_FROM"]));
                        sqlconFrom.Close();
                    }
                    if (dt_insert != null && dt_insert.Rows.Count > 0)
                    {
                        // Each parameter is named after its target column. For example, mappings
                        // MA to CODE and LOAI to TYPE_ID give "INSERT INTO T(CODE,TYPE_ID)
                        // VALUES(@CODE,@TYPE_ID)".
                        sSql = "INSERT INTO " + ftn.ObjectToString(dt.Rows[i]["TABLE_TO"]) + "(" + sColumn_TO + ") VALUES(" + sColumn_TO_KEY + ")";
                        for (int g = 0; g < dt_insert.Rows.Count; g++)
                        {
                            try
                            {
                                cmd = new SqlCommand(sSql, sqlcon);
                                string[] sTO_EDIT = sColumn_TO_KEY.Split(',');
                                string[] strDtTypes = sDtTypes.Split(',');
                                string[] strColumnFrom = sColumn_From.Split(',');
                                string[] strTable = sTableRe.Split(',');
                                string[] strColumnRe = sColumn_RE.Split(',');
                                string[] strKeys = sKeys.Split(',');
                                for (int k = 0; k < sTO_EDIT.Length; k++)
                                {
                                    // Only string, Int32, DateTime, Boolean, Double and Decimal
                                    // target types add a parameter. The value is taken from the
                                    // source column named at the same index and converted by ftn.
                                    if (strDtTypes[k] == "System.String")
                                    {
                                        if (strTable[k] == "")
                                        {
                                            cmd.Parameters.Add(sTO_EDIT[k], SqlDbType.NVarChar).Value = ftn.ObjectToString(dt_insert.Rows[g][strColumnFrom[k]]);
                                        }
                                        else
                                        {
                                        }
                                    }
                                    if (strDtTypes[k] == "System.Int32")
                                    {
                                        if (strTable[k] == "")
                                        {
                                            cmd.Parameters.Add(sTO_EDIT[k], SqlDbType.Int).Value = ftn.ObjectToInt(dt_insert.Rows[g][strColumnFrom[k]]);
                                        }
                                        else
                                        {
                                            // Lookup for Int32 targets that name a lookup table:
                                            // find the lookup row whose COLUMN_RE equals the
                                            // source value as text, and store that row's first
                                            // column. For example, LOAI "A" with table DM_LOAI and
                                            // column TEN stores the first column of the DM_LOAI
                                            // row whose TEN is "A", or 0 when no row matches.
                                            string sSqlDmB = "SELECT * FROM " + strTable[k] + " WHERE " + strColumnRe[k] + "=@VALUE";
                                            SqlCommand cmdDmB = new SqlCommand(sSqlDmB, sqlcon);
                                            cmdDmB.Parameters.Add("@VALUE", SqlDbType.NVarChar).Value = ftn.ObjectToString(dt_insert.Rows[g][strColumnFrom[k]]);
                                            DataTable dtSqlDmB = new DataTable();
                                            new SqlDataAdapter(cmdDmB).Fill(dtSqlDmB);
                                            if (dtSqlDmB != null && dtSqlDmB.Rows.Count > 0)
                                                cmd.Parameters.Add(sTO_EDIT[k], SqlDbType.Int).Value = ftn.ObjectToInt(dtSqlDmB.Rows[0][0]);
                                            else
                                                cmd.Parameters.Add(sTO_EDIT[k], SqlDbType.Int).Value = 0;
                                        }
                                    }
                                    if (strDtTypes[k] == "System.DateTime")
                                    {
                                        if (strTable[k] == "")
                                        {
                                            cmd.Parameters.Add(sTO_EDIT[k], SqlDbType.DateTime).Value = ftn.ObjectToDateTime(dt_insert.Rows[g][strColumnFrom[k]]);
                                        }
                                        else
                                        {
                                        }
                                    }
                                    if (strDtTypes[k] == "System.Boolean")
                                    {
                                        if (strTable[k] == "")
                                        {
                                            cmd.Parameters.Add(sTO_EDIT[k], SqlDbType.Bit).Value = ftn.ObjectToBool(dt_insert.Rows[g][strColumnFrom[k]]);
                                        }
                                        else
                                        {
                                        }
                                    }
                                    if (strDtTypes[k] == "System.Double")
                                    {
                                        if (strTable[k] == "")
                                        {
                                            cmd.Parameters.Add(sTO_EDIT[k], SqlDbType.Float).Value = ftn.ObjectToDouble(dt_insert.Rows[g][strColumnFrom[k]]);
                                        }
                                        else
                                        {
                                        }
                                    }
                                    if (strDtTypes[k] == "System.Decimal")
                                    {
                                        if (strTable[k] == "")
                                        {
                                            cmd.Parameters.Add(sTO_EDIT[k], SqlDbType.Decimal).Value = ftn.ObjectToDecimal(dt_insert.Rows[g][strColumnFrom[k]]);
                                        }
                                        else
                                        {
                                        }
                                    }
                                }
                                cmd.ExecuteNonQuery();
                            }
                            catch (Exception ex)
                            {
                                // Only the count and the latest message are kept, so earlier error
                                // texts are lost.
                                iLoi++;
                                sLoi = ex.Message;
                            }
                        }

                    }
                    #endregion
                }
                sqlcon.Close();
                if (iLoi > 0)
                    MessageBox.Show("Cập nhật lỗi " + iLoi + " dòng: " + sLoi);
            }
        }

        /// <summary>
        /// Opens an .xls workbook through the Jet 4.0 provider and lists its sheets and named
        /// ranges (schema rows of type TABLE) in cboTable. The Jet string also goes into
        /// txtStringConnect, so it is saved as SCONNECT_FROM and btnInsert_Click reopens it through
        /// OleDb. Cancelling changes nothing.
        /// </summary>
        private void btnFind_Click(object sender, EventArgs e)
        {
            OleDbConnection concon = new OleDbConnection();
            OpenFileDialog open = new OpenFileDialog();
            if (open.ShowDialog() == DialogResult.OK)
            {
                string sFileName = open.FileName;
                sConn = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + sFileName + ";Extended Properties=Excel 8.0;";
                concon.ConnectionString = sConn;
                concon.Open();
                DataTable dt = concon.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables, new Object[] { null, null, null, "TABLE" });
                // The display and value members are set before DataSource, so the binding, and any
                // selection change it raises, already uses TABLE_NAME.
                cboTable.DisplayMember = "TABLE_NAME";
                cboTable.ValueMember = "TABLE_NAME";
                cboTable.DataSource = dt;
                concon.Close();
                txtFileName.BelviliaText = sFileName;
                txtStringConnect.BelviliaText = sConn;
            }
        }

        /// <summary>
        /// Kind 1 (Excel) shows the file picker panel and hides the connection template and test
        /// buttons, which only serve the SQL source. Any other value does the reverse.
        /// </summary>
        private void cboKieuDL_SelectedValueChanged(object sender, EventArgs e)
        {
            if (ftn.ObjectToInt(cboKieuDL.SelectedValue) == 1)
            {
                pnlExcel.Visible = true;
                btnsConnect.Visible = false;
                btnTestConnect.Visible = false;
            }
            else
            {
                pnlExcel.Visible = false;
                btnsConnect.Visible = true;
                btnTestConnect.Visible = true;
            }
        }

        /// <summary>
        /// Deletes each job ticked in the DELETES column, detail rows first and then the header,
        /// each by id through ftn. Then it reloads the job grid. Nothing happens when the grid is
        /// empty.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            DataTable dt = (DataTable)dtgCommand.DataSource;
            string sSql = "";
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (ftn.ObjectToInt(dt.Rows[i]["DELETES"]) == 1)
                    {
                        sSql = "DELETE FROM HT_UPDATE_DATA_DETAIL WHERE J_UPDATE_DATA=" + ftn.ObjectToInt(dt.Rows[i]["A_UPDATE_DATA"]);
                        ftn.SQL_ExecuteNonQuery(sSql, sConnTo);
                        sSql = "DELETE FROM HT_UPDATE_DATA WHERE A_UPDATE_DATA=" + ftn.ObjectToInt(dt.Rows[i]["A_UPDATE_DATA"]);
                        ftn.SQL_ExecuteNonQuery(sSql, sConnTo);
                    }
                }
                sSql = "SELECT * ,CONVERT(BIT,0) AS DELETES FROM HT_UPDATE_DATA";
                dt = ftn.DT_DataTable(sSql, sConnTo);
                dtgCommand.DataSource = dt;
            }
        }

        private void dtgCommand_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Checking starts the timer and blocks the manual run button. It resets the period to 5
        /// minutes (5 × 60000 = 300000 ms), replacing the designer's 5000 ms and any value typed
        /// earlier. Unchecking stops the timer and re-enables the button.
        /// </summary>
        private void chAuto_CheckedChanged(object sender, EventArgs e)
        {
            if (chAuto.Checked)
            {
                btnInsert.Enabled = false;
                chUpdate.Enabled = true;
                txtNumberTime.Text = "5";
                chUpdate.Interval = 300000;
            }
            else
            {
                btnInsert.Enabled = true;
                chUpdate.Enabled = false;
            }
        }

        /// <summary>
        /// The timer is stopped during the run because btnInsert_Click can show a modal message
        /// box, whose message loop would otherwise let further ticks start runs inside this one. If
        /// the run throws, the restart line is not reached and the timer stays off.
        /// </summary>
        private void chUpdate_Tick(object sender, EventArgs e)
        {
            chUpdate.Enabled = false;
            btnInsert_Click(sender, e);
            chUpdate.Enabled = true;
        }

        /// <summary>
        /// Converts minutes to milliseconds, for example 10 gives 600000. Zero, negative or
        /// unreadable input leaves the interval unchanged.
        /// </summary>
        private void txtNumberTime_Validated(object sender, EventArgs e)
        {
            int iNumberTime = ftn.ObjectToInt(txtNumberTime.Text);
            if (iNumberTime > 0)
                chUpdate.Interval = iNumberTime * 60000;
        }

        /// <summary>
        /// Runs the free-form query in txtSql against the connection in txtStringConnect, shows the
        /// result in dtgNguon and rebuilds the source column list. This lets the user refine the
        /// query that btnSave_Click stores as SQLEXQ.
        /// </summary>
        private void btnSql2000_Click(object sender, EventArgs e)
        {
            sConn = txtStringConnect.BelviliaText;
            string sSql = txtSql.BelviliaText;
            DataTable dt = ftn.DT_DataTable(sSql, sConn);
            ftn_g.FillDataGridEX1Table(dtgNguon, dt, "INPORT.BSC");
            dt_Dulieu.Rows.Clear();
            dt = (DataTable)dtgNguon.DataSource;
            if (dt != null && dt.Columns.Count > 0)
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    DataRow dr = dt_Dulieu.NewRow();
                    dr[0] = i + 1;
                    dr[1] = dt.Columns[i].ColumnName;
                    dt_Dulieu.Rows.Add(dr);
                }

        }

        /// <summary>
        /// Exports the rows of dtgNguon (the exporter's grid, set in InitializeComponent) to
        /// HopDong\THONGKE.xls under the startup folder, then opens the file with its associated
        /// program.
        /// </summary>
        private void btnHelp_Click(object sender, EventArgs e)
        {
            try
            {
                string sPath = Application.StartupPath + "\\HopDong\\";
                if (!Directory.Exists(sPath))
                {
                    Directory.CreateDirectory(sPath);
                }
                sPath += "THONGKE.xls";
                // The old file is deleted because FileMode.CreateNew throws when the file already
                // exists.
                if (File.Exists(sPath))
                {
                    File.Delete(sPath);
                }
                FileStream fs = new FileStream(sPath, FileMode.CreateNew, FileAccess.Write);
                gridEXExcel.Export(fs);
                fs.Close();
                if (File.Exists(sPath))
                {
                    System.Diagnostics.Process.Start(sPath);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                // After the message, the exception is rethrown and leaves the click handler.
                throw;
            }
        }
    }

}
