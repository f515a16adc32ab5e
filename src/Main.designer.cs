namespace InfoWriter
{
    partial class Main
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.listView_searchedCamera = new System.Windows.Forms.ListView();
            this.button_Search = new System.Windows.Forms.Button();
            this.checkBox_AutoSearch = new System.Windows.Forms.CheckBox();
            this.timer_SearchCamera = new System.Windows.Forms.Timer(this.components);
            this.textBox_CamPassword = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.textBox_CamUsername = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.button_Open = new System.Windows.Forms.Button();
            this.textBox_SelectCamera = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.button_WriteDDNS = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.textBox_Domain = new System.Windows.Forms.TextBox();
            this.button_GotoDDNSAcount = new System.Windows.Forms.Button();
            this.textBox_DDNSStatus = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.textBox_NonUsed = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.textBox_usedCount = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textBox_FileName = new System.Windows.Forms.TextBox();
            this.textBox_DDNSPassword = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.button_OpenDDNSFile = new System.Windows.Forms.Button();
            this.textBox_DDNSUsername = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.textBox_MACStatus = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.button_WriteMac = new System.Windows.Forms.Button();
            this.label10 = new System.Windows.Forms.Label();
            this.textBox_MacAddress = new System.Windows.Forms.TextBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.textBox_BrandStatus = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.button_WriteRuntopModelAndBrand = new System.Windows.Forms.Button();
            this.textBox_UIDStatus = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.button_UID = new System.Windows.Forms.Button();
            this.textBox_UID = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.button_AllEnter = new System.Windows.Forms.Button();
            this.label16 = new System.Windows.Forms.Label();
            this.textBox_camType = new System.Windows.Forms.TextBox();
            this.timer_ClearShow = new System.Windows.Forms.Timer(this.components);
            this.timer_SetMacAddressFailed = new System.Windows.Forms.Timer(this.components);
            this.label17 = new System.Windows.Forms.Label();
            this.label_CamModel = new System.Windows.Forms.Label();
            this.comboBox_CamModel = new System.Windows.Forms.ComboBox();
            this.label_CamBrand = new System.Windows.Forms.Label();
            this.comboBox_CamBrand = new System.Windows.Forms.ComboBox();
            this.groupBox = new System.Windows.Forms.GroupBox();
            this.checkBox_Brand = new System.Windows.Forms.CheckBox();
            this.checkBox_MAC = new System.Windows.Forms.CheckBox();
            this.checkBox_UID = new System.Windows.Forms.CheckBox();
            this.checkBox_DDNS = new System.Windows.Forms.CheckBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // listView_searchedCamera
            // 
            this.listView_searchedCamera.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.listView_searchedCamera.FullRowSelect = true;
            this.listView_searchedCamera.Location = new System.Drawing.Point(11, 7);
            this.listView_searchedCamera.MultiSelect = false;
            this.listView_searchedCamera.Name = "listView_searchedCamera";
            this.listView_searchedCamera.Size = new System.Drawing.Size(540, 146);
            this.listView_searchedCamera.TabIndex = 10;
            this.listView_searchedCamera.UseCompatibleStateImageBehavior = false;
            this.listView_searchedCamera.View = System.Windows.Forms.View.Details;
            this.listView_searchedCamera.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listView_searchedCamera_ItemSelectionChanged);
            this.listView_searchedCamera.DoubleClick += new System.EventHandler(this.listView_searchedCamera_DoubleClick);
            // 
            // button_Search
            // 
            this.button_Search.Location = new System.Drawing.Point(436, 10);
            this.button_Search.Name = "button_Search";
            this.button_Search.Size = new System.Drawing.Size(99, 35);
            this.button_Search.TabIndex = 1;
            this.button_Search.Text = "搜  索";
            this.button_Search.UseVisualStyleBackColor = true;
            this.button_Search.Click += new System.EventHandler(this.button_Search_Click);
            // 
            // checkBox_AutoSearch
            // 
            this.checkBox_AutoSearch.Location = new System.Drawing.Point(333, 14);
            this.checkBox_AutoSearch.Name = "checkBox_AutoSearch";
            this.checkBox_AutoSearch.Size = new System.Drawing.Size(102, 21);
            this.checkBox_AutoSearch.TabIndex = 2;
            this.checkBox_AutoSearch.Text = "每5秒自动搜索";
            this.checkBox_AutoSearch.UseVisualStyleBackColor = true;
            this.checkBox_AutoSearch.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // timer_SearchCamera
            // 
            this.timer_SearchCamera.Interval = 5000;
            this.timer_SearchCamera.Tick += new System.EventHandler(this.timer_SearchCamera_Tick);
            // 
            // textBox_CamPassword
            // 
            this.textBox_CamPassword.Location = new System.Drawing.Point(282, 64);
            this.textBox_CamPassword.Name = "textBox_CamPassword";
            this.textBox_CamPassword.Size = new System.Drawing.Size(148, 21);
            this.textBox_CamPassword.TabIndex = 26;
            this.textBox_CamPassword.Text = "admin";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(211, 70);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(65, 12);
            this.label12.TabIndex = 25;
            this.label12.Text = "摄像机密码";
            // 
            // textBox_CamUsername
            // 
            this.textBox_CamUsername.Location = new System.Drawing.Point(89, 64);
            this.textBox_CamUsername.Name = "textBox_CamUsername";
            this.textBox_CamUsername.Size = new System.Drawing.Size(116, 21);
            this.textBox_CamUsername.TabIndex = 24;
            this.textBox_CamUsername.Text = "admin";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(4, 67);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(77, 12);
            this.label11.TabIndex = 23;
            this.label11.Text = "摄像机用户名";
            // 
            // button_Open
            // 
            this.button_Open.Location = new System.Drawing.Point(436, 50);
            this.button_Open.Name = "button_Open";
            this.button_Open.Size = new System.Drawing.Size(98, 34);
            this.button_Open.TabIndex = 22;
            this.button_Open.Text = "打开摄像机";
            this.button_Open.UseVisualStyleBackColor = true;
            this.button_Open.Click += new System.EventHandler(this.button_Open_Click);
            // 
            // textBox_SelectCamera
            // 
            this.textBox_SelectCamera.ForeColor = System.Drawing.Color.Red;
            this.textBox_SelectCamera.Location = new System.Drawing.Point(268, 39);
            this.textBox_SelectCamera.Name = "textBox_SelectCamera";
            this.textBox_SelectCamera.Size = new System.Drawing.Size(162, 21);
            this.textBox_SelectCamera.TabIndex = 21;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(173, 42);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(89, 12);
            this.label4.TabIndex = 20;
            this.label4.Text = "待写入的摄像机";
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox1.Controls.Add(this.button_WriteDDNS);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.textBox_Domain);
            this.groupBox1.Controls.Add(this.button_GotoDDNSAcount);
            this.groupBox1.Controls.Add(this.textBox_DDNSStatus);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.textBox_NonUsed);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.textBox_usedCount);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.textBox_FileName);
            this.groupBox1.Controls.Add(this.textBox_DDNSPassword);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.button_OpenDDNSFile);
            this.groupBox1.Controls.Add(this.textBox_DDNSUsername);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Location = new System.Drawing.Point(16, 252);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(538, 138);
            this.groupBox1.TabIndex = 27;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "写入域名DDNS";
            // 
            // button_WriteDDNS
            // 
            this.button_WriteDDNS.Location = new System.Drawing.Point(428, 78);
            this.button_WriteDDNS.Name = "button_WriteDDNS";
            this.button_WriteDDNS.Size = new System.Drawing.Size(105, 27);
            this.button_WriteDDNS.TabIndex = 19;
            this.button_WriteDDNS.Text = "写入DDNS";
            this.button_WriteDDNS.UseVisualStyleBackColor = true;
            this.button_WriteDDNS.Click += new System.EventHandler(this.button_WriteDDNS_Click);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(372, 57);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(29, 12);
            this.label9.TabIndex = 18;
            this.label9.Text = "域名";
            // 
            // textBox_Domain
            // 
            this.textBox_Domain.Location = new System.Drawing.Point(407, 51);
            this.textBox_Domain.Name = "textBox_Domain";
            this.textBox_Domain.ReadOnly = true;
            this.textBox_Domain.Size = new System.Drawing.Size(126, 21);
            this.textBox_Domain.TabIndex = 17;
            // 
            // button_GotoDDNSAcount
            // 
            this.button_GotoDDNSAcount.Location = new System.Drawing.Point(192, 80);
            this.button_GotoDDNSAcount.Name = "button_GotoDDNSAcount";
            this.button_GotoDDNSAcount.Size = new System.Drawing.Size(70, 25);
            this.button_GotoDDNSAcount.TabIndex = 14;
            this.button_GotoDDNSAcount.Text = "跳转至";
            this.button_GotoDDNSAcount.UseVisualStyleBackColor = true;
            this.button_GotoDDNSAcount.Click += new System.EventHandler(this.button_GotoDDNSAcount_Click);
            // 
            // textBox_DDNSStatus
            // 
            this.textBox_DDNSStatus.BackColor = System.Drawing.SystemColors.Control;
            this.textBox_DDNSStatus.ForeColor = System.Drawing.Color.White;
            this.textBox_DDNSStatus.Location = new System.Drawing.Point(81, 111);
            this.textBox_DDNSStatus.Name = "textBox_DDNSStatus";
            this.textBox_DDNSStatus.ReadOnly = true;
            this.textBox_DDNSStatus.Size = new System.Drawing.Size(451, 21);
            this.textBox_DDNSStatus.TabIndex = 13;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(10, 114);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(53, 12);
            this.label8.TabIndex = 12;
            this.label8.Text = "写入状态";
            // 
            // textBox_NonUsed
            // 
            this.textBox_NonUsed.Location = new System.Drawing.Point(320, 82);
            this.textBox_NonUsed.Name = "textBox_NonUsed";
            this.textBox_NonUsed.ReadOnly = true;
            this.textBox_NonUsed.Size = new System.Drawing.Size(104, 21);
            this.textBox_NonUsed.TabIndex = 10;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(268, 86);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(53, 12);
            this.label6.TabIndex = 9;
            this.label6.Text = "剩余数量";
            // 
            // textBox_usedCount
            // 
            this.textBox_usedCount.Location = new System.Drawing.Point(79, 82);
            this.textBox_usedCount.Name = "textBox_usedCount";
            this.textBox_usedCount.Size = new System.Drawing.Size(107, 21);
            this.textBox_usedCount.TabIndex = 8;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(9, 85);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(65, 12);
            this.label5.TabIndex = 7;
            this.label5.Text = "已写入数量";
            // 
            // textBox_FileName
            // 
            this.textBox_FileName.Location = new System.Drawing.Point(80, 22);
            this.textBox_FileName.Name = "textBox_FileName";
            this.textBox_FileName.ReadOnly = true;
            this.textBox_FileName.Size = new System.Drawing.Size(344, 21);
            this.textBox_FileName.TabIndex = 331;
            // 
            // textBox_DDNSPassword
            // 
            this.textBox_DDNSPassword.Location = new System.Drawing.Point(249, 51);
            this.textBox_DDNSPassword.Name = "textBox_DDNSPassword";
            this.textBox_DDNSPassword.ReadOnly = true;
            this.textBox_DDNSPassword.Size = new System.Drawing.Size(108, 21);
            this.textBox_DDNSPassword.TabIndex = 6;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 555;
            this.label1.Text = "域名文件";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(190, 57);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 5;
            this.label3.Text = "当前密码";
            // 
            // button_OpenDDNSFile
            // 
            this.button_OpenDDNSFile.Location = new System.Drawing.Point(430, 18);
            this.button_OpenDDNSFile.Name = "button_OpenDDNSFile";
            this.button_OpenDDNSFile.Size = new System.Drawing.Size(105, 27);
            this.button_OpenDDNSFile.TabIndex = 2;
            this.button_OpenDDNSFile.Text = "打开文件";
            this.button_OpenDDNSFile.UseVisualStyleBackColor = true;
            this.button_OpenDDNSFile.Click += new System.EventHandler(this.button_OpenDDNSFile_Click);
            // 
            // textBox_DDNSUsername
            // 
            this.textBox_DDNSUsername.Location = new System.Drawing.Point(79, 54);
            this.textBox_DDNSUsername.Name = "textBox_DDNSUsername";
            this.textBox_DDNSUsername.ReadOnly = true;
            this.textBox_DDNSUsername.Size = new System.Drawing.Size(107, 21);
            this.textBox_DDNSUsername.TabIndex = 4;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(9, 57);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 3;
            this.label2.Text = "当前用户名";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.textBox_MACStatus);
            this.groupBox2.Controls.Add(this.label14);
            this.groupBox2.Controls.Add(this.button_WriteMac);
            this.groupBox2.Controls.Add(this.label10);
            this.groupBox2.Controls.Add(this.textBox_MacAddress);
            this.groupBox2.Controls.Add(this.textBox1);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Location = new System.Drawing.Point(16, 392);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(538, 76);
            this.groupBox2.TabIndex = 28;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "MAC地址";
            // 
            // textBox_MACStatus
            // 
            this.textBox_MACStatus.ForeColor = System.Drawing.Color.White;
            this.textBox_MACStatus.Location = new System.Drawing.Point(80, 49);
            this.textBox_MACStatus.Name = "textBox_MACStatus";
            this.textBox_MACStatus.ReadOnly = true;
            this.textBox_MACStatus.Size = new System.Drawing.Size(453, 21);
            this.textBox_MACStatus.TabIndex = 22;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(9, 51);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(53, 12);
            this.label14.TabIndex = 21;
            this.label14.Text = "写入状态";
            // 
            // button_WriteMac
            // 
            this.button_WriteMac.Location = new System.Drawing.Point(428, 16);
            this.button_WriteMac.Name = "button_WriteMac";
            this.button_WriteMac.Size = new System.Drawing.Size(107, 27);
            this.button_WriteMac.TabIndex = 20;
            this.button_WriteMac.Text = "写入Mac地址";
            this.button_WriteMac.UseVisualStyleBackColor = true;
            this.button_WriteMac.Click += new System.EventHandler(this.button_WriteMac_Click);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(108, 23);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(11, 12);
            this.label10.TabIndex = 11;
            this.label10.Text = ":";
            // 
            // textBox_MacAddress
            // 
            this.textBox_MacAddress.Location = new System.Drawing.Point(123, 20);
            this.textBox_MacAddress.MaxLength = 10;
            this.textBox_MacAddress.Name = "textBox_MacAddress";
            this.textBox_MacAddress.Size = new System.Drawing.Size(86, 21);
            this.textBox_MacAddress.TabIndex = 10;
            this.textBox_MacAddress.Text = "0000000001";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(81, 20);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(21, 21);
            this.textBox1.TabIndex = 9;
            this.textBox1.Text = "00";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(10, 23);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(47, 12);
            this.label7.TabIndex = 0;
            this.label7.Text = "MAC地址";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.textBox_BrandStatus);
            this.groupBox3.Controls.Add(this.label18);
            this.groupBox3.Controls.Add(this.button_WriteRuntopModelAndBrand);
            this.groupBox3.Controls.Add(this.textBox_UIDStatus);
            this.groupBox3.Controls.Add(this.label15);
            this.groupBox3.Controls.Add(this.button_UID);
            this.groupBox3.Controls.Add(this.textBox_UID);
            this.groupBox3.Controls.Add(this.label13);
            this.groupBox3.Location = new System.Drawing.Point(16, 471);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(538, 104);
            this.groupBox3.TabIndex = 29;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "二维码 / UID / 机型&品牌";
            // 
            // textBox_BrandStatus
            // 
            this.textBox_BrandStatus.ForeColor = System.Drawing.Color.White;
            this.textBox_BrandStatus.Location = new System.Drawing.Point(87, 76);
            this.textBox_BrandStatus.Name = "textBox_BrandStatus";
            this.textBox_BrandStatus.ReadOnly = true;
            this.textBox_BrandStatus.Size = new System.Drawing.Size(338, 21);
            this.textBox_BrandStatus.TabIndex = 125;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(11, 79);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(77, 12);
            this.label18.TabIndex = 124;
            this.label18.Text = "机型写入状态";
            // 
            // button_WriteRuntopModelAndBrand
            // 
            this.button_WriteRuntopModelAndBrand.Location = new System.Drawing.Point(430, 61);
            this.button_WriteRuntopModelAndBrand.Name = "button_WriteRuntopModelAndBrand";
            this.button_WriteRuntopModelAndBrand.Size = new System.Drawing.Size(105, 38);
            this.button_WriteRuntopModelAndBrand.TabIndex = 37;
            this.button_WriteRuntopModelAndBrand.Text = "写入机型品牌";
            this.button_WriteRuntopModelAndBrand.UseVisualStyleBackColor = true;
            this.button_WriteRuntopModelAndBrand.Click += new System.EventHandler(this.button_WriteRuntopModelAndBrand_Click);
            // 
            // textBox_UIDStatus
            // 
            this.textBox_UIDStatus.ForeColor = System.Drawing.Color.White;
            this.textBox_UIDStatus.Location = new System.Drawing.Point(87, 45);
            this.textBox_UIDStatus.Name = "textBox_UIDStatus";
            this.textBox_UIDStatus.ReadOnly = true;
            this.textBox_UIDStatus.Size = new System.Drawing.Size(337, 21);
            this.textBox_UIDStatus.TabIndex = 30;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(10, 48);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(71, 12);
            this.label15.TabIndex = 30;
            this.label15.Text = "UID写入状态";
            // 
            // button_UID
            // 
            this.button_UID.Location = new System.Drawing.Point(430, 17);
            this.button_UID.Name = "button_UID";
            this.button_UID.Size = new System.Drawing.Size(105, 36);
            this.button_UID.TabIndex = 30;
            this.button_UID.Text = "写入UID";
            this.button_UID.UseVisualStyleBackColor = true;
            this.button_UID.Click += new System.EventHandler(this.button_UID_Click);
            // 
            // textBox_UID
            // 
            this.textBox_UID.Location = new System.Drawing.Point(89, 17);
            this.textBox_UID.MaxLength = 20;
            this.textBox_UID.Name = "textBox_UID";
            this.textBox_UID.Size = new System.Drawing.Size(335, 21);
            this.textBox_UID.TabIndex = 3;
            this.textBox_UID.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_UID_KeyDown);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(10, 20);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(65, 12);
            this.label13.TabIndex = 123;
            this.label13.Text = "二维码/UID";
            // 
            // button_AllEnter
            // 
            this.button_AllEnter.Location = new System.Drawing.Point(151, 41);
            this.button_AllEnter.Name = "button_AllEnter";
            this.button_AllEnter.Size = new System.Drawing.Size(230, 41);
            this.button_AllEnter.TabIndex = 21;
            this.button_AllEnter.Text = "一键全部写入(&Enter)";
            this.button_AllEnter.UseVisualStyleBackColor = true;
            this.button_AllEnter.Click += new System.EventHandler(this.button_AllEnter_Click);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(4, 18);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(65, 12);
            this.label16.TabIndex = 30;
            this.label16.Text = "摄像机类型";
            // 
            // textBox_camType
            // 
            this.textBox_camType.BackColor = System.Drawing.SystemColors.Control;
            this.textBox_camType.ForeColor = System.Drawing.Color.Red;
            this.textBox_camType.Location = new System.Drawing.Point(70, 15);
            this.textBox_camType.Name = "textBox_camType";
            this.textBox_camType.ReadOnly = true;
            this.textBox_camType.Size = new System.Drawing.Size(93, 21);
            this.textBox_camType.TabIndex = 31;
            // 
            // timer_ClearShow
            // 
            this.timer_ClearShow.Interval = 5000;
            this.timer_ClearShow.Tick += new System.EventHandler(this.timer_ClearShow_Tick);
            // 
            // timer_SetMacAddressFailed
            // 
            this.timer_SetMacAddressFailed.Interval = 6000;
            this.timer_SetMacAddressFailed.Tick += new System.EventHandler(this.timer_SetMacAddressFailed_Tick);
            // 
            // label17
            // 
            this.label17.ForeColor = System.Drawing.Color.Red;
            this.label17.Location = new System.Drawing.Point(9, 46);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(136, 36);
            this.label17.TabIndex = 32;
            this.label17.Text = "请不要删除C盘的tenvis目录";
            // 
            // label_CamModel
            // 
            this.label_CamModel.AutoSize = true;
            this.label_CamModel.Location = new System.Drawing.Point(157, 17);
            this.label_CamModel.Name = "label_CamModel";
            this.label_CamModel.Size = new System.Drawing.Size(71, 12);
            this.label_CamModel.TabIndex = 33;
            this.label_CamModel.Text = " 摄像机型号";
            this.label_CamModel.Visible = false;
            // 
            // comboBox_CamModel
            // 
            this.comboBox_CamModel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.comboBox_CamModel.ForeColor = System.Drawing.Color.Red;
            this.comboBox_CamModel.FormattingEnabled = true;
            this.comboBox_CamModel.Items.AddRange(new object[] {
            " "});
            this.comboBox_CamModel.Location = new System.Drawing.Point(234, 14);
            this.comboBox_CamModel.Name = "comboBox_CamModel";
            this.comboBox_CamModel.Size = new System.Drawing.Size(93, 20);
            this.comboBox_CamModel.TabIndex = 34;
            this.comboBox_CamModel.Visible = false;
            this.comboBox_CamModel.SelectedIndexChanged += new System.EventHandler(this.comboBox_CamModel_SelectedIndexChanged);
            // 
            // label_CamBrand
            // 
            this.label_CamBrand.AutoSize = true;
            this.label_CamBrand.Location = new System.Drawing.Point(4, 40);
            this.label_CamBrand.Name = "label_CamBrand";
            this.label_CamBrand.Size = new System.Drawing.Size(65, 12);
            this.label_CamBrand.TabIndex = 35;
            this.label_CamBrand.Text = "摄像机品牌";
            this.label_CamBrand.Visible = false;
            // 
            // comboBox_CamBrand
            // 
            this.comboBox_CamBrand.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.comboBox_CamBrand.ForeColor = System.Drawing.Color.Red;
            this.comboBox_CamBrand.FormattingEnabled = true;
            this.comboBox_CamBrand.Items.AddRange(new object[] {
            "ELTETO",
            "IPCamera"});
            this.comboBox_CamBrand.Location = new System.Drawing.Point(71, 37);
            this.comboBox_CamBrand.Name = "comboBox_CamBrand";
            this.comboBox_CamBrand.Size = new System.Drawing.Size(93, 20);
            this.comboBox_CamBrand.TabIndex = 36;
            this.comboBox_CamBrand.Visible = false;
            // 
            // groupBox
            // 
            this.groupBox.Controls.Add(this.checkBox_Brand);
            this.groupBox.Controls.Add(this.checkBox_MAC);
            this.groupBox.Controls.Add(this.checkBox_UID);
            this.groupBox.Controls.Add(this.checkBox_DDNS);
            this.groupBox.Controls.Add(this.button_AllEnter);
            this.groupBox.Controls.Add(this.label17);
            this.groupBox.Location = new System.Drawing.Point(19, 579);
            this.groupBox.Name = "groupBox";
            this.groupBox.Size = new System.Drawing.Size(532, 88);
            this.groupBox.TabIndex = 37;
            this.groupBox.TabStop = false;
            this.groupBox.Text = "一键写入配置";
            // 
            // checkBox_Brand
            // 
            this.checkBox_Brand.AutoSize = true;
            this.checkBox_Brand.Location = new System.Drawing.Point(345, 19);
            this.checkBox_Brand.Name = "checkBox_Brand";
            this.checkBox_Brand.Size = new System.Drawing.Size(108, 16);
            this.checkBox_Brand.TabIndex = 36;
            this.checkBox_Brand.Text = "写入机型和品牌";
            this.checkBox_Brand.UseVisualStyleBackColor = true;
            // 
            // checkBox_MAC
            // 
            this.checkBox_MAC.AutoSize = true;
            this.checkBox_MAC.Location = new System.Drawing.Point(227, 19);
            this.checkBox_MAC.Name = "checkBox_MAC";
            this.checkBox_MAC.Size = new System.Drawing.Size(90, 16);
            this.checkBox_MAC.TabIndex = 35;
            this.checkBox_MAC.Text = "写入MAC地址";
            this.checkBox_MAC.UseVisualStyleBackColor = true;
            // 
            // checkBox_UID
            // 
            this.checkBox_UID.AutoSize = true;
            this.checkBox_UID.Location = new System.Drawing.Point(122, 19);
            this.checkBox_UID.Name = "checkBox_UID";
            this.checkBox_UID.Size = new System.Drawing.Size(66, 16);
            this.checkBox_UID.TabIndex = 34;
            this.checkBox_UID.Text = "写入UID";
            this.checkBox_UID.UseVisualStyleBackColor = true;
            // 
            // checkBox_DDNS
            // 
            this.checkBox_DDNS.AutoSize = true;
            this.checkBox_DDNS.Location = new System.Drawing.Point(11, 20);
            this.checkBox_DDNS.Name = "checkBox_DDNS";
            this.checkBox_DDNS.Size = new System.Drawing.Size(72, 16);
            this.checkBox_DDNS.TabIndex = 33;
            this.checkBox_DDNS.Text = "写入DDNS";
            this.checkBox_DDNS.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.comboBox_CamBrand);
            this.groupBox4.Controls.Add(this.label12);
            this.groupBox4.Controls.Add(this.label_CamBrand);
            this.groupBox4.Controls.Add(this.button_Search);
            this.groupBox4.Controls.Add(this.comboBox_CamModel);
            this.groupBox4.Controls.Add(this.checkBox_AutoSearch);
            this.groupBox4.Controls.Add(this.label_CamModel);
            this.groupBox4.Controls.Add(this.label4);
            this.groupBox4.Controls.Add(this.textBox_camType);
            this.groupBox4.Controls.Add(this.textBox_SelectCamera);
            this.groupBox4.Controls.Add(this.label16);
            this.groupBox4.Controls.Add(this.button_Open);
            this.groupBox4.Controls.Add(this.label11);
            this.groupBox4.Controls.Add(this.textBox_CamUsername);
            this.groupBox4.Controls.Add(this.textBox_CamPassword);
            this.groupBox4.Location = new System.Drawing.Point(16, 155);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(540, 91);
            this.groupBox4.TabIndex = 38;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "摄像机信息";
            // 
            // Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(556, 674);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.listView_searchedCamera);
            this.Controls.Add(this.groupBox);
            this.Controls.Add(this.groupBox4);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.Name = "Main";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "通用写入工具3.0 - 5350C，朗通，海芯微视 20141201";
            this.Activated += new System.EventHandler(this.Main_Activated);
            this.Load += new System.EventHandler(this.Main_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox.ResumeLayout(false);
            this.groupBox.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListView listView_searchedCamera;
        private System.Windows.Forms.Button button_Search;
        private System.Windows.Forms.CheckBox checkBox_AutoSearch;
        private System.Windows.Forms.Timer timer_SearchCamera;
        private System.Windows.Forms.TextBox textBox_CamPassword;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox textBox_CamUsername;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Button button_Open;
        private System.Windows.Forms.TextBox textBox_SelectCamera;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox textBox_Domain;
        private System.Windows.Forms.Button button_GotoDDNSAcount;
        private System.Windows.Forms.TextBox textBox_DDNSStatus;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox textBox_NonUsed;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox textBox_usedCount;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textBox_FileName;
        private System.Windows.Forms.TextBox textBox_DDNSPassword;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button button_OpenDDNSFile;
        private System.Windows.Forms.TextBox textBox_DDNSUsername;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button button_WriteDDNS;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button button_WriteMac;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox textBox_MacAddress;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button button_UID;
        private System.Windows.Forms.TextBox textBox_UID;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Button button_AllEnter;
        private System.Windows.Forms.TextBox textBox_MACStatus;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox textBox_UIDStatus;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox textBox_camType;
        private System.Windows.Forms.Timer timer_ClearShow;
        private System.Windows.Forms.Timer timer_SetMacAddressFailed;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label_CamModel;
        private System.Windows.Forms.ComboBox comboBox_CamModel;
        private System.Windows.Forms.Label label_CamBrand;
        private System.Windows.Forms.ComboBox comboBox_CamBrand;
        private System.Windows.Forms.Button button_WriteRuntopModelAndBrand;
        private System.Windows.Forms.GroupBox groupBox;
        private System.Windows.Forms.CheckBox checkBox_Brand;
        private System.Windows.Forms.CheckBox checkBox_MAC;
        private System.Windows.Forms.CheckBox checkBox_UID;
        private System.Windows.Forms.CheckBox checkBox_DDNS;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.TextBox textBox_BrandStatus;
        private System.Windows.Forms.Label label18;
    }
}
