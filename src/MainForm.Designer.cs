namespace LorneNia
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.mainPane = new System.Windows.Forms.TableLayoutPanel();
            this.infoTitle = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lbUsers = new System.Windows.Forms.ListView();
            this.dbProps = new System.Windows.Forms.PropertyGrid();
            this.lbDBs = new System.Windows.Forms.ListBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lbManager = new System.Windows.Forms.ListView();
            this.lbModeller = new System.Windows.Forms.ListView();
            this.lbViewer = new System.Windows.Forms.ListView();
            this.label1 = new System.Windows.Forms.Label();
            this.dbToolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.tbAdd = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.tbDel = new System.Windows.Forms.ToolStripButton();
            this.tbSave = new System.Windows.Forms.ToolStripButton();
            this.tbCancel = new System.Windows.Forms.ToolStripButton();
            this.tbRefresh = new System.Windows.Forms.ToolStripButton();
            this.label4 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.txtUser = new System.Windows.Forms.TextBox();
            this.txtPass = new System.Windows.Forms.TextBox();
            this.btnLogin = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.txtServer = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.loginPane = new System.Windows.Forms.TableLayoutPanel();
            this.loginMsg = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.mainPane.SuspendLayout();
            this.dbToolStrip.SuspendLayout();
            this.loginPane.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainPane
            // 
            this.mainPane.ColumnCount = 5;
            this.mainPane.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 23.92344F));
            this.mainPane.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 18.85168F));
            this.mainPane.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 19.04762F));
            this.mainPane.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 19.04762F));
            this.mainPane.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 19.04762F));
            this.mainPane.Controls.Add(this.infoTitle, 2, 1);
            this.mainPane.Controls.Add(this.label5, 4, 1);
            this.mainPane.Controls.Add(this.lbUsers, 4, 2);
            this.mainPane.Controls.Add(this.dbProps, 1, 2);
            this.mainPane.Controls.Add(this.lbDBs, 0, 2);
            this.mainPane.Controls.Add(this.label2, 2, 3);
            this.mainPane.Controls.Add(this.label3, 3, 3);
            this.mainPane.Controls.Add(this.lbManager, 1, 4);
            this.mainPane.Controls.Add(this.lbModeller, 2, 4);
            this.mainPane.Controls.Add(this.lbViewer, 3, 4);
            this.mainPane.Controls.Add(this.label1, 1, 3);
            this.mainPane.Controls.Add(this.dbToolStrip, 0, 1);
            this.mainPane.Controls.Add(this.label4, 0, 5);
            this.mainPane.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainPane.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mainPane.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
            this.mainPane.Location = new System.Drawing.Point(0, 0);
            this.mainPane.Name = "mainPane";
            this.mainPane.RowCount = 6;
            this.mainPane.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this.mainPane.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.mainPane.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 45.00527F));
            this.mainPane.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.mainPane.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 54.99473F));
            this.mainPane.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.mainPane.Size = new System.Drawing.Size(1105, 692);
            this.mainPane.TabIndex = 3;
            this.mainPane.VisibleChanged += new System.EventHandler(this.mainPane_VisibleChanged);
            // 
            // infoTitle
            // 
            this.infoTitle.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.infoTitle.AutoSize = true;
            this.infoTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.infoTitle.ForeColor = System.Drawing.SystemColors.MenuHighlight;
            this.infoTitle.Location = new System.Drawing.Point(535, 28);
            this.infoTitle.Name = "infoTitle";
            this.infoTitle.Size = new System.Drawing.Size(84, 17);
            this.infoTitle.TabIndex = 15;
            this.infoTitle.Text = "DB Details";
            this.infoTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label5
            // 
            this.label5.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.SystemColors.MenuHighlight;
            this.label5.Location = new System.Drawing.Point(973, 28);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(50, 17);
            this.label5.TabIndex = 14;
            this.label5.Text = "Users";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbUsers
            // 
            this.lbUsers.AllowDrop = true;
            this.lbUsers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbUsers.Location = new System.Drawing.Point(895, 48);
            this.lbUsers.Name = "lbUsers";
            this.mainPane.SetRowSpan(this.lbUsers, 3);
            this.lbUsers.Size = new System.Drawing.Size(207, 620);
            this.lbUsers.TabIndex = 12;
            this.lbUsers.UseCompatibleStateImageBehavior = false;
            // 
            // dbProps
            // 
            this.dbProps.BackColor = System.Drawing.Color.SandyBrown;
            this.mainPane.SetColumnSpan(this.dbProps, 3);
            this.dbProps.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dbProps.LineColor = System.Drawing.Color.OliveDrab;
            this.dbProps.Location = new System.Drawing.Point(267, 48);
            this.dbProps.Name = "dbProps";
            this.dbProps.PropertySort = System.Windows.Forms.PropertySort.NoSort;
            this.dbProps.Size = new System.Drawing.Size(622, 262);
            this.dbProps.TabIndex = 2;
            this.dbProps.ViewBackColor = System.Drawing.Color.Moccasin;
            this.dbProps.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.dbProps_PropertyValueChanged);
            // 
            // lbDBs
            // 
            this.lbDBs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbDBs.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbDBs.Location = new System.Drawing.Point(3, 48);
            this.lbDBs.Name = "lbDBs";
            this.mainPane.SetRowSpan(this.lbDBs, 3);
            this.lbDBs.Size = new System.Drawing.Size(258, 620);
            this.lbDBs.TabIndex = 3;
            this.lbDBs.SelectedIndexChanged += new System.EventHandler(this.lbDBs_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(549, 330);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(55, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "Modeller";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(764, 330);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(45, 13);
            this.label3.TabIndex = 7;
            this.label3.Text = "Viewer";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbManager
            // 
            this.lbManager.AllowDrop = true;
            this.lbManager.BackColor = System.Drawing.Color.SeaShell;
            this.lbManager.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbManager.Location = new System.Drawing.Point(267, 346);
            this.lbManager.Name = "lbManager";
            this.lbManager.Size = new System.Drawing.Size(202, 322);
            this.lbManager.TabIndex = 8;
            this.lbManager.UseCompatibleStateImageBehavior = false;
            // 
            // lbModeller
            // 
            this.lbModeller.AllowDrop = true;
            this.lbModeller.BackColor = System.Drawing.Color.MistyRose;
            this.lbModeller.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbModeller.Location = new System.Drawing.Point(475, 346);
            this.lbModeller.Name = "lbModeller";
            this.lbModeller.Size = new System.Drawing.Size(204, 322);
            this.lbModeller.TabIndex = 9;
            this.lbModeller.UseCompatibleStateImageBehavior = false;
            // 
            // lbViewer
            // 
            this.lbViewer.AllowDrop = true;
            this.lbViewer.BackColor = System.Drawing.Color.Azure;
            this.lbViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbViewer.Location = new System.Drawing.Point(685, 346);
            this.lbViewer.Name = "lbViewer";
            this.lbViewer.Size = new System.Drawing.Size(204, 322);
            this.lbViewer.TabIndex = 10;
            this.lbViewer.UseCompatibleStateImageBehavior = false;
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(326, 330);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "DataManager";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // dbToolStrip
            // 
            this.dbToolStrip.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.dbToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.tbAdd,
            this.tbDel,
            this.tbSave,
            this.tbCancel,
            this.tbRefresh});
            this.dbToolStrip.Location = new System.Drawing.Point(0, 15);
            this.dbToolStrip.Name = "dbToolStrip";
            this.dbToolStrip.Size = new System.Drawing.Size(264, 30);
            this.dbToolStrip.Stretch = true;
            this.dbToolStrip.TabIndex = 16;
            this.dbToolStrip.Text = "toolStrip1";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.toolStripLabel1.ForeColor = System.Drawing.SystemColors.Highlight;
            this.toolStripLabel1.Margin = new System.Windows.Forms.Padding(0, 1, 20, 2);
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(63, 27);
            this.toolStripLabel1.Text = "Databases";
            // 
            // tbAdd
            // 
            this.tbAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tbAdd.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.toolStripMenuItem2,
            this.toolStripMenuItem3});
            this.tbAdd.Font = new System.Drawing.Font("Symbol", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.tbAdd.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbAdd.Image = ((System.Drawing.Image)(resources.GetObject("tbAdd.Image")));
            this.tbAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbAdd.Name = "tbAdd";
            this.tbAdd.Size = new System.Drawing.Size(34, 27);
            this.tbAdd.Tag = "";
            this.tbAdd.Text = "+";
            this.tbAdd.ToolTipText = "Add DB entry";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(142, 22);
            this.toolStripMenuItem1.Tag = "MSSQL";
            this.toolStripMenuItem1.Text = "SQL Server";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.AddDBEntry);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(142, 22);
            this.toolStripMenuItem2.Tag = "ORACLE";
            this.toolStripMenuItem2.Text = "Oracle";
            this.toolStripMenuItem2.Click += new System.EventHandler(this.AddDBEntry);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(142, 22);
            this.toolStripMenuItem3.Tag = "INTRBASE";
            this.toolStripMenuItem3.Text = "Interbase";
            this.toolStripMenuItem3.Click += new System.EventHandler(this.AddDBEntry);
            // 
            // tbDel
            // 
            this.tbDel.AutoToolTip = false;
            this.tbDel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tbDel.Font = new System.Drawing.Font("Symbol", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.tbDel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbDel.Image = ((System.Drawing.Image)(resources.GetObject("tbDel.Image")));
            this.tbDel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbDel.Name = "tbDel";
            this.tbDel.Size = new System.Drawing.Size(25, 27);
            this.tbDel.Text = "-";
            this.tbDel.ToolTipText = "Remove DB entry";
            this.tbDel.Click += new System.EventHandler(this.RemoveDBEntry);
            // 
            // tbSave
            // 
            this.tbSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbSave.Enabled = false;
            this.tbSave.Image = ((System.Drawing.Image)(resources.GetObject("tbSave.Image")));
            this.tbSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbSave.Name = "tbSave";
            this.tbSave.Size = new System.Drawing.Size(23, 27);
            this.tbSave.Text = "toolStripButton3";
            this.tbSave.ToolTipText = "Save changes";
            this.tbSave.Click += new System.EventHandler(this.HandleChanges);
            // 
            // tbCancel
            // 
            this.tbCancel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbCancel.Enabled = false;
            this.tbCancel.Image = ((System.Drawing.Image)(resources.GetObject("tbCancel.Image")));
            this.tbCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbCancel.Name = "tbCancel";
            this.tbCancel.Size = new System.Drawing.Size(23, 27);
            this.tbCancel.Text = "toolStripButton4";
            this.tbCancel.ToolTipText = "Cancel chanes";
            this.tbCancel.Click += new System.EventHandler(this.HandleChanges);
            // 
            // tbRefresh
            // 
            this.tbRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbRefresh.Image = ((System.Drawing.Image)(resources.GetObject("tbRefresh.Image")));
            this.tbRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbRefresh.Name = "tbRefresh";
            this.tbRefresh.Size = new System.Drawing.Size(23, 27);
            this.tbRefresh.Text = "Reload data from server";
            this.tbRefresh.Click += new System.EventHandler(this.tbRefresh_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.mainPane.SetColumnSpan(this.label4, 5);
            this.label4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label4.Location = new System.Drawing.Point(3, 671);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(1099, 21);
            this.label4.TabIndex = 17;
            this.label4.Text = "To add: click on + button on the top left, fill the details, drag users to groups " +
                "then save";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label8
            // 
            this.label8.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(465, 147);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(61, 13);
            this.label8.TabIndex = 28;
            this.label8.Text = "Password";
            // 
            // label7
            // 
            this.label7.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(463, 107);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(63, 13);
            this.label7.TabIndex = 27;
            this.label7.Text = "Username";
            // 
            // txtUser
            // 
            this.txtUser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtUser.Location = new System.Drawing.Point(532, 100);
            this.txtUser.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.txtUser.Name = "txtUser";
            this.txtUser.Size = new System.Drawing.Size(182, 20);
            this.txtUser.TabIndex = 30;
            // 
            // txtPass
            // 
            this.txtPass.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtPass.Location = new System.Drawing.Point(532, 140);
            this.txtPass.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.txtPass.Name = "txtPass";
            this.txtPass.PasswordChar = '*';
            this.txtPass.Size = new System.Drawing.Size(182, 20);
            this.txtPass.TabIndex = 31;
            // 
            // btnLogin
            // 
            this.btnLogin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnLogin.Location = new System.Drawing.Point(532, 177);
            this.btnLogin.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new System.Drawing.Size(164, 23);
            this.btnLogin.TabIndex = 32;
            this.btnLogin.Text = "Login";
            this.btnLogin.UseVisualStyleBackColor = true;
            this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
            // 
            // label6
            // 
            this.label6.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(391, 67);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(135, 13);
            this.label6.TabIndex = 26;
            this.label6.Text = "ActiveDirectory Server";
            // 
            // txtServer
            // 
            this.txtServer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtServer.Location = new System.Drawing.Point(532, 60);
            this.txtServer.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.txtServer.Name = "txtServer";
            this.txtServer.Size = new System.Drawing.Size(425, 20);
            this.txtServer.TabIndex = 29;
            // 
            // label9
            // 
            this.label9.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.label9.AutoSize = true;
            this.loginPane.SetColumnSpan(this.label9, 2);
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)), true);
            this.label9.ForeColor = System.Drawing.Color.MediumBlue;
            this.label9.Location = new System.Drawing.Point(446, 23);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(212, 17);
            this.label9.TabIndex = 33;
            this.label9.Text = "ActiveDirectory Admin Login";
            // 
            // loginPane
            // 
            this.loginPane.AutoScroll = true;
            this.loginPane.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.loginPane.BackColor = System.Drawing.Color.Honeydew;
            this.loginPane.ColumnCount = 2;
            this.loginPane.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.loginPane.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 576F));
            this.loginPane.Controls.Add(this.label6, 0, 1);
            this.loginPane.Controls.Add(this.txtPass, 1, 3);
            this.loginPane.Controls.Add(this.label9, 0, 0);
            this.loginPane.Controls.Add(this.txtUser, 1, 2);
            this.loginPane.Controls.Add(this.label7, 0, 2);
            this.loginPane.Controls.Add(this.txtServer, 1, 1);
            this.loginPane.Controls.Add(this.label8, 0, 3);
            this.loginPane.Controls.Add(this.loginMsg, 0, 5);
            this.loginPane.Controls.Add(this.btnLogin, 1, 4);
            this.loginPane.Dock = System.Windows.Forms.DockStyle.Fill;
            this.loginPane.Location = new System.Drawing.Point(0, 0);
            this.loginPane.Name = "loginPane";
            this.loginPane.RowCount = 7;
            this.loginPane.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.loginPane.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.loginPane.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.loginPane.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.loginPane.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.loginPane.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.loginPane.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
            this.loginPane.Size = new System.Drawing.Size(1105, 692);
            this.loginPane.TabIndex = 34;
            this.loginPane.Visible = false;
            // 
            // loginMsg
            // 
            this.loginMsg.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.loginMsg.AutoSize = true;
            this.loginPane.SetColumnSpan(this.loginMsg, 2);
            this.loginMsg.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.loginMsg.ForeColor = System.Drawing.Color.Red;
            this.loginMsg.Location = new System.Drawing.Point(552, 227);
            this.loginMsg.Name = "loginMsg";
            this.loginMsg.Size = new System.Drawing.Size(0, 13);
            this.loginMsg.TabIndex = 34;
            this.loginMsg.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // toolTip1
            // 
            this.toolTip1.AutomaticDelay = 300;
            this.toolTip1.AutoPopDelay = 3000;
            this.toolTip1.InitialDelay = 300;
            this.toolTip1.IsBalloon = true;
            this.toolTip1.ReshowDelay = 60;
            this.toolTip1.ToolTipTitle = "What\'s this?";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(1105, 692);
            this.Controls.Add(this.mainPane);
            this.Controls.Add(this.loginPane);
            this.Name = "MainForm";
            this.Text = "Telvitra ActiveDirectory Admin Tool";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.mainPane.ResumeLayout(false);
            this.mainPane.PerformLayout();
            this.dbToolStrip.ResumeLayout(false);
            this.dbToolStrip.PerformLayout();
            this.loginPane.ResumeLayout(false);
            this.loginPane.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel mainPane;
        private System.Windows.Forms.ListBox lbDBs;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ListView lbManager;
        private System.Windows.Forms.ListView lbModeller;
        private System.Windows.Forms.ListView lbViewer;
        private System.Windows.Forms.ListView lbUsers;
        private System.Windows.Forms.Label infoTitle;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.PropertyGrid dbProps;
        private System.Windows.Forms.ToolStrip dbToolStrip;
        private System.Windows.Forms.ToolStripDropDownButton tbAdd;
        private System.Windows.Forms.ToolStripButton tbDel;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ToolStripButton tbSave;
        private System.Windows.Forms.ToolStripButton tbCancel;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtUser;
        private System.Windows.Forms.TextBox txtPass;
        private System.Windows.Forms.Button btnLogin;
        private System.Windows.Forms.TableLayoutPanel loginPane;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txtServer;
        private System.Windows.Forms.Label loginMsg;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ToolStripButton tbRefresh;
    }
}
