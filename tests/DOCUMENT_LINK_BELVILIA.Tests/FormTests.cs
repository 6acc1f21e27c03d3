/*
 * Drives the UpdateDataToBelvilia form end to end against a local SQL server process. StartServer
 * launches the server DLL with the account from LOGINSQL.BSC, waits for port 1433, and creates the
 * NGUON source data and the CRM lookup and customer tables once for the whole fixture. Each test
 * then gets a new form over CRM tables emptied by OpenForm, works its controls found by name, and
 * lets Modal answer the message boxes and dialogs those actions open. Results are read from the
 * grids' DataTables, from private form fields by reflection and from SQL on CRM. PrepareSqlCommand
 * is the shared setup most command tests build on.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BelviliaControls;
using BelviliaLib;
using NUnit.Framework;
using UPDATEDATATOVPARCRM;

namespace DOCUMENT_LINK_BELVILIA.Tests
{
    // Every job of the form, through the form, against the SQL Server stand-in that the fixture starts.
    [TestFixture]
    public class FormTests
    {
        const string WrongPassword = "a8DPNiDVbm5OUT8yxhtutg=="; // "sai-mat-khau" encrypted with key "Belvilia"
        /// <summary>
        /// The test assembly's base directory: LOGINSQL.BSC, KhachHang.xls, BELVILIA_CRM.sql and
        /// the HopDong export folder are all looked up here.
        /// </summary>
        static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
        static readonly string Xls = Path.Combine(Bin, "KhachHang.xls");
        /// <summary>
        /// KHACH_HANG's columns in creation order, so Array.IndexOf gives a target column's row in
        /// dtgChon, which has one row per target column in this order; for example "DIEM" is row 6
        /// and "J_NHOM" is row 3.
        /// </summary>
        static readonly string[] Target = { "A_KHACH_HANG", "MA", "TEN", "J_NHOM", "NGAY", "ACTIVE", "DIEM", "TIEN" };
        readonly BelviliaFunction ftn = new BelviliaFunction(true);
        Process server;
        string crm, nguon;
        UpdateDataToBelvilia form;

        [OneTimeSetUp]
        public void StartServer()
        {
            // Line index 2 of the login file is the user id and index 3 the password encrypted
            // with key "Belvilia"; the other lines are not read here.
            string[] login = File.ReadAllLines(Path.Combine(Bin, "LOGINSQL.BSC"));
            string password = ftn.Decrypt(login[3], "Belvilia");
            // A new folder named with a GUID gives each run its own empty data folder for the
            // server.
            string data = Path.Combine(Path.GetTempPath(), "belvilia-tests-" + Guid.NewGuid().ToString("N"));
            // The server DLL is reached by climbing five folders up from this bin folder, so it
            // depends on the bin/Debug output layout of both projects.
            string dll = Path.GetFullPath(Path.Combine(Bin, "../../../../../stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll"));
            // Arguments in the order the server reads them: port, data folder, user, plain
            // password, database name and the script path; the tables that OpenForm clears are not
            // created in this method.
            server = Process.Start(new ProcessStartInfo("dotnet", string.Format("\"{0}\" 1433 \"{1}\" {2} \"{3}\" BELVILIA_CRM \"{4}\"",
                dll, data, login[2], password, Path.Combine(Bin, "BELVILIA_CRM.sql"))) { UseShellExecute = false });
            for (int i = 0; i < 100; i++)
                try { new TcpClient("127.0.0.1", 1433).Close(); break; } catch (SocketException) { Thread.Sleep(200); }
            // Both connection strings use the same account and differ only in initial catalog, so
            // NGUON is a second database on the same server.
            string account = ";user id=" + login[2] + ";password=" + password + ";";
            crm = "data source=localhost;initial catalog=BELVILIA_CRM" + account;
            nguon = "data source=localhost;initial catalog=NGUON" + account;
            // Two source customers cover every column type the mapping tests check (string,
            // datetime, bit, float, decimal); the view exposes only MA and TEN, so the form must
            // list views as well as tables.
            ftn.SQL_ExecuteNonQuery("CREATE TABLE KH_NGUON(MA NVARCHAR(20), TEN NVARCHAR(100), NHOM NVARCHAR(20), NGAY DATETIME, ACTIVE BIT, DIEM FLOAT, TIEN DECIMAL(18,2));"
                + "INSERT INTO KH_NGUON VALUES('KH01','An','VIP','2024-01-15 08:30:00',1,7.5,1200.5);"
                + "INSERT INTO KH_NGUON VALUES('KH02','Bình','KHAC','2024-02-01',0,3.25,99.99);"
                + "CREATE VIEW V_KH_NGUON AS SELECT MA, TEN FROM KH_NGUON;", nguon);
            // DM_NHOM's identities give THUONG = 1 and VIP = 2, so KH01's NHOM 'VIP' looks up to
            // J_NHOM 2, while KH02's 'KHAC' has no match and ends as 0 in
            // Run_CopiesRowsByOrderThroughMapping; MA is UNIQUE, so running the same commands
            // twice fails.
            ftn.SQL_ExecuteNonQuery("CREATE TABLE DM_NHOM(A_NHOM INT IDENTITY(1,1) PRIMARY KEY, MA_NHOM NVARCHAR(20));"
                + "INSERT INTO DM_NHOM(MA_NHOM) VALUES('THUONG');INSERT INTO DM_NHOM(MA_NHOM) VALUES('VIP');"
                + "CREATE TABLE KHACH_HANG(A_KHACH_HANG INT IDENTITY(1,1) PRIMARY KEY, MA NVARCHAR(20) UNIQUE, TEN NVARCHAR(100), J_NHOM INT,"
                + " NGAY DATETIME, ACTIVE BIT, DIEM FLOAT, TIEN DECIMAL(18,2));", crm);
        }

        [OneTimeTearDown]
        public void StopServer()
        {
            // Kills the one process the fixture started; the temporary data folder is not touched.
            server.Kill();
        }

        [SetUp]
        public void OpenForm()
        {
            // Empties commands, their details, copied customers and saved connections before the
            // form is built; DM_NHOM and the NGUON data stay, since no test writes them.
            ftn.SQL_ExecuteNonQuery("DELETE FROM HT_UPDATE_DATA;DELETE FROM HT_UPDATE_DATA_DETAIL;DELETE FROM KHACH_HANG;DELETE FROM DM_SQLCONNECT;", crm);
            form = new UpdateDataToBelvilia();
        }

        [TearDown]
        public void CloseForm()
        {
            form.Dispose();
        }

        [Test]
        public void Start_ListsCrmTablesAndCommands()
        {
            // Inserted before Show, because the command list is read when the form is shown.
            ftn.SQL_ExecuteNonQuery("INSERT INTO HT_UPDATE_DATA(ID_COMMAND_SQL) VALUES('L1')", crm);
            Show();
            DataTable tables = (DataTable)Ctl<VparlblComboBox>("cboTableDich").DataSource;
            // A superset, because the CRM database also holds KHACH_HANG, DM_NHOM and the script's
            // own tables.
            Assert.That(Values(tables, "name"), Is.SupersetOf(new[] { "DM_SQLCONNECT", "HT_UPDATE_DATA", "HT_UPDATE_DATA_DETAIL" }));
            // The default source kind is 2, the value SaveCommand_InsertsThenUpdates finds stored
            // as ID_DATATYPE_FROM for a SQL source.
            Assert.That(Ctl<VparlblComboBox>("cboKieuDL").SelectedValue, Is.EqualTo(2));
            DataTable commands = Grid("dtgCommand");
            Assert.That(commands.Rows[0]["ID_COMMAND_SQL"], Is.EqualTo("L1"));
            // DELETES being bool is what lets Delete_RemovesTickedCommandsAndDetails tick a
            // command by writing true.
            Assert.That(commands.Columns["DELETES"].DataType, Is.EqualTo(typeof(bool)));
        }

        [Test]
        public void Start_WrongPasswordShowsLoginError()
        {
            string[] login = File.ReadAllLines(Path.Combine(Bin, "LOGINSQL.BSC"));
            // Checks the constant first, so a failure here points at the encryption rather than at
            // the form.
            Assert.That(ftn.Decrypt(WrongPassword, "Belvilia"), Is.EqualTo("sai-mat-khau"));
            login[3] = WrongPassword;
            string file = Path.GetTempFileName();
            File.WriteAllLines(file, login);
            // The form reads its login file through the private field strSQLFile; pointing it at
            // the edited copy before Show makes the form log in with the wrong password, and the
            // server's login error reaches a message box.
            typeof(UpdateDataToBelvilia).GetField("strSQLFile", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, file);
            Assert.That(Modal(form.Show), Has.Some.Contains("Login failed for user '" + login[2] + "'"));
        }

        [Test]
        public void SourceKind_ExcelShowsFilePanel()
        {
            Show();
            Choose(Ctl<VparlblComboBox>("cboKieuDL"), "Từ File Excel");
            // The Excel kind shows the file panel and hides both connection buttons; choosing the
            // SQL kind again reverses all three.
            Assert.That(new[] { Ctl<Panel>("pnlExcel").Visible, Ctl<Button>("btnsConnect").Visible, Ctl<Button>("btnTestConnect").Visible }, Is.EqualTo(new[] { true, false, false }));
            Choose(Ctl<VparlblComboBox>("cboKieuDL"), "Từ SQLServer");
            Assert.That(new[] { Ctl<Panel>("pnlExcel").Visible, Ctl<Button>("btnsConnect").Visible, Ctl<Button>("btnTestConnect").Visible }, Is.EqualTo(new[] { false, true, true }));
        }

        [Test]
        public void TestConnect_ListsSourceTablesAndViewsOrSaysWhy()
        {
            Show();
            Ctl<VparlblEditBox>("txtStringConnect").BelviliaText = nguon;
            // A successful test also fills cboTable with the source's tables and views, exactly
            // the two the fixture created.
            Assert.That(Modal(Ctl<Button>("btnTestConnect").PerformClick), Is.EqualTo(new[] { "Kết nối thành công!" }));
            DataTable tables = (DataTable)Ctl<VparlblComboBox>("cboTable").DataSource;
            Assert.That(Values(tables, "name"), Is.EqualTo(new[] { "KH_NGUON", "V_KH_NGUON" }));
            // Putting "x" in front of the password makes it wrong; the single message keeps the
            // form's prefix followed by the server's login error.
            Ctl<VparlblEditBox>("txtStringConnect").BelviliaText = nguon.Replace("password=", "password=x");
            Assert.That(Modal(Ctl<Button>("btnTestConnect").PerformClick), Has.One.StartsWith("Kết nối thất bại:").And.Contains("Login failed"));
        }

        [Test]
        public void SourceTable_ShowsRowsQueryAndColumns()
        {
            Show();
            ConnectSource();
            // Picking a source table fills dtgNguon with all its rows, writes SELECT * into txtSql
            // and lists the object's columns under TENCOT in the private dt_Dulieu, here the
            // view's two columns.
            Choose(Ctl<VparlblComboBox>("cboTable"), "V_KH_NGUON");
            Assert.That(Grid("dtgNguon").Rows.Count, Is.EqualTo(2));
            Assert.That(Ctl<VparlblEditBox>("txtSql").BelviliaText, Is.EqualTo("SELECT * FROM V_KH_NGUON"));
            Assert.That(Values((DataTable)Field("dt_Dulieu"), "TENCOT"), Is.EqualTo(new[] { "MA", "TEN" }));
        }

        [Test]
        public void SourceQuery_RunsTypedQuery()
        {
            Show();
            // Only An has DIEM above 5 (7.5 against 3.25); dt_Dulieu then follows the query's
            // columns, not the table's.
            SourceQuery("SELECT TEN, DIEM FROM KH_NGUON WHERE DIEM > 5");
            Assert.That(Grid("dtgNguon").Rows[0]["TEN"], Is.EqualTo("An"));
            Assert.That(Values((DataTable)Field("dt_Dulieu"), "TENCOT"), Is.EqualTo(new[] { "TEN", "DIEM" }));
        }

        [Test]
        public void TargetTable_OneMappingRowPerColumnWithType()
        {
            PrepareSqlCommand("T1", "SELECT * FROM KH_NGUON");
            DataTable map = Grid("dtgChon");
            // The mapping grid has one row per KHACH_HANG column with its .NET type name; J_NHOM
            // shows NHOM because PrepareSqlCommand mapped it so.
            Assert.That(map.Rows.Cast<DataRow>().Select(r => r["SOURCE"] + ":" + r["DATATYPE"]), Is.EqualTo(new[] { "A_KHACH_HANG:System.Int32",
                "MA:System.String", "TEN:System.String", "J_NHOM:System.Int32", "NGAY:System.DateTime", "ACTIVE:System.Boolean", "DIEM:System.Double", "TIEN:System.Decimal" }));
            Assert.That(map.Select("SOURCE='J_NHOM'")[0]["DATA"], Is.EqualTo("NHOM"));
            Assert.That(Grid("dtgDich").Columns.Count, Is.EqualTo(8));
            DataGridViewComboBoxCell data = (DataGridViewComboBoxCell)Ctl<BelviliaGridEX>("dtgChon").Rows[1].Cells["DATA"];
            // The DATA drop-down offers the source query's column names: SELECT * on KH_NGUON
            // gives 7, NHOM among them.
            Assert.That(Values((DataTable)data.DataSource, "TENCOT"), Has.Member("NHOM").And.Exactly(7).Items);
        }

        [Test]
        public void LookupColumn_DoubleClickPicksColumn()
        {
            PrepareSqlCommand("T1", "SELECT * FROM KH_NGUON");
            BelviliaGridEX grid = Ctl<BelviliaGridEX>("dtgChon");
            // Row 3 is J_NHOM; making its COLUMNS cell current and starting an edit sets the grid
            // up as the double-click's first click would.
            grid.CurrentCell = grid.Rows[3].Cells["COLUMNS"];
            grid.BeginEdit(false); // the double-click's first click
            // OnDoubleClick is protected, so it is raised by reflection; the dialog it opens lists
            // columns under TENCOT, and Tick picks A_NHOM there.
            Modal(() => typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { EventArgs.Empty }),
                Tick("TENCOT", "A_NHOM"));
            Assert.That(Grid("dtgChon").Rows[3]["COLUMNS"], Is.EqualTo("A_NHOM"));
        }

        [Test]
        public void SaveCommand_InsertsThenUpdates()
        {
            PrepareSqlCommand("T1", "SELECT * FROM KH_NGUON");
            Ctl<Button>("btnSave").PerformClick();
            DataTable saved = Crm("SELECT * FROM HT_UPDATE_DATA");
            Assert.That(saved.Rows[0]["TABLE_TO"] + "|" + saved.Rows[0]["TABLE_FROM"] + "|" + saved.Rows[0]["ID_DATATYPE_FROM"], Is.EqualTo("KHACH_HANG|KH_NGUON|2"));
            // 8 target columns but 7 detail rows: A_KHACH_HANG has no source column mapped and
            // gets no detail.
            Assert.That(Crm("SELECT * FROM HT_UPDATE_DATA_DETAIL").Rows.Count, Is.EqualTo(7));
            Assert.That(Grid("dtgCommand").Rows.Count, Is.EqualTo(1));
            // Clearing DATA on row 7 (TIEN) unmaps one column, so the second save must leave 6
            // details.
            Edit("dtgChon", 7, "DATA", "");
            Ctl<VparlblEditBox>("txtIDCommand").BelviliaText = "T1b";
            Ctl<VparlblEditBox>("txtSql").BelviliaText = "SELECT MA FROM KH_NGUON";
            // The form still holds the saved command's key, so this save updates the one
            // HT_UPDATE_DATA row, with new ID and query, instead of inserting a second.
            Ctl<Button>("btnSave").PerformClick();
            saved = Crm("SELECT * FROM HT_UPDATE_DATA");
            Assert.That(Values(saved, "ID_COMMAND_SQL").Concat(Values(saved, "SQLEXQ")), Is.EqualTo(new[] { "T1b", "SELECT MA FROM KH_NGUON" }));
            Assert.That(Crm("SELECT COLUMN_TO FROM HT_UPDATE_DATA_DETAIL WHERE J_UPDATE_DATA=" + saved.Rows[0]["A_UPDATE_DATA"]).Rows.Count, Is.EqualTo(6));
            // A new command under the same ID gets its own details.
            form.Dispose();
            // A new form starts with iCommand 0, so this save inserts a second command even though
            // its ID T1b already exists, and iCommand then holds the new key.
            form = new UpdateDataToBelvilia();
            PrepareSqlCommand("T1b", "SELECT * FROM KH_NGUON");
            Ctl<Button>("btnSave").PerformClick();
            Assert.That(Crm("SELECT * FROM HT_UPDATE_DATA_DETAIL WHERE J_UPDATE_DATA=" + Field("iCommand")).Rows.Count, Is.EqualTo(7));
        }

        [Test]
        public void NewCommand_ClearsFieldsAndGrids()
        {
            PrepareSqlCommand("T1", "SELECT * FROM KH_NGUON");
            Ctl<Button>("btnNew").PerformClick();
            // Each named control is a composite whose first child carries the text, so that child
            // is the one read.
            Assert.That(new[] { "txtIDCommand", "cboKieuDL", "cboTable", "cboTableDich" }.Select(c => form.Controls.Find(c, true)[0].Controls[0].Text), Is.All.Empty);
            Assert.That(new[] { "dtgChon", "dtgNguon", "dtgDich" }.Select(Grid), Is.All.Null);
            // iCommand back at 0 makes the next save an insert.
            Assert.That(Field("iCommand"), Is.EqualTo(0));
        }

        [Test]
        public void SaveOrder_WritesTypedOrders()
        {
            ftn.SQL_ExecuteNonQuery("INSERT INTO HT_UPDATE_DATA(ID_COMMAND_SQL) VALUES('A');INSERT INTO HT_UPDATE_DATA(ID_COMMAND_SQL) VALUES('B')", crm);
            Show();
            // Orders are set against insertion order, so reading back by ORDERS gives B before A
            // only if btnOrder wrote both values.
            Edit("dtgCommand", 0, "ORDERS", 2);
            Edit("dtgCommand", 1, "ORDERS", 1);
            Ctl<Button>("btnOrder").PerformClick();
            Assert.That(Values(Crm("SELECT ID_COMMAND_SQL FROM HT_UPDATE_DATA ORDER BY ORDERS"), "ID_COMMAND_SQL"), Is.EqualTo(new[] { "B", "A" }));
        }

        [Test]
        public void Delete_RemovesTickedCommandsAndDetails()
        {
            // INSERT ... SELECT gives each command one detail row, 2 in all; deleting ticked A
            // must leave B's single detail.
            ftn.SQL_ExecuteNonQuery("INSERT INTO HT_UPDATE_DATA(ID_COMMAND_SQL) VALUES('A');INSERT INTO HT_UPDATE_DATA(ID_COMMAND_SQL) VALUES('B');"
                + "INSERT INTO HT_UPDATE_DATA_DETAIL(J_UPDATE_DATA) SELECT A_UPDATE_DATA FROM HT_UPDATE_DATA", crm);
            Show();
            Edit("dtgCommand", 0, "DELETES", true);
            Ctl<Button>("btnDelete").PerformClick();
            Assert.That(Values(Grid("dtgCommand"), "ID_COMMAND_SQL"), Is.EqualTo(new[] { "B" }));
            Assert.That(Crm("SELECT * FROM HT_UPDATE_DATA_DETAIL").Rows.Count, Is.EqualTo(1));
        }

        [Test]
        public void Run_CopiesRowsByOrderThroughMapping()
        {
            PrepareSqlCommand("T1", "SELECT * FROM KH_NGUON WHERE MA='KH01'");
            Ctl<Button>("btnSave").PerformClick();
            form.Dispose();
            // A new form, so T2 is inserted as a second command rather than overwriting T1.
            form = new UpdateDataToBelvilia();
            PrepareSqlCommand("T2", "SELECT * FROM KH_NGUON WHERE MA='KH02'");
            Ctl<Button>("btnSave").PerformClick();
            // Reverses the run order: with keys 5 and 6, T1 gets 3-5+5 = 3 and T2 gets 3-6+5 = 2,
            // so T2 runs first and KH02 receives the lower A_KHACH_HANG.
            ftn.SQL_ExecuteNonQuery("UPDATE HT_UPDATE_DATA SET ORDERS = 3 - A_UPDATE_DATA + (SELECT MIN(A_UPDATE_DATA) FROM HT_UPDATE_DATA)", crm);
            // A clean run shows no message box at all.
            Assert.That(Modal(Ctl<Button>("btnInsert").PerformClick), Is.Empty);
            DataTable rows = Crm("SELECT * FROM KHACH_HANG ORDER BY A_KHACH_HANG");
            // Skip(1) drops the identity; J_NHOM is 0 for KH02 and 2 for KH01 through the DM_NHOM
            // lookup, and dates are built with DateTime so they print in the same culture as the
            // values read back.
            Assert.That(rows.Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray.Skip(1))), Is.EqualTo(new[] {
                "KH02|Bình|0|" + new DateTime(2024, 2, 1) + "|False|3.25|99.9900",
                "KH01|An|2|" + new DateTime(2024, 1, 15, 8, 30, 0) + "|True|7.5|1200.5000" }));
            // Run again: both rows break the unique MA, and the user is told.
            Assert.That(Modal(Ctl<Button>("btnInsert").PerformClick), Has.One.StartsWith("Cập nhật lỗi 2 dòng: "));
        }

        [Test]
        public void AutoRun_TimerRunsCommands()
        {
            PrepareSqlCommand("T1", "SELECT * FROM KH_NGUON");
            Ctl<Button>("btnSave").PerformClick();
            System.Windows.Forms.Timer timer = (System.Windows.Forms.Timer)Field("chUpdate");
            Ctl<CheckBox>("chAuto").Checked = true;
            // Ticking chAuto disables manual runs and starts chUpdate at 300000 ms, 5 minutes in
            // the unit the next step shows.
            Assert.That(new object[] { Ctl<Button>("btnInsert").Enabled, timer.Enabled, timer.Interval }, Is.EqualTo(new object[] { false, true, 300000 }));
            Action validated = () => typeof(Control).GetMethod("OnValidated", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Ctl<TextBox>("txtNumberTime"), new object[] { EventArgs.Empty });
            Ctl<TextBox>("txtNumberTime").Text = "2";
            validated();
            // The value is in minutes: "2" gives 2 × 60000 = 120000 ms.
            Assert.That(timer.Interval, Is.EqualTo(120000));
            Ctl<TextBox>("txtNumberTime").Text = "";
            validated();
            // Empty text is not taken as a value; the interval stays at 120000.
            Assert.That(timer.Interval, Is.EqualTo(120000));
            // OnTick is raised by reflection, so the commands run at once instead of after the
            // interval; both KH_NGUON rows are then in KHACH_HANG.
            typeof(System.Windows.Forms.Timer).GetMethod("OnTick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(timer, new object[] { EventArgs.Empty });
            Assert.That(Crm("SELECT * FROM KHACH_HANG").Rows.Count, Is.EqualTo(2));
            Ctl<CheckBox>("chAuto").Checked = false;
            Assert.That(new[] { Ctl<Button>("btnInsert").Enabled, timer.Enabled }, Is.EqualTo(new[] { true, false }));
        }

        [Test]
        public void SavedConnection_FillsConnectionString()
        {
            ftn.SQL_ExecuteNonQuery("INSERT INTO DM_SQLCONNECT(SCONNECT) VALUES('Server=a');INSERT INTO DM_SQLCONNECT(SCONNECT) VALUES('Server=b')", crm);
            Show();
            // btnsConnect lists saved connections by SCONNECT; ticking Server=b and confirming
            // copies it into the connection box.
            Modal(Ctl<Button>("btnsConnect").PerformClick, Tick("SCONNECT", "Server=b"));
            Assert.That(Ctl<VparlblEditBox>("txtStringConnect").BelviliaText, Is.EqualTo("Server=b"));
        }

        [Test]
        public void Export_WritesSourceRowsToThongKe()
        {
            Show();
            SourceQuery("SELECT MA, TEN FROM KH_NGUON");
            // The click writes the export and then ends in a Win32Exception, so the test expects
            // the throw and afterwards reads the file it wrote.
            Assert.That(() => { Modal(Ctl<Button>("btnHelp").PerformClick); }, Throws.InstanceOf<System.ComponentModel.Win32Exception>()); // Mono opens no file (FACTS)
            string xml = File.ReadAllText(Path.Combine(Bin, "HopDong", "THONGKE.xls"));
            // The file is XML Spreadsheet text: the header caption MA is a String cell and the
            // source value Bình appears as cell text.
            Assert.That(xml, Does.Contain("<Data ss:Type=\"String\">MA</Data>").And.Contains(">Bình<"));
        }

        [Test]
        public void ExcelFile_DialogFillsFileConnectionAndSheets()
        {
            OpenExcel();
            Assert.That(Ctl<VparlblEditBox>("txtFileName").BelviliaText, Is.EqualTo(Xls));
            Assert.That(Ctl<VparlblEditBox>("txtStringConnect").BelviliaText, Does.Contain("Data Source=" + Xls + ";"));
            DataTable sheets = (DataTable)Ctl<VparlblComboBox>("cboTable").DataSource;
            // Worksheets are listed by their OLE DB names, which end in "$".
            Assert.That(Values(sheets, "TABLE_NAME"), Is.EqualTo(new[] { "KhachHang$", "Trong$" }));
        }

        [Test]
        public void ExcelSheet_ShowsRowsAndOffersColumns()
        {
            OpenExcel();
            Choose(Ctl<VparlblComboBox>("cboTable"), "Trong$");
            // Choosing another sheet first checks that the grid shows the rows of the sheet picked
            // last.
            Choose(Ctl<VparlblComboBox>("cboTable"), "KhachHang$");
            Assert.That(Grid("dtgNguon").Rows.Cast<DataRow>().Select(r => r["TEN"] + ":" + r["DIEM"]), Is.EqualTo(new[] { "Cúc:8.5", "Dũng:6" }));
            Choose(Ctl<VparlblComboBox>("cboTableDich"), "KHACH_HANG");
            // After the target is chosen, dt_Dulieu offers the sheet's four columns for mapping.
            Assert.That(Values((DataTable)Field("dt_Dulieu"), "TENCOT"), Is.EqualTo(new[] { "MA", "TEN", "NHOM", "DIEM" }));
        }

        [Test]
        public void ExcelCommand_RunsIntoCrm()
        {
            OpenExcel();
            Choose(Ctl<VparlblComboBox>("cboTableDich"), "KHACH_HANG");
            Ctl<VparlblEditBox>("txtIDCommand").BelviliaText = "EXCEL";
            foreach (string column in new[] { "MA", "TEN", "DIEM" }) Edit("dtgChon", Array.IndexOf(Target, column), "DATA", column);
            // Row 3 is J_NHOM, mapped from the sheet's NHOM through DM_NHOM.MA_NHOM; the expected
            // 2 and 1 mean EX01 matched VIP and EX02 matched THUONG.
            Edit("dtgChon", 3, "DATA", "NHOM");
            Edit("dtgChon", 3, "TABLES", "DM_NHOM");
            Edit("dtgChon", 3, "COLUMNS", "MA_NHOM");
            Ctl<Button>("btnSave").PerformClick();
            Ctl<Button>("btnInsert").PerformClick();
            Assert.That(Crm("SELECT MA, TEN, J_NHOM, DIEM FROM KHACH_HANG ORDER BY MA").Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)),
                Is.EqualTo(new[] { "EX01|Cúc|2|8.5", "EX02|Dũng|1|6" }));
        }

        #region Helpers
        /// <summary>
        /// Searches all nested controls; an unknown name throws on [0], and a control of another
        /// type fails the cast.
        /// </summary>
        T Ctl<T>(string name) where T : Control { return (T)form.Controls.Find(name, true)[0]; }
        /// <summary>
        /// Reads a private instance field of the current form; a wrong name throws because GetField
        /// returns null.
        /// </summary>
        object Field(string name) { return typeof(UpdateDataToBelvilia).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form); }
        DataTable Grid(string name) { return (DataTable)Ctl<BelviliaGridEX>(name).DataSource; }
        /// <summary>
        /// Queries CRM through the test's own connection, separate from the form's.
        /// </summary>
        DataTable Crm(string sql) { return ftn.DT_DataTable(sql, crm); }

        /// <summary>
        /// Lazy: the rows are read only when NUnit enumerates the result.
        /// </summary>
        static IEnumerable<object> Values(DataTable dt, string column) { return dt.Rows.Cast<DataRow>().Select(r => r[column]); }

        // The source connection typed and tested, as a user does first.
        void ConnectSource()
        {
            Ctl<VparlblEditBox>("txtStringConnect").BelviliaText = nguon;
            Modal(Ctl<Button>("btnTestConnect").PerformClick);
        }

        // A query typed in "Câu truy vấn" and run with "Connect Sql2000".
        void SourceQuery(string sql)
        {
            Ctl<VparlblEditBox>("txtStringConnect").BelviliaText = nguon;
            Ctl<VparlblEditBox>("txtSql").BelviliaText = sql;
            Ctl<Button>("btnSql2000").PerformClick();
        }

        // Runs act; answers each modal window it opens: a MessageBox is read and closed, a dialog goes to answer.
        static List<string> Modal(Action act, Action<Form> answer = null)
        {
            // Message texts in the order the boxes were shown.
            List<string> shown = new List<string>();
            HashSet<Form> answered = new HashSet<Form>();
            // A WinForms timer on this thread still ticks while act blocks in a modal loop,
            // because that loop keeps pumping messages.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                {
                    // A modal form stays open until its DialogResult is handled, so each form is
                    // answered only once across ticks.
                    if (!answered.Add(f)) continue;
                    // Forms with a private msgbox_text field are treated as message boxes; any
                    // other modal form goes to answer, which must then be non-null.
                    FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (text == null) { answer(f); continue; }
                    shown.Add((string)text.GetValue(f));
                    f.DialogResult = DialogResult.OK;
                }
            };
            timer.Start();
            try { act(); }
            finally { timer.Dispose(); }
            return shown;
        }

        static void Choose(VparlblComboBox combo, string text)
        {
            ComboBox list = combo.Controls.OfType<ComboBox>().First();
            // FindStringExact gives -1 for missing text, which the assertion reports with that
            // text.
            list.SelectedIndex = list.FindStringExact(text);
            Assert.That(list.SelectedIndex, Is.GreaterThanOrEqualTo(0), text);
        }

        void Edit(string grid, int row, string key, object value)
        {
            BelviliaGridEX g = Ctl<BelviliaGridEX>(grid);
            // Making the cell current first sends the value through the current row as a user's
            // edit would.
            g.CurrentCell = g.Rows[row].Cells[key];
            g.CurrentRow.Cells[key].Value = value;
        }

        // Ticks a check box (or COLUMNS row) in the dialog's grid and confirms it.
        static Action<Form> Tick(string column, string value)
        {
            return f =>
            {
                DataGridView grid = f.Controls.OfType<DataGridView>().First();
                DataTable dt = (DataTable)grid.DataSource;
                // The filter's match is mapped back to its grid row by table index, which assumes
                // the grid shows rows in table order; no match throws on [0].
                grid.Rows[dt.Rows.IndexOf(dt.Select(column + "='" + value + "'")[0])].Cells["CHON"].Value = true;
                ((Button)f.Controls.Find("btnOK", true)[0]).PerformClick();
            };
        }

        // Kind "Excel", then "..." and the workbook picked in Mono's file dialog.
        void OpenExcel()
        {
            Show();
            Choose(Ctl<VparlblComboBox>("cboKieuDL"), "Từ File Excel");
            Modal(Ctl<Janus.Windows.EditControls.UIButton>("btnFind").PerformClick, f =>
            {
                // In this file dialog the editable ComboBox is the file-name box and "Open"
                // confirms the choice.
                f.Controls.OfType<ComboBox>().First(c => c.DropDownStyle != ComboBoxStyle.DropDownList).Text = Xls;
                f.Controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
            });
        }

        void Show()
        {
            // Showing the form must raise no message box.
            Assert.That(Modal(form.Show), Is.Empty);
        }

        // Source and target chosen, columns mapped (J_NHOM through the lookup table DM_NHOM), as a user does before saving.
        void PrepareSqlCommand(string id, string sql)
        {
            // The order follows the form: the connection test fills cboTable, the typed query
            // replaces the table's rows, and choosing the target builds dtgChon before any mapping
            // cell exists.
            Show();
            ConnectSource();
            Choose(Ctl<VparlblComboBox>("cboTable"), "KH_NGUON");
            SourceQuery(sql);
            Choose(Ctl<VparlblComboBox>("cboTableDich"), "KHACH_HANG");
            Ctl<VparlblEditBox>("txtIDCommand").BelviliaText = id;
            foreach (string column in new[] { "MA", "TEN", "NGAY", "ACTIVE", "DIEM", "TIEN", "J_NHOM" })
                Edit("dtgChon", Array.IndexOf(Target, column), "DATA", column == "J_NHOM" ? "NHOM" : column);
            Edit("dtgChon", 3, "TABLES", "DM_NHOM");
            Edit("dtgChon", 3, "COLUMNS", "MA_NHOM");
        }
        #endregion
    }
}
