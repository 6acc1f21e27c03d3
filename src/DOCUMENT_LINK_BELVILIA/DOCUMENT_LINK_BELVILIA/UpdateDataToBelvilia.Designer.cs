namespace UPDATEDATATOVPARCRM
{
    partial class UpdateDataToBelvilia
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Janus.Windows.GridEX.GridEXLayout dtgChon_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            Janus.Windows.GridEX.GridEXLayout dtgCommand_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpdateDataToBelvilia));
            this.officeFormAdorner1 = new Janus.Windows.Ribbon.OfficeFormAdorner(this.components);
            this.pnlTop = new System.Windows.Forms.Panel();
            this.uiTab1 = new Janus.Windows.UI.Tab.UITab();
            this.uiTabPage1 = new Janus.Windows.UI.Tab.UITabPage();
            this.dtgChon = new BelviliaControls.BelviliaGridEX();
            this.uiTabPage2 = new Janus.Windows.UI.Tab.UITabPage();
            this.dtgNguon = new BelviliaControls.BelviliaGridEX();
            this.uiTabPage3 = new Janus.Windows.UI.Tab.UITabPage();
            this.dtgDich = new BelviliaControls.BelviliaGridEX();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnTestConnect = new System.Windows.Forms.Button();
            this.btnsConnect = new System.Windows.Forms.Button();
            this.txtStringConnect = new BelviliaControls.VparlblEditBox();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.pnlConnect = new System.Windows.Forms.Panel();
            this.grpTo = new System.Windows.Forms.GroupBox();
            this.txtIDCommand = new BelviliaControls.VparlblEditBox();
            this.cboTableDich = new BelviliaControls.VparlblComboBox();
            this.grpFrom = new System.Windows.Forms.GroupBox();
            this.btnSql2000 = new System.Windows.Forms.Button();
            this.cboTable = new BelviliaControls.VparlblComboBox();
            this.pnlExcel = new System.Windows.Forms.Panel();
            this.txtFileName = new BelviliaControls.VparlblEditBox();
            this.btnFind = new Janus.Windows.EditControls.UIButton();
            this.cboKieuDL = new BelviliaControls.VparlblComboBox();
            this.splitter11 = new System.Windows.Forms.Splitter();
            this.pnlBtn = new System.Windows.Forms.Panel();
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnNew = new System.Windows.Forms.Button();
            this.pnlCommand = new System.Windows.Forms.Panel();
            this.dtgCommand = new BelviliaControls.BelviliaGridEX();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.btnOrder = new System.Windows.Forms.Button();
            this.btnInsert = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.lblShow = new System.Windows.Forms.Label();
            this.chAuto = new System.Windows.Forms.CheckBox();
            this.txtNumberTime = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.chUpdate = new System.Windows.Forms.Timer(this.components);
            this.txtSql = new BelviliaControls.VparlblEditBox();
            this.gridEXExcel = new Janus.Windows.GridEX.Export.GridEXExporter(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.officeFormAdorner1)).BeginInit();
            this.pnlTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiTab1)).BeginInit();
            this.uiTab1.SuspendLayout();
            this.uiTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtgChon)).BeginInit();
            this.uiTabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtgNguon)).BeginInit();
            this.uiTabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtgDich)).BeginInit();
            this.panel1.SuspendLayout();
            this.pnlConnect.SuspendLayout();
            this.grpTo.SuspendLayout();
            this.grpFrom.SuspendLayout();
            this.pnlExcel.SuspendLayout();
            this.pnlBtn.SuspendLayout();
            this.pnlCommand.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtgCommand)).BeginInit();
            this.SuspendLayout();
            // 
            // officeFormAdorner1
            // 
            this.officeFormAdorner1.Form = this;
            this.officeFormAdorner1.Office2007CustomColor = System.Drawing.Color.Empty;
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.uiTab1);
            this.pnlTop.Controls.Add(this.panel1);
            this.pnlTop.Controls.Add(this.splitter2);
            this.pnlTop.Controls.Add(this.pnlConnect);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(841, 316);
            this.pnlTop.TabIndex = 0;
            // 
            // uiTab1
            // 
            this.uiTab1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiTab1.InputFocusTab = this.uiTabPage2;
            this.uiTab1.Location = new System.Drawing.Point(288, 47);
            this.uiTab1.Name = "uiTab1";
            this.uiTab1.Size = new System.Drawing.Size(553, 269);
            this.uiTab1.TabIndex = 23;
            this.uiTab1.TabPages.AddRange(new Janus.Windows.UI.Tab.UITabPage[] {
            this.uiTabPage1,
            this.uiTabPage2,
            this.uiTabPage3});
            // 
            // uiTabPage1
            // 
            this.uiTabPage1.Controls.Add(this.dtgChon);
            this.uiTabPage1.Location = new System.Drawing.Point(1, 21);
            this.uiTabPage1.Name = "uiTabPage1";
            this.uiTabPage1.Size = new System.Drawing.Size(549, 245);
            this.uiTabPage1.TabStop = true;
            this.uiTabPage1.Text = "Lựa chọn các trường tương ứng";
            // 
            // dtgChon
            // 
            dtgChon_DesignTimeLayout.LayoutString = resources.GetString("dtgChon_DesignTimeLayout.LayoutString");
            this.dtgChon.DesignTimeLayout = dtgChon_DesignTimeLayout;
            this.dtgChon.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtgChon.FilterRowButtonStyle = Janus.Windows.GridEX.FilterRowButtonStyle.ConditionOperatorDropDown;
            this.dtgChon.FilterRowUpdateMode = Janus.Windows.GridEX.FilterRowUpdateMode.WhenValueChanges;
            this.dtgChon.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.dtgChon.GroupByBoxVisible = false;
            this.dtgChon.Location = new System.Drawing.Point(0, 0);
            this.dtgChon.Name = "dtgChon";
            this.dtgChon.RecordNavigator = true;
            this.dtgChon.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.dtgChon.Size = new System.Drawing.Size(549, 245);
            this.dtgChon.TabIndex = 20;
            this.dtgChon.TreeLineColor = System.Drawing.Color.MediumTurquoise;
            this.dtgChon.DoubleClick += new System.EventHandler(this.dtgChon_DoubleClick);
            // 
            // uiTabPage2
            // 
            this.uiTabPage2.Controls.Add(this.dtgNguon);
            this.uiTabPage2.Location = new System.Drawing.Point(1, 21);
            this.uiTabPage2.Name = "uiTabPage2";
            this.uiTabPage2.Size = new System.Drawing.Size(549, 245);
            this.uiTabPage2.TabStop = true;
            this.uiTabPage2.Text = "Chi tiết dữ liệu nguồn";
            // 
            // dtgNguon
            // 
            this.dtgNguon.CellToolTip = Janus.Windows.GridEX.CellToolTip.TruncatedText;
            this.dtgNguon.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtgNguon.FilterRowButtonStyle = Janus.Windows.GridEX.FilterRowButtonStyle.ConditionOperatorDropDown;
            this.dtgNguon.FilterRowUpdateMode = Janus.Windows.GridEX.FilterRowUpdateMode.WhenValueChanges;
            this.dtgNguon.GroupByBoxVisible = false;
            this.dtgNguon.Location = new System.Drawing.Point(0, 0);
            this.dtgNguon.Name = "dtgNguon";
            this.dtgNguon.RecordNavigator = true;
            this.dtgNguon.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.dtgNguon.Size = new System.Drawing.Size(549, 245);
            this.dtgNguon.TabIndex = 2;
            this.dtgNguon.TreeLineColor = System.Drawing.Color.MediumTurquoise;
            // 
            // uiTabPage3
            // 
            this.uiTabPage3.Controls.Add(this.dtgDich);
            this.uiTabPage3.Location = new System.Drawing.Point(1, 21);
            this.uiTabPage3.Name = "uiTabPage3";
            this.uiTabPage3.Size = new System.Drawing.Size(549, 245);
            this.uiTabPage3.TabStop = true;
            this.uiTabPage3.Text = "Chi tiết dữ liệu đích";
            // 
            // dtgDich
            // 
            this.dtgDich.CellToolTip = Janus.Windows.GridEX.CellToolTip.TruncatedText;
            this.dtgDich.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtgDich.FilterRowButtonStyle = Janus.Windows.GridEX.FilterRowButtonStyle.ConditionOperatorDropDown;
            this.dtgDich.FilterRowUpdateMode = Janus.Windows.GridEX.FilterRowUpdateMode.WhenValueChanges;
            this.dtgDich.GroupByBoxVisible = false;
            this.dtgDich.Location = new System.Drawing.Point(0, 0);
            this.dtgDich.Name = "dtgDich";
            this.dtgDich.RecordNavigator = true;
            this.dtgDich.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.dtgDich.Size = new System.Drawing.Size(549, 245);
            this.dtgDich.TabIndex = 3;
            this.dtgDich.TreeLineColor = System.Drawing.Color.MediumTurquoise;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnTestConnect);
            this.panel1.Controls.Add(this.btnsConnect);
            this.panel1.Controls.Add(this.txtStringConnect);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(288, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(553, 47);
            this.panel1.TabIndex = 22;
            // 
            // btnTestConnect
            // 
            this.btnTestConnect.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnTestConnect.Location = new System.Drawing.Point(489, 20);
            this.btnTestConnect.Name = "btnTestConnect";
            this.btnTestConnect.Size = new System.Drawing.Size(64, 20);
            this.btnTestConnect.TabIndex = 26;
            this.btnTestConnect.Text = "Test";
            this.btnTestConnect.UseVisualStyleBackColor = true;
            this.btnTestConnect.Click += new System.EventHandler(this.btnTestConnect_Click);
            // 
            // btnsConnect
            // 
            this.btnsConnect.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnsConnect.Location = new System.Drawing.Point(489, 0);
            this.btnsConnect.Name = "btnsConnect";
            this.btnsConnect.Size = new System.Drawing.Size(64, 20);
            this.btnsConnect.TabIndex = 27;
            this.btnsConnect.Text = "Mẫu ";
            this.btnsConnect.UseVisualStyleBackColor = true;
            this.btnsConnect.Click += new System.EventHandler(this.btnsConnect_Click);
            // 
            // txtStringConnect
            // 
            this.txtStringConnect.Dock = System.Windows.Forms.DockStyle.Left;
            this.txtStringConnect.Location = new System.Drawing.Point(0, 0);
            this.txtStringConnect.Name = "txtStringConnect";
            this.txtStringConnect.Size = new System.Drawing.Size(489, 47);
            this.txtStringConnect.TabIndex = 24;
            this.txtStringConnect.Tag = null;
            this.txtStringConnect.BelviliaCaption = "Chuổi kết nối dữ liệu nguồn";
            this.txtStringConnect.BelviliaMultiline = true;
            this.txtStringConnect.BelviliaWidth = 120;
            // 
            // splitter2
            // 
            this.splitter2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.splitter2.Location = new System.Drawing.Point(285, 0);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(3, 316);
            this.splitter2.TabIndex = 21;
            this.splitter2.TabStop = false;
            // 
            // pnlConnect
            // 
            this.pnlConnect.Controls.Add(this.grpTo);
            this.pnlConnect.Controls.Add(this.grpFrom);
            this.pnlConnect.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlConnect.Location = new System.Drawing.Point(0, 0);
            this.pnlConnect.Name = "pnlConnect";
            this.pnlConnect.Size = new System.Drawing.Size(285, 316);
            this.pnlConnect.TabIndex = 0;
            // 
            // grpTo
            // 
            this.grpTo.Controls.Add(this.txtIDCommand);
            this.grpTo.Controls.Add(this.cboTableDich);
            this.grpTo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpTo.Location = new System.Drawing.Point(0, 200);
            this.grpTo.Name = "grpTo";
            this.grpTo.Size = new System.Drawing.Size(285, 116);
            this.grpTo.TabIndex = 1;
            this.grpTo.TabStop = false;
            this.grpTo.Text = "Bảng đích";
            // 
            // txtIDCommand
            // 
            this.txtIDCommand.Dock = System.Windows.Forms.DockStyle.Top;
            this.txtIDCommand.Location = new System.Drawing.Point(3, 36);
            this.txtIDCommand.Name = "txtIDCommand";
            this.txtIDCommand.Size = new System.Drawing.Size(279, 20);
            this.txtIDCommand.TabIndex = 24;
            this.txtIDCommand.Tag = null;
            this.txtIDCommand.BelviliaCaption = "Mã thực hiện";
            this.txtIDCommand.BelviliaWidth = 120;
            // 
            // cboTableDich
            // 
            this.cboTableDich.Dock = System.Windows.Forms.DockStyle.Top;
            this.cboTableDich.Location = new System.Drawing.Point(3, 16);
            this.cboTableDich.Name = "cboTableDich";
            this.cboTableDich.SelectedItem = null;
            this.cboTableDich.SelectedValue = null;
            this.cboTableDich.Size = new System.Drawing.Size(279, 20);
            this.cboTableDich.SQLQuery = "";
            this.cboTableDich.TabIndex = 23;
            this.cboTableDich.Tag = null;
            this.cboTableDich.BelviliaCaption = "Bảng dữ liệu đích";
            this.cboTableDich.BelviliaTagLabel = "";
            this.cboTableDich.BelviliaWidth = 120;
            this.cboTableDich.SelectedValueChanged += new System.EventHandler(this.cboTableDich_SelectedValueChanged);
            // 
            // grpFrom
            // 
            this.grpFrom.Controls.Add(this.txtSql);
            this.grpFrom.Controls.Add(this.btnSql2000);
            this.grpFrom.Controls.Add(this.cboTable);
            this.grpFrom.Controls.Add(this.pnlExcel);
            this.grpFrom.Controls.Add(this.cboKieuDL);
            this.grpFrom.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpFrom.Location = new System.Drawing.Point(0, 0);
            this.grpFrom.Name = "grpFrom";
            this.grpFrom.Size = new System.Drawing.Size(285, 200);
            this.grpFrom.TabIndex = 0;
            this.grpFrom.TabStop = false;
            this.grpFrom.Text = "Thông tin nguồn";
            // 
            // btnSql2000
            // 
            this.btnSql2000.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btnSql2000.Location = new System.Drawing.Point(3, 177);
            this.btnSql2000.Name = "btnSql2000";
            this.btnSql2000.Size = new System.Drawing.Size(279, 20);
            this.btnSql2000.TabIndex = 27;
            this.btnSql2000.Text = "Connect Sql2000";
            this.btnSql2000.UseVisualStyleBackColor = true;
            this.btnSql2000.Click += new System.EventHandler(this.btnSql2000_Click);
            // 
            // cboTable
            // 
            this.cboTable.Dock = System.Windows.Forms.DockStyle.Top;
            this.cboTable.Location = new System.Drawing.Point(3, 56);
            this.cboTable.Name = "cboTable";
            this.cboTable.SelectedItem = null;
            this.cboTable.SelectedValue = null;
            this.cboTable.Size = new System.Drawing.Size(279, 20);
            this.cboTable.SQLQuery = "";
            this.cboTable.TabIndex = 26;
            this.cboTable.Tag = null;
            this.cboTable.BelviliaCaption = "Bảng dữ liệu nguồn";
            this.cboTable.BelviliaTagLabel = "";
            this.cboTable.BelviliaWidth = 120;
            this.cboTable.SelectedValueChanged += new System.EventHandler(this.cboTable_SelectedValueChanged);
            // 
            // pnlExcel
            // 
            this.pnlExcel.Controls.Add(this.txtFileName);
            this.pnlExcel.Controls.Add(this.btnFind);
            this.pnlExcel.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlExcel.Location = new System.Drawing.Point(3, 36);
            this.pnlExcel.Name = "pnlExcel";
            this.pnlExcel.Size = new System.Drawing.Size(279, 20);
            this.pnlExcel.TabIndex = 25;
            // 
            // txtFileName
            // 
            this.txtFileName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtFileName.Location = new System.Drawing.Point(0, 0);
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.Size = new System.Drawing.Size(246, 20);
            this.txtFileName.TabIndex = 21;
            this.txtFileName.Tag = null;
            this.txtFileName.BelviliaCaption = "File Excel";
            this.txtFileName.BelviliaReadOnly = true;
            this.txtFileName.BelviliaWidth = 120;
            // 
            // btnFind
            // 
            this.btnFind.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnFind.Location = new System.Drawing.Point(246, 0);
            this.btnFind.Name = "btnFind";
            this.btnFind.Size = new System.Drawing.Size(33, 20);
            this.btnFind.TabIndex = 22;
            this.btnFind.Text = "...";
            this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
            // 
            // cboKieuDL
            // 
            this.cboKieuDL.Dock = System.Windows.Forms.DockStyle.Top;
            this.cboKieuDL.Location = new System.Drawing.Point(3, 16);
            this.cboKieuDL.Name = "cboKieuDL";
            this.cboKieuDL.SelectedItem = null;
            this.cboKieuDL.SelectedValue = null;
            this.cboKieuDL.Size = new System.Drawing.Size(279, 20);
            this.cboKieuDL.SQLQuery = "";
            this.cboKieuDL.TabIndex = 19;
            this.cboKieuDL.Tag = null;
            this.cboKieuDL.BelviliaCaption = "Kiểu dữ liệu nguồn";
            this.cboKieuDL.BelviliaTagLabel = "";
            this.cboKieuDL.BelviliaWidth = 120;
            this.cboKieuDL.SelectedValueChanged += new System.EventHandler(this.cboKieuDL_SelectedValueChanged);
            // 
            // splitter11
            // 
            this.splitter11.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter11.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.splitter11.Location = new System.Drawing.Point(0, 316);
            this.splitter11.Name = "splitter11";
            this.splitter11.Size = new System.Drawing.Size(841, 3);
            this.splitter11.TabIndex = 17;
            this.splitter11.TabStop = false;
            // 
            // pnlBtn
            // 
            this.pnlBtn.Controls.Add(this.btnHelp);
            this.pnlBtn.Controls.Add(this.btnSave);
            this.pnlBtn.Controls.Add(this.btnNew);
            this.pnlBtn.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlBtn.Location = new System.Drawing.Point(0, 319);
            this.pnlBtn.Name = "pnlBtn";
            this.pnlBtn.Size = new System.Drawing.Size(841, 21);
            this.pnlBtn.TabIndex = 18;
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(475, 0);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(97, 20);
            this.btnHelp.TabIndex = 2;
            this.btnHelp.Text = "Trợ giúp";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(372, 0);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(97, 20);
            this.btnSave.TabIndex = 1;
            this.btnSave.Text = "Cập nhật lệnh";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnNew
            // 
            this.btnNew.Location = new System.Drawing.Point(269, 0);
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new System.Drawing.Size(97, 20);
            this.btnNew.TabIndex = 0;
            this.btnNew.Text = "Thêm mới";
            this.btnNew.UseVisualStyleBackColor = true;
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // pnlCommand
            // 
            this.pnlCommand.Controls.Add(this.dtgCommand);
            this.pnlCommand.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlCommand.Location = new System.Drawing.Point(0, 340);
            this.pnlCommand.Name = "pnlCommand";
            this.pnlCommand.Size = new System.Drawing.Size(732, 128);
            this.pnlCommand.TabIndex = 19;
            // 
            // dtgCommand
            // 
            this.dtgCommand.CellToolTip = Janus.Windows.GridEX.CellToolTip.TruncatedText;
            dtgCommand_DesignTimeLayout.LayoutString = resources.GetString("dtgCommand_DesignTimeLayout.LayoutString");
            this.dtgCommand.DesignTimeLayout = dtgCommand_DesignTimeLayout;
            this.dtgCommand.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtgCommand.FilterRowButtonStyle = Janus.Windows.GridEX.FilterRowButtonStyle.ConditionOperatorDropDown;
            this.dtgCommand.FilterRowUpdateMode = Janus.Windows.GridEX.FilterRowUpdateMode.WhenValueChanges;
            this.dtgCommand.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.dtgCommand.GroupByBoxVisible = false;
            this.dtgCommand.Location = new System.Drawing.Point(0, 0);
            this.dtgCommand.Name = "dtgCommand";
            this.dtgCommand.RecordNavigator = true;
            this.dtgCommand.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.dtgCommand.Size = new System.Drawing.Size(732, 128);
            this.dtgCommand.TabIndex = 2;
            this.dtgCommand.TreeLineColor = System.Drawing.Color.MediumTurquoise;
            this.dtgCommand.Click += new System.EventHandler(this.dtgCommand_Click);
            // 
            // splitter1
            // 
            this.splitter1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.splitter1.Location = new System.Drawing.Point(732, 340);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 128);
            this.splitter1.TabIndex = 20;
            this.splitter1.TabStop = false;
            // 
            // btnOrder
            // 
            this.btnOrder.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnOrder.Location = new System.Drawing.Point(735, 340);
            this.btnOrder.Name = "btnOrder";
            this.btnOrder.Size = new System.Drawing.Size(106, 20);
            this.btnOrder.TabIndex = 21;
            this.btnOrder.Text = "Cập nhật thứ tự";
            this.btnOrder.UseVisualStyleBackColor = true;
            this.btnOrder.Click += new System.EventHandler(this.btnOrder_Click);
            // 
            // btnInsert
            // 
            this.btnInsert.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnInsert.Location = new System.Drawing.Point(735, 360);
            this.btnInsert.Name = "btnInsert";
            this.btnInsert.Size = new System.Drawing.Size(106, 20);
            this.btnInsert.TabIndex = 22;
            this.btnInsert.Text = "Cập nhật dữ liệu";
            this.btnInsert.UseVisualStyleBackColor = true;
            this.btnInsert.Click += new System.EventHandler(this.btnInsert_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnDelete.Location = new System.Drawing.Point(735, 380);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(106, 20);
            this.btnDelete.TabIndex = 23;
            this.btnDelete.Text = "Xóa";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // lblShow
            // 
            this.lblShow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblShow.ForeColor = System.Drawing.Color.Red;
            this.lblShow.Location = new System.Drawing.Point(735, 400);
            this.lblShow.Name = "lblShow";
            this.lblShow.Size = new System.Drawing.Size(106, 68);
            this.lblShow.TabIndex = 25;
            this.lblShow.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // chAuto
            // 
            this.chAuto.AutoSize = true;
            this.chAuto.Location = new System.Drawing.Point(738, 400);
            this.chAuto.Name = "chAuto";
            this.chAuto.Size = new System.Drawing.Size(67, 17);
            this.chAuto.TabIndex = 26;
            this.chAuto.Text = "Tự động";
            this.chAuto.UseVisualStyleBackColor = true;
            this.chAuto.CheckedChanged += new System.EventHandler(this.chAuto_CheckedChanged);
            // 
            // txtNumberTime
            // 
            this.txtNumberTime.Location = new System.Drawing.Point(738, 423);
            this.txtNumberTime.Name = "txtNumberTime";
            this.txtNumberTime.Size = new System.Drawing.Size(39, 20);
            this.txtNumberTime.TabIndex = 27;
            this.txtNumberTime.Validated += new System.EventHandler(this.txtNumberTime_Validated);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(783, 426);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 13);
            this.label1.TabIndex = 28;
            this.label1.Text = "(Phút)";
            // 
            // chUpdate
            // 
            this.chUpdate.Interval = 5000;
            this.chUpdate.Tick += new System.EventHandler(this.chUpdate_Tick);
            // 
            // txtSql
            // 
            this.txtSql.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtSql.Location = new System.Drawing.Point(3, 76);
            this.txtSql.Name = "txtSql";
            this.txtSql.Size = new System.Drawing.Size(279, 101);
            this.txtSql.TabIndex = 28;
            this.txtSql.Tag = null;
            this.txtSql.BelviliaCaption = "Câu truy vấn";
            this.txtSql.BelviliaMultiline = true;
            this.txtSql.BelviliaWidth = 120;
            // 
            // gridEXExcel
            // 
            this.gridEXExcel.GridEX = this.dtgNguon;
            // 
            // UpdateDataToBelvilia
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(841, 468);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtNumberTime);
            this.Controls.Add(this.chAuto);
            this.Controls.Add(this.lblShow);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnInsert);
            this.Controls.Add(this.btnOrder);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.pnlCommand);
            this.Controls.Add(this.pnlBtn);
            this.Controls.Add(this.splitter11);
            this.Controls.Add(this.pnlTop);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "UpdateDataToBelvilia";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Update Data To Belvilia CRM";
            this.Load += new System.EventHandler(this.UpdateDataToBelvilia_Load);
            ((System.ComponentModel.ISupportInitialize)(this.officeFormAdorner1)).EndInit();
            this.pnlTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uiTab1)).EndInit();
            this.uiTab1.ResumeLayout(false);
            this.uiTabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dtgChon)).EndInit();
            this.uiTabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dtgNguon)).EndInit();
            this.uiTabPage3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dtgDich)).EndInit();
            this.panel1.ResumeLayout(false);
            this.pnlConnect.ResumeLayout(false);
            this.grpTo.ResumeLayout(false);
            this.grpFrom.ResumeLayout(false);
            this.pnlExcel.ResumeLayout(false);
            this.pnlBtn.ResumeLayout(false);
            this.pnlCommand.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dtgCommand)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Janus.Windows.Ribbon.OfficeFormAdorner officeFormAdorner1;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnInsert;
        private System.Windows.Forms.Button btnOrder;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.Panel pnlCommand;
        private System.Windows.Forms.Panel pnlBtn;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnNew;
        private System.Windows.Forms.Splitter splitter11;
        private System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Splitter splitter2;
        private System.Windows.Forms.Panel pnlConnect;
        private BelviliaControls.BelviliaGridEX dtgCommand;
        private Janus.Windows.UI.Tab.UITab uiTab1;
        private Janus.Windows.UI.Tab.UITabPage uiTabPage1;
        private BelviliaControls.BelviliaGridEX dtgChon;
        private Janus.Windows.UI.Tab.UITabPage uiTabPage2;
        private BelviliaControls.BelviliaGridEX dtgNguon;
        private Janus.Windows.UI.Tab.UITabPage uiTabPage3;
        private BelviliaControls.BelviliaGridEX dtgDich;
        private System.Windows.Forms.Button btnTestConnect;
        private BelviliaControls.VparlblEditBox txtStringConnect;
        private System.Windows.Forms.GroupBox grpTo;
        private BelviliaControls.VparlblComboBox cboTableDich;
        private System.Windows.Forms.GroupBox grpFrom;
        private BelviliaControls.VparlblComboBox cboTable;
        private System.Windows.Forms.Panel pnlExcel;
        private BelviliaControls.VparlblEditBox txtFileName;
        private Janus.Windows.EditControls.UIButton btnFind;
        private BelviliaControls.VparlblComboBox cboKieuDL;
        private BelviliaControls.VparlblEditBox txtIDCommand;
        private System.Windows.Forms.Label lblShow;
        private System.Windows.Forms.Button btnsConnect;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtNumberTime;
        private System.Windows.Forms.CheckBox chAuto;
        private System.Windows.Forms.Timer chUpdate;
        private System.Windows.Forms.Button btnSql2000;
        private BelviliaControls.VparlblEditBox txtSql;
        private Janus.Windows.GridEX.Export.GridEXExporter gridEXExcel;
    }
}
