namespace GalviDex.Platform
{
    partial class frmRoleRights
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            this.grpAllRights = new System.Windows.Forms.GroupBox();
            this.btnAllOff = new GalviDex.Base.UI.Controls.WTButton();
            this.btnAllOn = new GalviDex.Base.UI.Controls.WTButton();
            this.lstRoles = new System.Windows.Forms.ListBox();
            this.grpGlobalRights = new System.Windows.Forms.GroupBox();
            this.cbxQCNCLic = new System.Windows.Forms.CheckBox();
            this.lblQCNCLic = new System.Windows.Forms.Label();
            this.cbxQLanriNorLic = new System.Windows.Forms.CheckBox();
            this.lblQLanriNorLic = new System.Windows.Forms.Label();
            this.cbxChangePWD = new System.Windows.Forms.CheckBox();
            this.lblChangePWD = new System.Windows.Forms.Label();
            this.cbxAdministration = new CheckBoxWithDescendants();
            this.lblAdministration = new System.Windows.Forms.Label();
            this.lblUserRole = new System.Windows.Forms.Label();
            this.tabRights = new GalviDex.Base.UI.Controls.FlatTabControl();
            this.tabPageWT = new System.Windows.Forms.TabPage();
            this.grpWTSettings = new System.Windows.Forms.GroupBox();
            this.cbxDXFConfig = new System.Windows.Forms.CheckBox();
            this.lblDXFConfig = new System.Windows.Forms.Label();
            this.cbxCatalogs = new System.Windows.Forms.CheckBox();
            this.lblCatalogs = new System.Windows.Forms.Label();
            this.lblA1 = new System.Windows.Forms.Label();
            this.cbxMaterials = new System.Windows.Forms.CheckBox();
            this.cbxMatchcodes = new System.Windows.Forms.CheckBox();
            this.lblMaterials = new System.Windows.Forms.Label();
            this.lblMatchCodes = new System.Windows.Forms.Label();
            this.cbxMasks = new System.Windows.Forms.CheckBox();
            this.cbxMachines = new System.Windows.Forms.CheckBox();
            this.cbxGroups = new System.Windows.Forms.CheckBox();
            this.cbxClasses = new System.Windows.Forms.CheckBox();
            this.cbxCAMs = new System.Windows.Forms.CheckBox();
            this.lblMasks = new System.Windows.Forms.Label();
            this.lblMachines = new System.Windows.Forms.Label();
            this.lblGroups = new System.Windows.Forms.Label();
            this.lblClasses = new System.Windows.Forms.Label();
            this.lblCAMs = new System.Windows.Forms.Label();
            this.grpWTTools = new System.Windows.Forms.GroupBox();
            this.cbxToolPartsCatalog = new System.Windows.Forms.CheckBox();
            this.lblToolPartsCatalog = new System.Windows.Forms.Label();
            this.lblND1 = new System.Windows.Forms.Label();
            this.cbxPartsND = new CheckBoxWithDescendants();
            this.cbxCutDataND = new CheckBoxWithDescendants();
            this.cbxPicsND = new CheckBoxWithDescendants();
            this.cbxListsND = new CheckBoxWithDescendants();
            this.cbxToolsND = new CheckBoxWithDescendants();
            this.lblW1 = new System.Windows.Forms.Label();
            this.lblR1 = new System.Windows.Forms.Label();
            this.cbxPartsW = new System.Windows.Forms.CheckBox();
            this.cbxPartsR = new System.Windows.Forms.CheckBox();
            this.lblParts = new System.Windows.Forms.Label();
            this.cbxCutDataW = new System.Windows.Forms.CheckBox();
            this.cbxPicsW = new System.Windows.Forms.CheckBox();
            this.cbxListsW = new System.Windows.Forms.CheckBox();
            this.cbxToolsW = new System.Windows.Forms.CheckBox();
            this.cbxCutDataR = new System.Windows.Forms.CheckBox();
            this.cbxPicsR = new System.Windows.Forms.CheckBox();
            this.cbxListsR = new System.Windows.Forms.CheckBox();
            this.cbxToolsR = new System.Windows.Forms.CheckBox();
            this.lblCutData = new System.Windows.Forms.Label();
            this.lblPics = new System.Windows.Forms.Label();
            this.lblLists = new System.Windows.Forms.Label();
            this.lblTools = new System.Windows.Forms.Label();
            this.tabPageCNC = new System.Windows.Forms.TabPage();
            this.grpNCORCViewRights = new System.Windows.Forms.GroupBox();
            this.lblNCOFiles_RF = new System.Windows.Forms.Label();
            this.cbxNCOFiles_RA = new System.Windows.Forms.CheckBox();
            this.lblNCOFiles_RE = new System.Windows.Forms.Label();
            this.lblNCOFiles_RA = new System.Windows.Forms.Label();
            this.cbxNCOFiles_RE = new System.Windows.Forms.CheckBox();
            this.cbxNCOFiles_RG = new System.Windows.Forms.CheckBox();
            this.cbxNCOFiles_RF = new System.Windows.Forms.CheckBox();
            this.lblNCOFiles_RG = new System.Windows.Forms.Label();
            this.grpNCFolders = new System.Windows.Forms.GroupBox();
            this.cbxNCFolder_R = new System.Windows.Forms.CheckBox();
            this.lblNCFolder_R = new System.Windows.Forms.Label();
            this.cbxNCFolder_S = new System.Windows.Forms.CheckBox();
            this.lblNCFolder_S = new System.Windows.Forms.Label();
            this.cbxNCFolder_D = new System.Windows.Forms.CheckBox();
            this.lblNCFolder_D = new System.Windows.Forms.Label();
            this.cbxNCFolder_W = new System.Windows.Forms.CheckBox();
            this.cbxNCFolder_N = new System.Windows.Forms.CheckBox();
            this.cbxNCFolder_ID = new System.Windows.Forms.CheckBox();
            this.cbxNCFolder_CST = new System.Windows.Forms.CheckBox();
            this.lblNCFolder_N = new System.Windows.Forms.Label();
            this.lblNCFolder_ID = new System.Windows.Forms.Label();
            this.lblNCFolder_CST = new System.Windows.Forms.Label();
            this.lblNCFolder_W = new System.Windows.Forms.Label();
            this.tabPageWTProcess = new System.Windows.Forms.TabPage();
            this.grpCommon = new System.Windows.Forms.GroupBox();
            this.cbxUnrestrictedNetListEdit = new System.Windows.Forms.CheckBox();
            this.lblUnrestrictedNetListEdit = new System.Windows.Forms.Label();
            this.lblW2 = new System.Windows.Forms.Label();
            this.lblR2 = new System.Windows.Forms.Label();
            this.cbxJobMasterW = new CheckBoxWithDescendants();
            this.cbxDuplosW = new CheckBoxWithDescendants();
            this.cbxLocationsW = new CheckBoxWithDescendants();
            this.cbxJobMasterR = new System.Windows.Forms.CheckBox();
            this.cbxDuplosR = new System.Windows.Forms.CheckBox();
            this.cbxLocationsR = new System.Windows.Forms.CheckBox();
            this.lblJobMaster = new System.Windows.Forms.Label();
            this.lblDuplos = new System.Windows.Forms.Label();
            this.lblLocations = new System.Windows.Forms.Label();
            this.grpChain = new System.Windows.Forms.GroupBox();
            this.lblW3 = new System.Windows.Forms.Label();
            this.lblR3 = new System.Windows.Forms.Label();
            this.cbxJC80W = new System.Windows.Forms.CheckBox();
            this.cbxJC70W = new System.Windows.Forms.CheckBox();
            this.cbxJC60W = new System.Windows.Forms.CheckBox();
            this.cbxJC50W = new System.Windows.Forms.CheckBox();
            this.cbxJC80R = new System.Windows.Forms.CheckBox();
            this.cbxJC70R = new System.Windows.Forms.CheckBox();
            this.cbxJC60R = new System.Windows.Forms.CheckBox();
            this.cbxJC50R = new System.Windows.Forms.CheckBox();
            this.lblJC80 = new System.Windows.Forms.Label();
            this.lblJC70 = new System.Windows.Forms.Label();
            this.lblJC60 = new System.Windows.Forms.Label();
            this.lblJC50 = new System.Windows.Forms.Label();
            this.cbxJC40W = new System.Windows.Forms.CheckBox();
            this.cbxJC30W = new System.Windows.Forms.CheckBox();
            this.cbxJC20W = new System.Windows.Forms.CheckBox();
            this.cbxJC10W = new System.Windows.Forms.CheckBox();
            this.cbxJC00W = new System.Windows.Forms.CheckBox();
            this.cbxJC40R = new System.Windows.Forms.CheckBox();
            this.cbxJC30R = new System.Windows.Forms.CheckBox();
            this.cbxJC20R = new System.Windows.Forms.CheckBox();
            this.cbxJC10R = new System.Windows.Forms.CheckBox();
            this.cbxJC00R = new System.Windows.Forms.CheckBox();
            this.lblJC40 = new System.Windows.Forms.Label();
            this.lblJC30 = new System.Windows.Forms.Label();
            this.lblJC20 = new System.Windows.Forms.Label();
            this.lblJC10 = new System.Windows.Forms.Label();
            this.lblJC00 = new System.Windows.Forms.Label();
            this.tabPageModules = new System.Windows.Forms.TabPage();
            this.grpOtherModules = new System.Windows.Forms.GroupBox();
            this.cbxDXSearchPublicChange = new System.Windows.Forms.CheckBox();
            this.lblDXSearchPublicChange = new System.Windows.Forms.Label();
            this.lblA3 = new System.Windows.Forms.Label();
            this.cbxPresetting = new System.Windows.Forms.CheckBox();
            this.cbxRptDesigner = new System.Windows.Forms.CheckBox();
            this.cbxMEM = new System.Windows.Forms.CheckBox();
            this.lblRptDesigner = new System.Windows.Forms.Label();
            this.lblMEM = new System.Windows.Forms.Label();
            this.lblPresetting = new System.Windows.Forms.Label();
            this.grpRCRights = new System.Windows.Forms.GroupBox();
            this.cbxRCCascade = new System.Windows.Forms.CheckBox();
            this.cbxRCTracking = new System.Windows.Forms.CheckBox();
            this.cbxRCSettingsManagement = new System.Windows.Forms.CheckBox();
            this.lblRCCascade = new System.Windows.Forms.Label();
            this.lblRCTracking = new System.Windows.Forms.Label();
            this.lblRCSettingsManagement = new System.Windows.Forms.Label();
            this.grpLogistics = new System.Windows.Forms.GroupBox();
            this.lblA2 = new System.Windows.Forms.Label();
            this.cbxAddresses = new System.Windows.Forms.CheckBox();
            this.cbxLogisticsSetup = new System.Windows.Forms.CheckBox();
            this.cbxPriceList = new System.Windows.Forms.CheckBox();
            this.lblLogisticsSetup = new System.Windows.Forms.Label();
            this.lblPriceList = new System.Windows.Forms.Label();
            this.lblAddresses = new System.Windows.Forms.Label();
            this.btnClose = new GalviDex.Base.UI.Controls.WTButton();
            this.WTViewContainer.SuspendLayout();
            this.grpAllRights.SuspendLayout();
            this.grpGlobalRights.SuspendLayout();
            this.tabRights.SuspendLayout();
            this.tabPageWT.SuspendLayout();
            this.grpWTSettings.SuspendLayout();
            this.grpWTTools.SuspendLayout();
            this.tabPageCNC.SuspendLayout();
            this.grpNCORCViewRights.SuspendLayout();
            this.grpNCFolders.SuspendLayout();
            this.tabPageWTProcess.SuspendLayout();
            this.grpCommon.SuspendLayout();
            this.grpChain.SuspendLayout();
            this.tabPageModules.SuspendLayout();
            this.grpOtherModules.SuspendLayout();
            this.grpRCRights.SuspendLayout();
            this.grpLogistics.SuspendLayout();
            this.SuspendLayout();
            // 
            // WTViewContainer
            // 
            this.WTViewContainer.Controls.Add(this.btnClose);
            this.WTViewContainer.Controls.Add(this.tabRights);
            this.WTViewContainer.Controls.Add(this.grpAllRights);
            this.WTViewContainer.Controls.Add(this.lstRoles);
            this.WTViewContainer.Controls.Add(this.grpGlobalRights);
            this.WTViewContainer.Controls.Add(this.lblUserRole);
            this.WTViewContainer.Location = new System.Drawing.Point(1, 25);
            this.WTViewContainer.Margin = new System.Windows.Forms.Padding(6);
            this.WTViewContainer.Size = new System.Drawing.Size(573, 398);
            // 
            // Titlebar
            // 
            this.Titlebar.Help = true;
            this.Titlebar.Location = new System.Drawing.Point(1, 1);
            this.Titlebar.Size = new System.Drawing.Size(573, 24);
            // 
            // grpAllRights
            // 
            this.grpAllRights.Controls.Add(this.btnAllOff);
            this.grpAllRights.Controls.Add(this.btnAllOn);
            this.grpAllRights.Location = new System.Drawing.Point(9, 341);
            this.grpAllRights.Name = "grpAllRights";
            this.grpAllRights.Size = new System.Drawing.Size(189, 54);
            this.grpAllRights.TabIndex = 7;
            this.grpAllRights.TabStop = false;
            this.grpAllRights.Tag = "/T";
            this.grpAllRights.Text = "Set all on this page";
            // 
            // btnAllOff
            // 
            this.btnAllOff.BaseFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.btnAllOff.Font = null;
            this.btnAllOff.ForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.btnAllOff.Location = new System.Drawing.Point(108, 25);
            this.btnAllOff.Name = "btnAllOff";
            this.btnAllOff.Size = new System.Drawing.Size(75, 23);
            this.btnAllOff.TabIndex = 1;
            this.btnAllOff.Tag = "/T";
            this.btnAllOff.Text = "Off";
            this.btnAllOff.UseVisualStyleBackColor = true;
            this.btnAllOff.Click += new System.EventHandler(this.btnAllOff_Click);
            // 
            // btnAllOn
            // 
            this.btnAllOn.BaseFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.btnAllOn.Font = null;
            this.btnAllOn.ForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.btnAllOn.Location = new System.Drawing.Point(6, 25);
            this.btnAllOn.Name = "btnAllOn";
            this.btnAllOn.Size = new System.Drawing.Size(75, 23);
            this.btnAllOn.TabIndex = 0;
            this.btnAllOn.Tag = "/T";
            this.btnAllOn.Text = "On";
            this.btnAllOn.UseVisualStyleBackColor = true;
            this.btnAllOn.Click += new System.EventHandler(this.btnAllOn_Click);
            // 
            // lstRoles
            // 
            this.lstRoles.FormattingEnabled = true;
            this.lstRoles.Location = new System.Drawing.Point(9, 27);
            this.lstRoles.Name = "lstRoles";
            this.lstRoles.Size = new System.Drawing.Size(189, 186);
            this.lstRoles.TabIndex = 5;
            this.lstRoles.SelectedIndexChanged += new System.EventHandler(this.lstRoles_SelectedIndexChanged);
            // 
            // grpGlobalRights
            // 
            this.grpGlobalRights.Controls.Add(this.cbxDXSearchPublicChange);
            this.grpGlobalRights.Controls.Add(this.cbxQCNCLic);
            this.grpGlobalRights.Controls.Add(this.lblDXSearchPublicChange);
            this.grpGlobalRights.Controls.Add(this.lblQCNCLic);
            this.grpGlobalRights.Controls.Add(this.cbxQLanriNorLic);
            this.grpGlobalRights.Controls.Add(this.lblQLanriNorLic);
            this.grpGlobalRights.Controls.Add(this.cbxChangePWD);
            this.grpGlobalRights.Controls.Add(this.lblChangePWD);
            this.grpGlobalRights.Controls.Add(this.cbxAdministration);
            this.grpGlobalRights.Controls.Add(this.lblAdministration);
            this.grpGlobalRights.Location = new System.Drawing.Point(9, 228);
            this.grpGlobalRights.Name = "grpGlobalRights";
            this.grpGlobalRights.Size = new System.Drawing.Size(189, 107);
            this.grpGlobalRights.TabIndex = 6;
            this.grpGlobalRights.TabStop = false;
            this.grpGlobalRights.Tag = "/T";
            this.grpGlobalRights.Text = "Global Rights";
            // 
            // cbxQCNCLic
            // 
            this.cbxQCNCLic.AutoSize = true;
            this.cbxQCNCLic.Location = new System.Drawing.Point(159, 66);
            this.cbxQCNCLic.Margin = new System.Windows.Forms.Padding(1);
            this.cbxQCNCLic.Name = "cbxQCNCLic";
            this.cbxQCNCLic.Size = new System.Drawing.Size(15, 14);
            this.cbxQCNCLic.TabIndex = 7;
            this.cbxQCNCLic.UseVisualStyleBackColor = true;
            // 
            // lblQCNCLic
            // 
            this.lblQCNCLic.AutoSize = true;
            this.lblQCNCLic.Location = new System.Drawing.Point(10, 66);
            this.lblQCNCLic.Name = "lblQCNCLic";
            this.lblQCNCLic.Size = new System.Drawing.Size(100, 13);
            this.lblQCNCLic.TabIndex = 6;
            this.lblQCNCLic.Tag = "/T";
            this.lblQCNCLic.Text = "Query CNC License";
            // 
            // cbxQLanriNorLic
            // 
            this.cbxQLanriNorLic.AutoSize = true;
            this.cbxQLanriNorLic.Location = new System.Drawing.Point(159, 50);
            this.cbxQLanriNorLic.Margin = new System.Windows.Forms.Padding(1);
            this.cbxQLanriNorLic.Name = "cbxQLanriNorLic";
            this.cbxQLanriNorLic.Size = new System.Drawing.Size(15, 14);
            this.cbxQLanriNorLic.TabIndex = 5;
            this.cbxQLanriNorLic.UseVisualStyleBackColor = true;
            // 
            // lblQLanriNorLic
            // 
            this.lblQLanriNorLic.AutoSize = true;
            this.lblQLanriNorLic.Location = new System.Drawing.Point(10, 50);
            this.lblQLanriNorLic.Name = "lblQLanriNorLic";
            this.lblQLanriNorLic.Size = new System.Drawing.Size(118, 13);
            this.lblQLanriNorLic.TabIndex = 4;
            this.lblQLanriNorLic.Tag = "/T";
            this.lblQLanriNorLic.Text = "Query LanriNor License";
            // 
            // cbxChangePWD
            // 
            this.cbxChangePWD.AutoSize = true;
            this.cbxChangePWD.Location = new System.Drawing.Point(159, 34);
            this.cbxChangePWD.Margin = new System.Windows.Forms.Padding(1);
            this.cbxChangePWD.Name = "cbxChangePWD";
            this.cbxChangePWD.Size = new System.Drawing.Size(15, 14);
            this.cbxChangePWD.TabIndex = 3;
            this.cbxChangePWD.UseVisualStyleBackColor = true;
            // 
            // lblChangePWD
            // 
            this.lblChangePWD.AutoSize = true;
            this.lblChangePWD.Location = new System.Drawing.Point(10, 34);
            this.lblChangePWD.Name = "lblChangePWD";
            this.lblChangePWD.Size = new System.Drawing.Size(116, 13);
            this.lblChangePWD.TabIndex = 2;
            this.lblChangePWD.Tag = "/T";
            this.lblChangePWD.Text = "Change own Password";
            // 
            // cbxAdministration
            // 
            this.cbxAdministration.AutoSize = true;
            this.cbxAdministration.Location = new System.Drawing.Point(159, 18);
            this.cbxAdministration.Margin = new System.Windows.Forms.Padding(1);
            this.cbxAdministration.Name = "cbxAdministration";
            this.cbxAdministration.Size = new System.Drawing.Size(15, 14);
            this.cbxAdministration.TabIndex = 1;
            this.cbxAdministration.UseVisualStyleBackColor = true;
            // 
            // lblAdministration
            // 
            this.lblAdministration.AutoSize = true;
            this.lblAdministration.Location = new System.Drawing.Point(10, 18);
            this.lblAdministration.Name = "lblAdministration";
            this.lblAdministration.Size = new System.Drawing.Size(72, 13);
            this.lblAdministration.TabIndex = 0;
            this.lblAdministration.Tag = "/T";
            this.lblAdministration.Text = "Administration";
            // 
            // lblUserRole
            // 
            this.lblUserRole.Location = new System.Drawing.Point(12, 11);
            this.lblUserRole.Name = "lblUserRole";
            this.lblUserRole.Size = new System.Drawing.Size(182, 13);
            this.lblUserRole.TabIndex = 4;
            this.lblUserRole.Tag = "/T";
            this.lblUserRole.Text = "User Role";
            // 
            // tabRights
            // 
            this.tabRights.BackgroundColor = System.Drawing.Color.White;
            this.tabRights.Controls.Add(this.tabPageWT);
            this.tabRights.Controls.Add(this.tabPageCNC);
            this.tabRights.Controls.Add(this.tabPageWTProcess);
            this.tabRights.Controls.Add(this.tabPageModules);
            this.tabRights.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tabRights.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.tabRights.FontColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.tabRights.ItemSize = new System.Drawing.Size(56, 21);
            this.tabRights.Location = new System.Drawing.Point(209, 5);
            this.tabRights.Name = "tabRights";
            this.tabRights.Padding = new System.Drawing.Point(2, 2);
            this.tabRights.SelectedIndex = 0;
            this.tabRights.Size = new System.Drawing.Size(353, 360);
            this.tabRights.TabIndex = 8;
            // 
            // tabPageWT
            // 
            this.tabPageWT.BackColor = System.Drawing.Color.White;
            this.tabPageWT.Controls.Add(this.grpWTSettings);
            this.tabPageWT.Controls.Add(this.grpWTTools);
            this.tabPageWT.Location = new System.Drawing.Point(4, 25);
            this.tabPageWT.Name = "tabPageWT";
            this.tabPageWT.Size = new System.Drawing.Size(345, 331);
            this.tabPageWT.TabIndex = 2;
            this.tabPageWT.Tag = "/T";
            this.tabPageWT.Text = "LanriNor";
            // 
            // grpWTSettings
            // 
            this.grpWTSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.grpWTSettings.Controls.Add(this.cbxDXFConfig);
            this.grpWTSettings.Controls.Add(this.lblDXFConfig);
            this.grpWTSettings.Controls.Add(this.cbxCatalogs);
            this.grpWTSettings.Controls.Add(this.lblCatalogs);
            this.grpWTSettings.Controls.Add(this.lblA1);
            this.grpWTSettings.Controls.Add(this.cbxMaterials);
            this.grpWTSettings.Controls.Add(this.cbxMatchcodes);
            this.grpWTSettings.Controls.Add(this.lblMaterials);
            this.grpWTSettings.Controls.Add(this.lblMatchCodes);
            this.grpWTSettings.Controls.Add(this.cbxMasks);
            this.grpWTSettings.Controls.Add(this.cbxMachines);
            this.grpWTSettings.Controls.Add(this.cbxGroups);
            this.grpWTSettings.Controls.Add(this.cbxClasses);
            this.grpWTSettings.Controls.Add(this.cbxCAMs);
            this.grpWTSettings.Controls.Add(this.lblMasks);
            this.grpWTSettings.Controls.Add(this.lblMachines);
            this.grpWTSettings.Controls.Add(this.lblGroups);
            this.grpWTSettings.Controls.Add(this.lblClasses);
            this.grpWTSettings.Controls.Add(this.lblCAMs);
            this.grpWTSettings.Location = new System.Drawing.Point(6, 148);
            this.grpWTSettings.Name = "grpWTSettings";
            this.grpWTSettings.Size = new System.Drawing.Size(333, 180);
            this.grpWTSettings.TabIndex = 1;
            this.grpWTSettings.TabStop = false;
            this.grpWTSettings.Tag = "/T";
            this.grpWTSettings.Text = "Settings";
            // 
            // cbxDXFConfig
            // 
            this.cbxDXFConfig.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxDXFConfig.AutoSize = true;
            this.cbxDXFConfig.Location = new System.Drawing.Point(163, 160);
            this.cbxDXFConfig.Margin = new System.Windows.Forms.Padding(1);
            this.cbxDXFConfig.Name = "cbxDXFConfig";
            this.cbxDXFConfig.Size = new System.Drawing.Size(15, 14);
            this.cbxDXFConfig.TabIndex = 18;
            this.cbxDXFConfig.UseVisualStyleBackColor = true;
            // 
            // lblDXFConfig
            // 
            this.lblDXFConfig.AutoSize = true;
            this.lblDXFConfig.Location = new System.Drawing.Point(10, 160);
            this.lblDXFConfig.Margin = new System.Windows.Forms.Padding(7, 1, 0, 2);
            this.lblDXFConfig.Name = "lblDXFConfig";
            this.lblDXFConfig.Size = new System.Drawing.Size(79, 13);
            this.lblDXFConfig.TabIndex = 8;
            this.lblDXFConfig.Tag = "/T";
            this.lblDXFConfig.Text = "Drawing Config";
            // 
            // cbxCatalogs
            // 
            this.cbxCatalogs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxCatalogs.AutoSize = true;
            this.cbxCatalogs.Location = new System.Drawing.Point(163, 144);
            this.cbxCatalogs.Margin = new System.Windows.Forms.Padding(1);
            this.cbxCatalogs.Name = "cbxCatalogs";
            this.cbxCatalogs.Size = new System.Drawing.Size(15, 14);
            this.cbxCatalogs.TabIndex = 17;
            this.cbxCatalogs.UseVisualStyleBackColor = true;
            // 
            // lblCatalogs
            // 
            this.lblCatalogs.AutoSize = true;
            this.lblCatalogs.Location = new System.Drawing.Point(10, 144);
            this.lblCatalogs.Margin = new System.Windows.Forms.Padding(7, 1, 0, 2);
            this.lblCatalogs.Name = "lblCatalogs";
            this.lblCatalogs.Size = new System.Drawing.Size(48, 13);
            this.lblCatalogs.TabIndex = 7;
            this.lblCatalogs.Tag = "/T";
            this.lblCatalogs.Text = "Catalogs";
            // 
            // lblA1
            // 
            this.lblA1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblA1.BackColor = System.Drawing.Color.Transparent;
            this.lblA1.Location = new System.Drawing.Point(142, 16);
            this.lblA1.Name = "lblA1";
            this.lblA1.Size = new System.Drawing.Size(53, 15);
            this.lblA1.TabIndex = 9;
            this.lblA1.Tag = "/T";
            this.lblA1.Text = "Access";
            this.lblA1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // cbxMaterials
            // 
            this.cbxMaterials.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxMaterials.AutoSize = true;
            this.cbxMaterials.Location = new System.Drawing.Point(163, 128);
            this.cbxMaterials.Margin = new System.Windows.Forms.Padding(1);
            this.cbxMaterials.Name = "cbxMaterials";
            this.cbxMaterials.Size = new System.Drawing.Size(15, 14);
            this.cbxMaterials.TabIndex = 16;
            this.cbxMaterials.UseVisualStyleBackColor = true;
            // 
            // cbxMatchcodes
            // 
            this.cbxMatchcodes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxMatchcodes.AutoSize = true;
            this.cbxMatchcodes.Location = new System.Drawing.Point(163, 112);
            this.cbxMatchcodes.Margin = new System.Windows.Forms.Padding(1);
            this.cbxMatchcodes.Name = "cbxMatchcodes";
            this.cbxMatchcodes.Size = new System.Drawing.Size(15, 14);
            this.cbxMatchcodes.TabIndex = 15;
            this.cbxMatchcodes.UseVisualStyleBackColor = true;
            // 
            // lblMaterials
            // 
            this.lblMaterials.AutoSize = true;
            this.lblMaterials.Location = new System.Drawing.Point(10, 128);
            this.lblMaterials.Margin = new System.Windows.Forms.Padding(7, 1, 0, 2);
            this.lblMaterials.Name = "lblMaterials";
            this.lblMaterials.Size = new System.Drawing.Size(49, 13);
            this.lblMaterials.TabIndex = 6;
            this.lblMaterials.Tag = "/T";
            this.lblMaterials.Text = "Materials";
            // 
            // lblMatchCodes
            // 
            this.lblMatchCodes.AutoSize = true;
            this.lblMatchCodes.Location = new System.Drawing.Point(10, 112);
            this.lblMatchCodes.Margin = new System.Windows.Forms.Padding(7, 1, 0, 2);
            this.lblMatchCodes.Name = "lblMatchCodes";
            this.lblMatchCodes.Size = new System.Drawing.Size(66, 13);
            this.lblMatchCodes.TabIndex = 5;
            this.lblMatchCodes.Tag = "/T";
            this.lblMatchCodes.Text = "Matchcodes";
            // 
            // cbxMasks
            // 
            this.cbxMasks.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxMasks.AutoSize = true;
            this.cbxMasks.Location = new System.Drawing.Point(163, 96);
            this.cbxMasks.Margin = new System.Windows.Forms.Padding(1);
            this.cbxMasks.Name = "cbxMasks";
            this.cbxMasks.Size = new System.Drawing.Size(15, 14);
            this.cbxMasks.TabIndex = 14;
            this.cbxMasks.UseVisualStyleBackColor = true;
            // 
            // cbxMachines
            // 
            this.cbxMachines.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxMachines.AutoSize = true;
            this.cbxMachines.Location = new System.Drawing.Point(163, 80);
            this.cbxMachines.Margin = new System.Windows.Forms.Padding(1);
            this.cbxMachines.Name = "cbxMachines";
            this.cbxMachines.Size = new System.Drawing.Size(15, 14);
            this.cbxMachines.TabIndex = 13;
            this.cbxMachines.UseVisualStyleBackColor = true;
            // 
            // cbxGroups
            // 
            this.cbxGroups.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxGroups.AutoSize = true;
            this.cbxGroups.Location = new System.Drawing.Point(163, 64);
            this.cbxGroups.Margin = new System.Windows.Forms.Padding(1);
            this.cbxGroups.Name = "cbxGroups";
            this.cbxGroups.Size = new System.Drawing.Size(15, 14);
            this.cbxGroups.TabIndex = 12;
            this.cbxGroups.UseVisualStyleBackColor = true;
            // 
            // cbxClasses
            // 
            this.cbxClasses.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxClasses.AutoSize = true;
            this.cbxClasses.Location = new System.Drawing.Point(163, 48);
            this.cbxClasses.Margin = new System.Windows.Forms.Padding(1);
            this.cbxClasses.Name = "cbxClasses";
            this.cbxClasses.Size = new System.Drawing.Size(15, 14);
            this.cbxClasses.TabIndex = 11;
            this.cbxClasses.UseVisualStyleBackColor = true;
            // 
            // cbxCAMs
            // 
            this.cbxCAMs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxCAMs.AutoSize = true;
            this.cbxCAMs.Location = new System.Drawing.Point(163, 32);
            this.cbxCAMs.Margin = new System.Windows.Forms.Padding(1);
            this.cbxCAMs.Name = "cbxCAMs";
            this.cbxCAMs.Size = new System.Drawing.Size(15, 14);
            this.cbxCAMs.TabIndex = 10;
            this.cbxCAMs.UseVisualStyleBackColor = true;
            // 
            // lblMasks
            // 
            this.lblMasks.AutoSize = true;
            this.lblMasks.Location = new System.Drawing.Point(10, 96);
            this.lblMasks.Margin = new System.Windows.Forms.Padding(7, 1, 0, 2);
            this.lblMasks.Name = "lblMasks";
            this.lblMasks.Size = new System.Drawing.Size(38, 13);
            this.lblMasks.TabIndex = 4;
            this.lblMasks.Tag = "/T";
            this.lblMasks.Text = "Masks";
            // 
            // lblMachines
            // 
            this.lblMachines.AutoSize = true;
            this.lblMachines.Location = new System.Drawing.Point(10, 80);
            this.lblMachines.Margin = new System.Windows.Forms.Padding(7, 1, 0, 2);
            this.lblMachines.Name = "lblMachines";
            this.lblMachines.Size = new System.Drawing.Size(53, 13);
            this.lblMachines.TabIndex = 3;
            this.lblMachines.Tag = "/T";
            this.lblMachines.Text = "Machines";
            // 
            // lblGroups
            // 
            this.lblGroups.AutoSize = true;
            this.lblGroups.Location = new System.Drawing.Point(10, 64);
            this.lblGroups.Margin = new System.Windows.Forms.Padding(7, 1, 0, 2);
            this.lblGroups.Name = "lblGroups";
            this.lblGroups.Size = new System.Drawing.Size(41, 13);
            this.lblGroups.TabIndex = 2;
            this.lblGroups.Tag = "/T";
            this.lblGroups.Text = "Groups";
            // 
            // lblClasses
            // 
            this.lblClasses.AutoSize = true;
            this.lblClasses.Location = new System.Drawing.Point(10, 48);
            this.lblClasses.Margin = new System.Windows.Forms.Padding(7, 1, 0, 2);
            this.lblClasses.Name = "lblClasses";
            this.lblClasses.Size = new System.Drawing.Size(43, 13);
            this.lblClasses.TabIndex = 1;
            this.lblClasses.Tag = "/T";
            this.lblClasses.Text = "Classes";
            // 
            // lblCAMs
            // 
            this.lblCAMs.AutoSize = true;
            this.lblCAMs.Location = new System.Drawing.Point(10, 32);
            this.lblCAMs.Margin = new System.Windows.Forms.Padding(7, 1, 0, 2);
            this.lblCAMs.Name = "lblCAMs";
            this.lblCAMs.Size = new System.Drawing.Size(35, 13);
            this.lblCAMs.TabIndex = 0;
            this.lblCAMs.Tag = "/T";
            this.lblCAMs.Text = "CAMs";
            // 
            // grpWTTools
            // 
            this.grpWTTools.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.grpWTTools.Controls.Add(this.cbxToolPartsCatalog);
            this.grpWTTools.Controls.Add(this.lblToolPartsCatalog);
            this.grpWTTools.Controls.Add(this.lblND1);
            this.grpWTTools.Controls.Add(this.cbxPartsND);
            this.grpWTTools.Controls.Add(this.cbxCutDataND);
            this.grpWTTools.Controls.Add(this.cbxPicsND);
            this.grpWTTools.Controls.Add(this.cbxListsND);
            this.grpWTTools.Controls.Add(this.cbxToolsND);
            this.grpWTTools.Controls.Add(this.lblW1);
            this.grpWTTools.Controls.Add(this.lblR1);
            this.grpWTTools.Controls.Add(this.cbxPartsW);
            this.grpWTTools.Controls.Add(this.cbxPartsR);
            this.grpWTTools.Controls.Add(this.lblParts);
            this.grpWTTools.Controls.Add(this.cbxCutDataW);
            this.grpWTTools.Controls.Add(this.cbxPicsW);
            this.grpWTTools.Controls.Add(this.cbxListsW);
            this.grpWTTools.Controls.Add(this.cbxToolsW);
            this.grpWTTools.Controls.Add(this.cbxCutDataR);
            this.grpWTTools.Controls.Add(this.cbxPicsR);
            this.grpWTTools.Controls.Add(this.cbxListsR);
            this.grpWTTools.Controls.Add(this.cbxToolsR);
            this.grpWTTools.Controls.Add(this.lblCutData);
            this.grpWTTools.Controls.Add(this.lblPics);
            this.grpWTTools.Controls.Add(this.lblLists);
            this.grpWTTools.Controls.Add(this.lblTools);
            this.grpWTTools.Location = new System.Drawing.Point(6, 6);
            this.grpWTTools.Name = "grpWTTools";
            this.grpWTTools.Size = new System.Drawing.Size(333, 136);
            this.grpWTTools.TabIndex = 0;
            this.grpWTTools.TabStop = false;
            this.grpWTTools.Tag = "/T";
            this.grpWTTools.Text = "Tools";
            // 
            // cbxToolPartsCatalog
            // 
            this.cbxToolPartsCatalog.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxToolPartsCatalog.AutoSize = true;
            this.cbxToolPartsCatalog.Location = new System.Drawing.Point(163, 64);
            this.cbxToolPartsCatalog.Margin = new System.Windows.Forms.Padding(1);
            this.cbxToolPartsCatalog.Name = "cbxToolPartsCatalog";
            this.cbxToolPartsCatalog.Size = new System.Drawing.Size(15, 14);
            this.cbxToolPartsCatalog.TabIndex = 24;
            this.cbxToolPartsCatalog.UseVisualStyleBackColor = true;
            // 
            // lblToolPartsCatalog
            // 
            this.lblToolPartsCatalog.AutoSize = true;
            this.lblToolPartsCatalog.Location = new System.Drawing.Point(10, 64);
            this.lblToolPartsCatalog.Margin = new System.Windows.Forms.Padding(7, 1, 0, 2);
            this.lblToolPartsCatalog.Name = "lblToolPartsCatalog";
            this.lblToolPartsCatalog.Size = new System.Drawing.Size(114, 13);
            this.lblToolPartsCatalog.TabIndex = 23;
            this.lblToolPartsCatalog.Tag = "/T";
            this.lblToolPartsCatalog.Text = "Assemble from Catalog";
            // 
            // lblND1
            // 
            this.lblND1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblND1.BackColor = System.Drawing.Color.Transparent;
            this.lblND1.Location = new System.Drawing.Point(258, 16);
            this.lblND1.Name = "lblND1";
            this.lblND1.Size = new System.Drawing.Size(71, 13);
            this.lblND1.TabIndex = 17;
            this.lblND1.Tag = "/T";
            this.lblND1.Text = "New/Del.";
            this.lblND1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // cbxPartsND
            // 
            this.cbxPartsND.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxPartsND.AutoSize = true;
            this.cbxPartsND.Location = new System.Drawing.Point(283, 32);
            this.cbxPartsND.Margin = new System.Windows.Forms.Padding(1);
            this.cbxPartsND.Name = "cbxPartsND";
            this.cbxPartsND.Size = new System.Drawing.Size(15, 14);
            this.cbxPartsND.TabIndex = 18;
            this.cbxPartsND.UseVisualStyleBackColor = true;
            // 
            // cbxCutDataND
            // 
            this.cbxCutDataND.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxCutDataND.AutoSize = true;
            this.cbxCutDataND.Location = new System.Drawing.Point(283, 112);
            this.cbxCutDataND.Margin = new System.Windows.Forms.Padding(1);
            this.cbxCutDataND.Name = "cbxCutDataND";
            this.cbxCutDataND.Size = new System.Drawing.Size(15, 14);
            this.cbxCutDataND.TabIndex = 22;
            this.cbxCutDataND.UseVisualStyleBackColor = true;
            // 
            // cbxPicsND
            // 
            this.cbxPicsND.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxPicsND.AutoSize = true;
            this.cbxPicsND.Location = new System.Drawing.Point(283, 96);
            this.cbxPicsND.Margin = new System.Windows.Forms.Padding(1);
            this.cbxPicsND.Name = "cbxPicsND";
            this.cbxPicsND.Size = new System.Drawing.Size(15, 14);
            this.cbxPicsND.TabIndex = 21;
            this.cbxPicsND.UseVisualStyleBackColor = true;
            // 
            // cbxListsND
            // 
            this.cbxListsND.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxListsND.AutoSize = true;
            this.cbxListsND.Location = new System.Drawing.Point(283, 80);
            this.cbxListsND.Margin = new System.Windows.Forms.Padding(1);
            this.cbxListsND.Name = "cbxListsND";
            this.cbxListsND.Size = new System.Drawing.Size(15, 14);
            this.cbxListsND.TabIndex = 20;
            this.cbxListsND.UseVisualStyleBackColor = true;
            // 
            // cbxToolsND
            // 
            this.cbxToolsND.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxToolsND.AutoSize = true;
            this.cbxToolsND.Location = new System.Drawing.Point(283, 48);
            this.cbxToolsND.Margin = new System.Windows.Forms.Padding(1);
            this.cbxToolsND.Name = "cbxToolsND";
            this.cbxToolsND.Size = new System.Drawing.Size(15, 14);
            this.cbxToolsND.TabIndex = 19;
            this.cbxToolsND.UseVisualStyleBackColor = true;
            // 
            // lblW1
            // 
            this.lblW1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblW1.BackColor = System.Drawing.Color.Transparent;
            this.lblW1.Location = new System.Drawing.Point(202, 16);
            this.lblW1.Name = "lblW1";
            this.lblW1.Size = new System.Drawing.Size(56, 13);
            this.lblW1.TabIndex = 11;
            this.lblW1.Tag = "/T";
            this.lblW1.Text = "Write";
            this.lblW1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblR1
            // 
            this.lblR1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblR1.BackColor = System.Drawing.Color.Transparent;
            this.lblR1.Location = new System.Drawing.Point(142, 16);
            this.lblR1.Name = "lblR1";
            this.lblR1.Size = new System.Drawing.Size(56, 13);
            this.lblR1.TabIndex = 5;
            this.lblR1.Tag = "/T";
            this.lblR1.Text = "Read";
            this.lblR1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // cbxPartsW
            // 
            this.cbxPartsW.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxPartsW.AutoSize = true;
            this.cbxPartsW.Location = new System.Drawing.Point(223, 32);
            this.cbxPartsW.Margin = new System.Windows.Forms.Padding(1);
            this.cbxPartsW.Name = "cbxPartsW";
            this.cbxPartsW.Size = new System.Drawing.Size(15, 14);
            this.cbxPartsW.TabIndex = 12;
            this.cbxPartsW.UseVisualStyleBackColor = true;
            // 
            // cbxPartsR
            // 
            this.cbxPartsR.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxPartsR.AutoSize = true;
            this.cbxPartsR.Location = new System.Drawing.Point(163, 32);
            this.cbxPartsR.Margin = new System.Windows.Forms.Padding(1);
            this.cbxPartsR.Name = "cbxPartsR";
            this.cbxPartsR.Size = new System.Drawing.Size(15, 14);
            this.cbxPartsR.TabIndex = 6;
            this.cbxPartsR.UseVisualStyleBackColor = true;
            // 
            // lblParts
            // 
            this.lblParts.AutoSize = true;
            this.lblParts.Location = new System.Drawing.Point(10, 32);
            this.lblParts.Margin = new System.Windows.Forms.Padding(7, 1, 0, 2);
            this.lblParts.Name = "lblParts";
            this.lblParts.Size = new System.Drawing.Size(66, 13);
            this.lblParts.TabIndex = 0;
            this.lblParts.Tag = "/T";
            this.lblParts.Text = "Components";
            // 
            // cbxCutDataW
            // 
            this.cbxCutDataW.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxCutDataW.AutoSize = true;
            this.cbxCutDataW.Location = new System.Drawing.Point(223, 112);
            this.cbxCutDataW.Margin = new System.Windows.Forms.Padding(1);
            this.cbxCutDataW.Name = "cbxCutDataW";
            this.cbxCutDataW.Size = new System.Drawing.Size(15, 14);
            this.cbxCutDataW.TabIndex = 16;
            this.cbxCutDataW.UseVisualStyleBackColor = true;
            // 
            // cbxPicsW
            // 
            this.cbxPicsW.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxPicsW.AutoSize = true;
            this.cbxPicsW.Location = new System.Drawing.Point(223, 96);
            this.cbxPicsW.Margin = new System.Windows.Forms.Padding(1);
            this.cbxPicsW.Name = "cbxPicsW";
            this.cbxPicsW.Size = new System.Drawing.Size(15, 14);
            this.cbxPicsW.TabIndex = 15;
            this.cbxPicsW.UseVisualStyleBackColor = true;
            // 
            // cbxListsW
            // 
            this.cbxListsW.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxListsW.AutoSize = true;
            this.cbxListsW.Location = new System.Drawing.Point(223, 80);
            this.cbxListsW.Margin = new System.Windows.Forms.Padding(1);
            this.cbxListsW.Name = "cbxListsW";
            this.cbxListsW.Size = new System.Drawing.Size(15, 14);
            this.cbxListsW.TabIndex = 14;
            this.cbxListsW.UseVisualStyleBackColor = true;
            // 
            // cbxToolsW
            // 
            this.cbxToolsW.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxToolsW.AutoSize = true;
            this.cbxToolsW.Location = new System.Drawing.Point(223, 48);
            this.cbxToolsW.Margin = new System.Windows.Forms.Padding(1);
            this.cbxToolsW.Name = "cbxToolsW";
            this.cbxToolsW.Size = new System.Drawing.Size(15, 14);
            this.cbxToolsW.TabIndex = 13;
            this.cbxToolsW.UseVisualStyleBackColor = true;
            // 
            // cbxCutDataR
            // 
            this.cbxCutDataR.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxCutDataR.AutoSize = true;
            this.cbxCutDataR.Location = new System.Drawing.Point(163, 112);
            this.cbxCutDataR.Margin = new System.Windows.Forms.Padding(1);
            this.cbxCutDataR.Name = "cbxCutDataR";
            this.cbxCutDataR.Size = new System.Drawing.Size(15, 14);
            this.cbxCutDataR.TabIndex = 10;
            this.cbxCutDataR.UseVisualStyleBackColor = true;
            // 
            // cbxPicsR
            // 
            this.cbxPicsR.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxPicsR.AutoSize = true;
            this.cbxPicsR.Location = new System.Drawing.Point(163, 96);
            this.cbxPicsR.Margin = new System.Windows.Forms.Padding(1);
            this.cbxPicsR.Name = "cbxPicsR";
            this.cbxPicsR.Size = new System.Drawing.Size(15, 14);
            this.cbxPicsR.TabIndex = 9;
            this.cbxPicsR.UseVisualStyleBackColor = true;
            // 
            // cbxListsR
            // 
            this.cbxListsR.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxListsR.AutoSize = true;
            this.cbxListsR.Location = new System.Drawing.Point(163, 80);
            this.cbxListsR.Margin = new System.Windows.Forms.Padding(1);
            this.cbxListsR.Name = "cbxListsR";
            this.cbxListsR.Size = new System.Drawing.Size(15, 14);
            this.cbxListsR.TabIndex = 8;
            this.cbxListsR.UseVisualStyleBackColor = true;
            // 
            // cbxToolsR
            // 
            this.cbxToolsR.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxToolsR.AutoSize = true;
            this.cbxToolsR.Location = new System.Drawing.Point(163, 48);
            this.cbxToolsR.Margin = new System.Windows.Forms.Padding(1);
            this.cbxToolsR.Name = "cbxToolsR";
            this.cbxToolsR.Size = new System.Drawing.Size(15, 14);
            this.cbxToolsR.TabIndex = 7;
            this.cbxToolsR.UseVisualStyleBackColor = true;
            // 
            // lblCutData
            // 
            this.lblCutData.AutoSize = true;
            this.lblCutData.Location = new System.Drawing.Point(10, 112);
            this.lblCutData.Margin = new System.Windows.Forms.Padding(7, 1, 0, 2);
            this.lblCutData.Name = "lblCutData";
            this.lblCutData.Size = new System.Drawing.Size(84, 13);
            this.lblCutData.TabIndex = 4;
            this.lblCutData.Tag = "/T";
            this.lblCutData.Text = "Feeds && Speeds";
            // 
            // lblPics
            // 
            this.lblPics.AutoSize = true;
            this.lblPics.Location = new System.Drawing.Point(10, 96);
            this.lblPics.Margin = new System.Windows.Forms.Padding(7, 1, 0, 2);
            this.lblPics.Name = "lblPics";
            this.lblPics.Size = new System.Drawing.Size(51, 13);
            this.lblPics.TabIndex = 3;
            this.lblPics.Tag = "/T";
            this.lblPics.Text = "Drawings";
            // 
            // lblLists
            // 
            this.lblLists.AutoSize = true;
            this.lblLists.Location = new System.Drawing.Point(10, 80);
            this.lblLists.Margin = new System.Windows.Forms.Padding(7, 1, 0, 2);
            this.lblLists.Name = "lblLists";
            this.lblLists.Size = new System.Drawing.Size(52, 13);
            this.lblLists.TabIndex = 2;
            this.lblLists.Tag = "/T";
            this.lblLists.Text = "Tool Lists";
            // 
            // lblTools
            // 
            this.lblTools.AutoSize = true;
            this.lblTools.Location = new System.Drawing.Point(10, 48);
            this.lblTools.Margin = new System.Windows.Forms.Padding(7, 1, 0, 2);
            this.lblTools.Name = "lblTools";
            this.lblTools.Size = new System.Drawing.Size(83, 13);
            this.lblTools.TabIndex = 1;
            this.lblTools.Tag = "/T";
            this.lblTools.Text = "Tool Assemblies";
            // 
            // tabPageCNC
            // 
            this.tabPageCNC.BackColor = System.Drawing.Color.White;
            this.tabPageCNC.Controls.Add(this.grpNCORCViewRights);
            this.tabPageCNC.Controls.Add(this.grpNCFolders);
            this.tabPageCNC.Location = new System.Drawing.Point(4, 25);
            this.tabPageCNC.Name = "tabPageCNC";
            this.tabPageCNC.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageCNC.Size = new System.Drawing.Size(345, 331);
            this.tabPageCNC.TabIndex = 4;
            this.tabPageCNC.Tag = "/T";
            this.tabPageCNC.Text = "CNC Archive";
            // 
            // grpNCORCViewRights
            // 
            this.grpNCORCViewRights.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.grpNCORCViewRights.Controls.Add(this.lblNCOFiles_RF);
            this.grpNCORCViewRights.Controls.Add(this.cbxNCOFiles_RA);
            this.grpNCORCViewRights.Controls.Add(this.lblNCOFiles_RE);
            this.grpNCORCViewRights.Controls.Add(this.lblNCOFiles_RA);
            this.grpNCORCViewRights.Controls.Add(this.cbxNCOFiles_RE);
            this.grpNCORCViewRights.Controls.Add(this.cbxNCOFiles_RG);
            this.grpNCORCViewRights.Controls.Add(this.cbxNCOFiles_RF);
            this.grpNCORCViewRights.Controls.Add(this.lblNCOFiles_RG);
            this.grpNCORCViewRights.Location = new System.Drawing.Point(6, 198);
            this.grpNCORCViewRights.Name = "grpNCORCViewRights";
            this.grpNCORCViewRights.Size = new System.Drawing.Size(333, 130);
            this.grpNCORCViewRights.TabIndex = 1;
            this.grpNCORCViewRights.TabStop = false;
            this.grpNCORCViewRights.Tag = "/T";
            this.grpNCORCViewRights.Text = "Viewing rights (status controled Objects)";
            // 
            // lblNCOFiles_RF
            // 
            this.lblNCOFiles_RF.AutoSize = true;
            this.lblNCOFiles_RF.Location = new System.Drawing.Point(10, 56);
            this.lblNCOFiles_RF.Margin = new System.Windows.Forms.Padding(7, 1, 0, 2);
            this.lblNCOFiles_RF.Name = "lblNCOFiles_RF";
            this.lblNCOFiles_RF.Size = new System.Drawing.Size(47, 13);
            this.lblNCOFiles_RF.TabIndex = 1;
            this.lblNCOFiles_RF.Tag = "/T";
            this.lblNCOFiles_RF.Text = "released";
            // 
            // cbxNCOFiles_RA
            // 
            this.cbxNCOFiles_RA.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxNCOFiles_RA.AutoSize = true;
            this.cbxNCOFiles_RA.Location = new System.Drawing.Point(163, 88);
            this.cbxNCOFiles_RA.Margin = new System.Windows.Forms.Padding(1);
            this.cbxNCOFiles_RA.Name = "cbxNCOFiles_RA";
            this.cbxNCOFiles_RA.Size = new System.Drawing.Size(15, 14);
            this.cbxNCOFiles_RA.TabIndex = 7;
            this.cbxNCOFiles_RA.UseVisualStyleBackColor = true;
            // 
            // lblNCOFiles_RE
            // 
            this.lblNCOFiles_RE.AutoSize = true;
            this.lblNCOFiles_RE.Location = new System.Drawing.Point(10, 40);
            this.lblNCOFiles_RE.Margin = new System.Windows.Forms.Padding(7, 1, 0, 2);
            this.lblNCOFiles_RE.Name = "lblNCOFiles_RE";
            this.lblNCOFiles_RE.Size = new System.Drawing.Size(44, 13);
            this.lblNCOFiles_RE.TabIndex = 0;
            this.lblNCOFiles_RE.Tag = "/T";
            this.lblNCOFiles_RE.Text = "editable";
            // 
            // lblNCOFiles_RA
            // 
            this.lblNCOFiles_RA.AutoSize = true;
            this.lblNCOFiles_RA.Location = new System.Drawing.Point(10, 88);
            this.lblNCOFiles_RA.Margin = new System.Windows.Forms.Padding(7, 1, 0, 2);
            this.lblNCOFiles_RA.Name = "lblNCOFiles_RA";
            this.lblNCOFiles_RA.Size = new System.Drawing.Size(48, 13);
            this.lblNCOFiles_RA.TabIndex = 3;
            this.lblNCOFiles_RA.Tag = "/T";
            this.lblNCOFiles_RA.Text = "archived";
            // 
            // cbxNCOFiles_RE
            // 
            this.cbxNCOFiles_RE.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxNCOFiles_RE.AutoSize = true;
            this.cbxNCOFiles_RE.Location = new System.Drawing.Point(163, 40);
            this.cbxNCOFiles_RE.Margin = new System.Windows.Forms.Padding(1);
            this.cbxNCOFiles_RE.Name = "cbxNCOFiles_RE";
            this.cbxNCOFiles_RE.Size = new System.Drawing.Size(15, 14);
            this.cbxNCOFiles_RE.TabIndex = 4;
            this.cbxNCOFiles_RE.UseVisualStyleBackColor = true;
            // 
            // cbxNCOFiles_RG
            // 
            this.cbxNCOFiles_RG.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxNCOFiles_RG.AutoSize = true;
            this.cbxNCOFiles_RG.Location = new System.Drawing.Point(163, 72);
            this.cbxNCOFiles_RG.Margin = new System.Windows.Forms.Padding(1);
            this.cbxNCOFiles_RG.Name = "cbxNCOFiles_RG";
            this.cbxNCOFiles_RG.Size = new System.Drawing.Size(15, 14);
            this.cbxNCOFiles_RG.TabIndex = 6;
            this.cbxNCOFiles_RG.UseVisualStyleBackColor = true;
            // 
            // cbxNCOFiles_RF
            // 
            this.cbxNCOFiles_RF.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxNCOFiles_RF.AutoSize = true;
            this.cbxNCOFiles_RF.Location = new System.Drawing.Point(163, 56);
            this.cbxNCOFiles_RF.Margin = new System.Windows.Forms.Padding(1);
            this.cbxNCOFiles_RF.Name = "cbxNCOFiles_RF";
            this.cbxNCOFiles_RF.Size = new System.Drawing.Size(15, 14);
            this.cbxNCOFiles_RF.TabIndex = 5;
            this.cbxNCOFiles_RF.UseVisualStyleBackColor = true;
            // 
            // lblNCOFiles_RG
            // 
            this.lblNCOFiles_RG.AutoSize = true;
            this.lblNCOFiles_RG.Location = new System.Drawing.Point(10, 72);
            this.lblNCOFiles_RG.Margin = new System.Windows.Forms.Padding(7, 1, 0, 2);
            this.lblNCOFiles_RG.Name = "lblNCOFiles_RG";
            this.lblNCOFiles_RG.Size = new System.Drawing.Size(39, 13);
            this.lblNCOFiles_RG.TabIndex = 2;
            this.lblNCOFiles_RG.Tag = "/T";
            this.lblNCOFiles_RG.Text = "locked";
            // 
            // grpNCFolders
            // 
            this.grpNCFolders.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.grpNCFolders.Controls.Add(this.cbxNCFolder_R);
            this.grpNCFolders.Controls.Add(this.lblNCFolder_R);
            this.grpNCFolders.Controls.Add(this.cbxNCFolder_S);
            this.grpNCFolders.Controls.Add(this.lblNCFolder_S);
            this.grpNCFolders.Controls.Add(this.cbxNCFolder_D);
            this.grpNCFolders.Controls.Add(this.lblNCFolder_D);
            this.grpNCFolders.Controls.Add(this.cbxNCFolder_W);
            this.grpNCFolders.Controls.Add(this.cbxNCFolder_N);
            this.grpNCFolders.Controls.Add(this.cbxNCFolder_ID);
            this.grpNCFolders.Controls.Add(this.cbxNCFolder_CST);
            this.grpNCFolders.Controls.Add(this.lblNCFolder_N);
            this.grpNCFolders.Controls.Add(this.lblNCFolder_ID);
            this.grpNCFolders.Controls.Add(this.lblNCFolder_CST);
            this.grpNCFolders.Controls.Add(this.lblNCFolder_W);
            this.grpNCFolders.Location = new System.Drawing.Point(6, 6);
            this.grpNCFolders.Name = "grpNCFolders";
            this.grpNCFolders.Size = new System.Drawing.Size(333, 179);
            this.grpNCFolders.TabIndex = 0;
            this.grpNCFolders.TabStop = false;
            this.grpNCFolders.Tag = "/T";
            this.grpNCFolders.Text = "NC-Folders";
            // 
            // cbxNCFolder_R
            // 
            this.cbxNCFolder_R.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxNCFolder_R.AutoSize = true;
            this.cbxNCFolder_R.Location = new System.Drawing.Point(163, 32);
            this.cbxNCFolder_R.Margin = new System.Windows.Forms.Padding(1);
            this.cbxNCFolder_R.Name = "cbxNCFolder_R";
            this.cbxNCFolder_R.Size = new System.Drawing.Size(15, 14);
            this.cbxNCFolder_R.TabIndex = 8;
            this.cbxNCFolder_R.UseVisualStyleBackColor = true;
            // 
            // lblNCFolder_R
            // 
            this.lblNCFolder_R.AutoSize = true;
            this.lblNCFolder_R.Location = new System.Drawing.Point(10, 32);
            this.lblNCFolder_R.Margin = new System.Windows.Forms.Padding(7, 1, 0, 2);
            this.lblNCFolder_R.Name = "lblNCFolder_R";
            this.lblNCFolder_R.Size = new System.Drawing.Size(31, 13);
            this.lblNCFolder_R.TabIndex = 0;
            this.lblNCFolder_R.Tag = "/T";
            this.lblNCFolder_R.Text = "open";
            // 
            // cbxNCFolder_S
            // 
            this.cbxNCFolder_S.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxNCFolder_S.AutoSize = true;
            this.cbxNCFolder_S.Location = new System.Drawing.Point(163, 128);
            this.cbxNCFolder_S.Margin = new System.Windows.Forms.Padding(1);
            this.cbxNCFolder_S.Name = "cbxNCFolder_S";
            this.cbxNCFolder_S.Size = new System.Drawing.Size(15, 14);
            this.cbxNCFolder_S.TabIndex = 14;
            this.cbxNCFolder_S.UseVisualStyleBackColor = true;
            // 
            // lblNCFolder_S
            // 
            this.lblNCFolder_S.AutoSize = true;
            this.lblNCFolder_S.Location = new System.Drawing.Point(10, 128);
            this.lblNCFolder_S.Margin = new System.Windows.Forms.Padding(7, 1, 0, 2);
            this.lblNCFolder_S.Name = "lblNCFolder_S";
            this.lblNCFolder_S.Size = new System.Drawing.Size(81, 13);
            this.lblNCFolder_S.TabIndex = 6;
            this.lblNCFolder_S.Tag = "/T";
            this.lblNCFolder_S.Text = "special function";
            // 
            // cbxNCFolder_D
            // 
            this.cbxNCFolder_D.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxNCFolder_D.AutoSize = true;
            this.cbxNCFolder_D.Location = new System.Drawing.Point(163, 112);
            this.cbxNCFolder_D.Margin = new System.Windows.Forms.Padding(1);
            this.cbxNCFolder_D.Name = "cbxNCFolder_D";
            this.cbxNCFolder_D.Size = new System.Drawing.Size(15, 14);
            this.cbxNCFolder_D.TabIndex = 13;
            this.cbxNCFolder_D.UseVisualStyleBackColor = true;
            // 
            // lblNCFolder_D
            // 
            this.lblNCFolder_D.AutoSize = true;
            this.lblNCFolder_D.Location = new System.Drawing.Point(10, 112);
            this.lblNCFolder_D.Margin = new System.Windows.Forms.Padding(7, 1, 0, 2);
            this.lblNCFolder_D.Name = "lblNCFolder_D";
            this.lblNCFolder_D.Size = new System.Drawing.Size(36, 13);
            this.lblNCFolder_D.TabIndex = 5;
            this.lblNCFolder_D.Tag = "/T";
            this.lblNCFolder_D.Text = "delete";
            // 
            // cbxNCFolder_W
            // 
            this.cbxNCFolder_W.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxNCFolder_W.AutoSize = true;
            this.cbxNCFolder_W.Location = new System.Drawing.Point(163, 48);
            this.cbxNCFolder_W.Margin = new System.Windows.Forms.Padding(1);
            this.cbxNCFolder_W.Name = "cbxNCFolder_W";
            this.cbxNCFolder_W.Size = new System.Drawing.Size(15, 14);
            this.cbxNCFolder_W.TabIndex = 9;
            this.cbxNCFolder_W.UseVisualStyleBackColor = true;
            // 
            // cbxNCFolder_N
            // 
            this.cbxNCFolder_N.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxNCFolder_N.AutoSize = true;
            this.cbxNCFolder_N.Location = new System.Drawing.Point(163, 96);
            this.cbxNCFolder_N.Margin = new System.Windows.Forms.Padding(1);
            this.cbxNCFolder_N.Name = "cbxNCFolder_N";
            this.cbxNCFolder_N.Size = new System.Drawing.Size(15, 14);
            this.cbxNCFolder_N.TabIndex = 12;
            this.cbxNCFolder_N.UseVisualStyleBackColor = true;
            // 
            // cbxNCFolder_ID
            // 
            this.cbxNCFolder_ID.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxNCFolder_ID.AutoSize = true;
            this.cbxNCFolder_ID.Location = new System.Drawing.Point(163, 80);
            this.cbxNCFolder_ID.Margin = new System.Windows.Forms.Padding(1);
            this.cbxNCFolder_ID.Name = "cbxNCFolder_ID";
            this.cbxNCFolder_ID.Size = new System.Drawing.Size(15, 14);
            this.cbxNCFolder_ID.TabIndex = 11;
            this.cbxNCFolder_ID.UseVisualStyleBackColor = true;
            // 
            // cbxNCFolder_CST
            // 
            this.cbxNCFolder_CST.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxNCFolder_CST.AutoSize = true;
            this.cbxNCFolder_CST.Location = new System.Drawing.Point(163, 64);
            this.cbxNCFolder_CST.Margin = new System.Windows.Forms.Padding(1);
            this.cbxNCFolder_CST.Name = "cbxNCFolder_CST";
            this.cbxNCFolder_CST.Size = new System.Drawing.Size(15, 14);
            this.cbxNCFolder_CST.TabIndex = 10;
            this.cbxNCFolder_CST.UseVisualStyleBackColor = true;
            // 
            // lblNCFolder_N
            // 
            this.lblNCFolder_N.AutoSize = true;
            this.lblNCFolder_N.Location = new System.Drawing.Point(10, 96);
            this.lblNCFolder_N.Margin = new System.Windows.Forms.Padding(7, 1, 0, 2);
            this.lblNCFolder_N.Name = "lblNCFolder_N";
            this.lblNCFolder_N.Size = new System.Drawing.Size(64, 13);
            this.lblNCFolder_N.TabIndex = 4;
            this.lblNCFolder_N.Tag = "/T";
            this.lblNCFolder_N.Text = "New / Copy";
            // 
            // lblNCFolder_ID
            // 
            this.lblNCFolder_ID.AutoSize = true;
            this.lblNCFolder_ID.Location = new System.Drawing.Point(10, 80);
            this.lblNCFolder_ID.Margin = new System.Windows.Forms.Padding(7, 1, 0, 2);
            this.lblNCFolder_ID.Name = "lblNCFolder_ID";
            this.lblNCFolder_ID.Size = new System.Drawing.Size(106, 13);
            this.lblNCFolder_ID.TabIndex = 3;
            this.lblNCFolder_ID.Tag = "/T";
            this.lblNCFolder_ID.Text = "change Identification";
            // 
            // lblNCFolder_CST
            // 
            this.lblNCFolder_CST.AutoSize = true;
            this.lblNCFolder_CST.Location = new System.Drawing.Point(10, 64);
            this.lblNCFolder_CST.Margin = new System.Windows.Forms.Padding(7, 1, 0, 2);
            this.lblNCFolder_CST.Name = "lblNCFolder_CST";
            this.lblNCFolder_CST.Size = new System.Drawing.Size(71, 13);
            this.lblNCFolder_CST.TabIndex = 2;
            this.lblNCFolder_CST.Tag = "/T";
            this.lblNCFolder_CST.Text = "change State";
            // 
            // lblNCFolder_W
            // 
            this.lblNCFolder_W.AutoSize = true;
            this.lblNCFolder_W.Location = new System.Drawing.Point(10, 48);
            this.lblNCFolder_W.Margin = new System.Windows.Forms.Padding(7, 1, 0, 2);
            this.lblNCFolder_W.Name = "lblNCFolder_W";
            this.lblNCFolder_W.Size = new System.Drawing.Size(43, 13);
            this.lblNCFolder_W.TabIndex = 1;
            this.lblNCFolder_W.Tag = "/T";
            this.lblNCFolder_W.Text = "change";
            // 
            // tabPageWTProcess
            // 
            this.tabPageWTProcess.BackColor = System.Drawing.Color.White;
            this.tabPageWTProcess.Controls.Add(this.grpCommon);
            this.tabPageWTProcess.Controls.Add(this.grpChain);
            this.tabPageWTProcess.Location = new System.Drawing.Point(4, 25);
            this.tabPageWTProcess.Name = "tabPageWTProcess";
            this.tabPageWTProcess.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageWTProcess.Size = new System.Drawing.Size(345, 331);
            this.tabPageWTProcess.TabIndex = 0;
            this.tabPageWTProcess.Tag = "/T";
            this.tabPageWTProcess.Text = "WT-Process";
            // 
            // grpCommon
            // 
            this.grpCommon.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.grpCommon.Controls.Add(this.cbxUnrestrictedNetListEdit);
            this.grpCommon.Controls.Add(this.lblUnrestrictedNetListEdit);
            this.grpCommon.Controls.Add(this.lblW2);
            this.grpCommon.Controls.Add(this.lblR2);
            this.grpCommon.Controls.Add(this.cbxJobMasterW);
            this.grpCommon.Controls.Add(this.cbxDuplosW);
            this.grpCommon.Controls.Add(this.cbxLocationsW);
            this.grpCommon.Controls.Add(this.cbxJobMasterR);
            this.grpCommon.Controls.Add(this.cbxDuplosR);
            this.grpCommon.Controls.Add(this.cbxLocationsR);
            this.grpCommon.Controls.Add(this.lblJobMaster);
            this.grpCommon.Controls.Add(this.lblDuplos);
            this.grpCommon.Controls.Add(this.lblLocations);
            this.grpCommon.Location = new System.Drawing.Point(6, 6);
            this.grpCommon.Name = "grpCommon";
            this.grpCommon.Size = new System.Drawing.Size(336, 117);
            this.grpCommon.TabIndex = 0;
            this.grpCommon.TabStop = false;
            this.grpCommon.Tag = "/T";
            this.grpCommon.Text = "Admin Rights";
            // 
            // cbxUnrestrictedNetListEdit
            // 
            this.cbxUnrestrictedNetListEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxUnrestrictedNetListEdit.AutoSize = true;
            this.cbxUnrestrictedNetListEdit.Location = new System.Drawing.Point(223, 80);
            this.cbxUnrestrictedNetListEdit.Margin = new System.Windows.Forms.Padding(1);
            this.cbxUnrestrictedNetListEdit.Name = "cbxUnrestrictedNetListEdit";
            this.cbxUnrestrictedNetListEdit.Size = new System.Drawing.Size(15, 14);
            this.cbxUnrestrictedNetListEdit.TabIndex = 18;
            this.cbxUnrestrictedNetListEdit.UseVisualStyleBackColor = true;
            // 
            // lblUnrestrictedNetListEdit
            // 
            this.lblUnrestrictedNetListEdit.AutoSize = true;
            this.lblUnrestrictedNetListEdit.Location = new System.Drawing.Point(10, 80);
            this.lblUnrestrictedNetListEdit.Margin = new System.Windows.Forms.Padding(7, 1, 0, 2);
            this.lblUnrestrictedNetListEdit.Name = "lblUnrestrictedNetListEdit";
            this.lblUnrestrictedNetListEdit.Size = new System.Drawing.Size(115, 13);
            this.lblUnrestrictedNetListEdit.TabIndex = 17;
            this.lblUnrestrictedNetListEdit.Tag = "/T";
            this.lblUnrestrictedNetListEdit.Text = "UnrestrictedNetListEdit";
            // 
            // lblW2
            // 
            this.lblW2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblW2.BackColor = System.Drawing.Color.Transparent;
            this.lblW2.Location = new System.Drawing.Point(202, 16);
            this.lblW2.Name = "lblW2";
            this.lblW2.Size = new System.Drawing.Size(56, 13);
            this.lblW2.TabIndex = 11;
            this.lblW2.Tag = "/T";
            this.lblW2.Text = "Write";
            this.lblW2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblR2
            // 
            this.lblR2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblR2.BackColor = System.Drawing.Color.Transparent;
            this.lblR2.Location = new System.Drawing.Point(142, 16);
            this.lblR2.Name = "lblR2";
            this.lblR2.Size = new System.Drawing.Size(56, 13);
            this.lblR2.TabIndex = 5;
            this.lblR2.Tag = "/T";
            this.lblR2.Text = "Read";
            this.lblR2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // cbxJobMasterW
            // 
            this.cbxJobMasterW.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxJobMasterW.AutoSize = true;
            this.cbxJobMasterW.Location = new System.Drawing.Point(223, 64);
            this.cbxJobMasterW.Margin = new System.Windows.Forms.Padding(1);
            this.cbxJobMasterW.Name = "cbxJobMasterW";
            this.cbxJobMasterW.Size = new System.Drawing.Size(15, 14);
            this.cbxJobMasterW.TabIndex = 14;
            this.cbxJobMasterW.UseVisualStyleBackColor = true;
            // 
            // cbxDuplosW
            // 
            this.cbxDuplosW.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxDuplosW.AutoSize = true;
            this.cbxDuplosW.Location = new System.Drawing.Point(223, 48);
            this.cbxDuplosW.Margin = new System.Windows.Forms.Padding(1);
            this.cbxDuplosW.Name = "cbxDuplosW";
            this.cbxDuplosW.Size = new System.Drawing.Size(15, 14);
            this.cbxDuplosW.TabIndex = 13;
            this.cbxDuplosW.UseVisualStyleBackColor = true;
            // 
            // cbxLocationsW
            // 
            this.cbxLocationsW.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxLocationsW.AutoSize = true;
            this.cbxLocationsW.Location = new System.Drawing.Point(223, 32);
            this.cbxLocationsW.Margin = new System.Windows.Forms.Padding(1);
            this.cbxLocationsW.Name = "cbxLocationsW";
            this.cbxLocationsW.Size = new System.Drawing.Size(15, 14);
            this.cbxLocationsW.TabIndex = 12;
            this.cbxLocationsW.UseVisualStyleBackColor = true;
            // 
            // cbxJobMasterR
            // 
            this.cbxJobMasterR.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxJobMasterR.AutoSize = true;
            this.cbxJobMasterR.Location = new System.Drawing.Point(163, 64);
            this.cbxJobMasterR.Margin = new System.Windows.Forms.Padding(1);
            this.cbxJobMasterR.Name = "cbxJobMasterR";
            this.cbxJobMasterR.Size = new System.Drawing.Size(15, 14);
            this.cbxJobMasterR.TabIndex = 8;
            this.cbxJobMasterR.UseVisualStyleBackColor = true;
            // 
            // cbxDuplosR
            // 
            this.cbxDuplosR.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxDuplosR.AutoSize = true;
            this.cbxDuplosR.Location = new System.Drawing.Point(163, 48);
            this.cbxDuplosR.Margin = new System.Windows.Forms.Padding(1);
            this.cbxDuplosR.Name = "cbxDuplosR";
            this.cbxDuplosR.Size = new System.Drawing.Size(15, 14);
            this.cbxDuplosR.TabIndex = 7;
            this.cbxDuplosR.UseVisualStyleBackColor = true;
            // 
            // cbxLocationsR
            // 
            this.cbxLocationsR.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxLocationsR.AutoSize = true;
            this.cbxLocationsR.Location = new System.Drawing.Point(163, 32);
            this.cbxLocationsR.Margin = new System.Windows.Forms.Padding(1);
            this.cbxLocationsR.Name = "cbxLocationsR";
            this.cbxLocationsR.Size = new System.Drawing.Size(15, 14);
            this.cbxLocationsR.TabIndex = 6;
            this.cbxLocationsR.UseVisualStyleBackColor = true;
            // 
            // lblJobMaster
            // 
            this.lblJobMaster.AutoSize = true;
            this.lblJobMaster.Location = new System.Drawing.Point(10, 64);
            this.lblJobMaster.Margin = new System.Windows.Forms.Padding(7, 1, 0, 2);
            this.lblJobMaster.Name = "lblJobMaster";
            this.lblJobMaster.Size = new System.Drawing.Size(59, 13);
            this.lblJobMaster.TabIndex = 2;
            this.lblJobMaster.Tag = "/T";
            this.lblJobMaster.Text = "Job-Master";
            // 
            // lblDuplos
            // 
            this.lblDuplos.AutoSize = true;
            this.lblDuplos.Location = new System.Drawing.Point(10, 48);
            this.lblDuplos.Margin = new System.Windows.Forms.Padding(7, 1, 0, 2);
            this.lblDuplos.Name = "lblDuplos";
            this.lblDuplos.Size = new System.Drawing.Size(40, 13);
            this.lblDuplos.TabIndex = 1;
            this.lblDuplos.Tag = "/T";
            this.lblDuplos.Text = "Duplos";
            // 
            // lblLocations
            // 
            this.lblLocations.AutoSize = true;
            this.lblLocations.Location = new System.Drawing.Point(10, 32);
            this.lblLocations.Margin = new System.Windows.Forms.Padding(7, 1, 0, 2);
            this.lblLocations.Name = "lblLocations";
            this.lblLocations.Size = new System.Drawing.Size(53, 13);
            this.lblLocations.TabIndex = 0;
            this.lblLocations.Tag = "/T";
            this.lblLocations.Text = "Locations";
            // 
            // grpChain
            // 
            this.grpChain.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.grpChain.Controls.Add(this.lblW3);
            this.grpChain.Controls.Add(this.lblR3);
            this.grpChain.Controls.Add(this.cbxJC80W);
            this.grpChain.Controls.Add(this.cbxJC70W);
            this.grpChain.Controls.Add(this.cbxJC60W);
            this.grpChain.Controls.Add(this.cbxJC50W);
            this.grpChain.Controls.Add(this.cbxJC80R);
            this.grpChain.Controls.Add(this.cbxJC70R);
            this.grpChain.Controls.Add(this.cbxJC60R);
            this.grpChain.Controls.Add(this.cbxJC50R);
            this.grpChain.Controls.Add(this.lblJC80);
            this.grpChain.Controls.Add(this.lblJC70);
            this.grpChain.Controls.Add(this.lblJC60);
            this.grpChain.Controls.Add(this.lblJC50);
            this.grpChain.Controls.Add(this.cbxJC40W);
            this.grpChain.Controls.Add(this.cbxJC30W);
            this.grpChain.Controls.Add(this.cbxJC20W);
            this.grpChain.Controls.Add(this.cbxJC10W);
            this.grpChain.Controls.Add(this.cbxJC00W);
            this.grpChain.Controls.Add(this.cbxJC40R);
            this.grpChain.Controls.Add(this.cbxJC30R);
            this.grpChain.Controls.Add(this.cbxJC20R);
            this.grpChain.Controls.Add(this.cbxJC10R);
            this.grpChain.Controls.Add(this.cbxJC00R);
            this.grpChain.Controls.Add(this.lblJC40);
            this.grpChain.Controls.Add(this.lblJC30);
            this.grpChain.Controls.Add(this.lblJC20);
            this.grpChain.Controls.Add(this.lblJC10);
            this.grpChain.Controls.Add(this.lblJC00);
            this.grpChain.Location = new System.Drawing.Point(6, 148);
            this.grpChain.Name = "grpChain";
            this.grpChain.Size = new System.Drawing.Size(333, 180);
            this.grpChain.TabIndex = 1;
            this.grpChain.TabStop = false;
            this.grpChain.Tag = "/T";
            this.grpChain.Text = "Process-Chain Rights";
            // 
            // lblW3
            // 
            this.lblW3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblW3.BackColor = System.Drawing.Color.Transparent;
            this.lblW3.Location = new System.Drawing.Point(202, 16);
            this.lblW3.Name = "lblW3";
            this.lblW3.Size = new System.Drawing.Size(56, 13);
            this.lblW3.TabIndex = 19;
            this.lblW3.Tag = "/T";
            this.lblW3.Text = "Write";
            this.lblW3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblR3
            // 
            this.lblR3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblR3.BackColor = System.Drawing.Color.Transparent;
            this.lblR3.Location = new System.Drawing.Point(142, 16);
            this.lblR3.Name = "lblR3";
            this.lblR3.Size = new System.Drawing.Size(56, 13);
            this.lblR3.TabIndex = 9;
            this.lblR3.Tag = "/T";
            this.lblR3.Text = "Read";
            this.lblR3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // cbxJC80W
            // 
            this.cbxJC80W.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxJC80W.AutoSize = true;
            this.cbxJC80W.Location = new System.Drawing.Point(223, 160);
            this.cbxJC80W.Margin = new System.Windows.Forms.Padding(1);
            this.cbxJC80W.Name = "cbxJC80W";
            this.cbxJC80W.Size = new System.Drawing.Size(15, 14);
            this.cbxJC80W.TabIndex = 28;
            this.cbxJC80W.UseVisualStyleBackColor = true;
            // 
            // cbxJC70W
            // 
            this.cbxJC70W.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxJC70W.AutoSize = true;
            this.cbxJC70W.Location = new System.Drawing.Point(223, 144);
            this.cbxJC70W.Margin = new System.Windows.Forms.Padding(1);
            this.cbxJC70W.Name = "cbxJC70W";
            this.cbxJC70W.Size = new System.Drawing.Size(15, 14);
            this.cbxJC70W.TabIndex = 27;
            this.cbxJC70W.UseVisualStyleBackColor = true;
            // 
            // cbxJC60W
            // 
            this.cbxJC60W.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxJC60W.AutoSize = true;
            this.cbxJC60W.Location = new System.Drawing.Point(223, 128);
            this.cbxJC60W.Margin = new System.Windows.Forms.Padding(1);
            this.cbxJC60W.Name = "cbxJC60W";
            this.cbxJC60W.Size = new System.Drawing.Size(15, 14);
            this.cbxJC60W.TabIndex = 26;
            this.cbxJC60W.UseVisualStyleBackColor = true;
            // 
            // cbxJC50W
            // 
            this.cbxJC50W.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxJC50W.AutoSize = true;
            this.cbxJC50W.Location = new System.Drawing.Point(223, 112);
            this.cbxJC50W.Margin = new System.Windows.Forms.Padding(1);
            this.cbxJC50W.Name = "cbxJC50W";
            this.cbxJC50W.Size = new System.Drawing.Size(15, 14);
            this.cbxJC50W.TabIndex = 25;
            this.cbxJC50W.UseVisualStyleBackColor = true;
            // 
            // cbxJC80R
            // 
            this.cbxJC80R.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxJC80R.AutoSize = true;
            this.cbxJC80R.Location = new System.Drawing.Point(163, 160);
            this.cbxJC80R.Margin = new System.Windows.Forms.Padding(1);
            this.cbxJC80R.Name = "cbxJC80R";
            this.cbxJC80R.Size = new System.Drawing.Size(15, 14);
            this.cbxJC80R.TabIndex = 18;
            this.cbxJC80R.UseVisualStyleBackColor = true;
            // 
            // cbxJC70R
            // 
            this.cbxJC70R.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxJC70R.AutoSize = true;
            this.cbxJC70R.Location = new System.Drawing.Point(163, 144);
            this.cbxJC70R.Margin = new System.Windows.Forms.Padding(1);
            this.cbxJC70R.Name = "cbxJC70R";
            this.cbxJC70R.Size = new System.Drawing.Size(15, 14);
            this.cbxJC70R.TabIndex = 17;
            this.cbxJC70R.UseVisualStyleBackColor = true;
            // 
            // cbxJC60R
            // 
            this.cbxJC60R.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxJC60R.AutoSize = true;
            this.cbxJC60R.Location = new System.Drawing.Point(163, 128);
            this.cbxJC60R.Margin = new System.Windows.Forms.Padding(1);
            this.cbxJC60R.Name = "cbxJC60R";
            this.cbxJC60R.Size = new System.Drawing.Size(15, 14);
            this.cbxJC60R.TabIndex = 16;
            this.cbxJC60R.UseVisualStyleBackColor = true;
            // 
            // cbxJC50R
            // 
            this.cbxJC50R.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxJC50R.AutoSize = true;
            this.cbxJC50R.Location = new System.Drawing.Point(163, 112);
            this.cbxJC50R.Margin = new System.Windows.Forms.Padding(1);
            this.cbxJC50R.Name = "cbxJC50R";
            this.cbxJC50R.Size = new System.Drawing.Size(15, 14);
            this.cbxJC50R.TabIndex = 15;
            this.cbxJC50R.UseVisualStyleBackColor = true;
            // 
            // lblJC80
            // 
            this.lblJC80.AutoSize = true;
            this.lblJC80.Location = new System.Drawing.Point(10, 160);
            this.lblJC80.Margin = new System.Windows.Forms.Padding(7, 1, 0, 2);
            this.lblJC80.Name = "lblJC80";
            this.lblJC80.Size = new System.Drawing.Size(19, 13);
            this.lblJC80.TabIndex = 8;
            this.lblJC80.Tag = "/T";
            this.lblJC80.Text = "80";
            // 
            // lblJC70
            // 
            this.lblJC70.AutoSize = true;
            this.lblJC70.Location = new System.Drawing.Point(10, 144);
            this.lblJC70.Margin = new System.Windows.Forms.Padding(7, 1, 0, 2);
            this.lblJC70.Name = "lblJC70";
            this.lblJC70.Size = new System.Drawing.Size(19, 13);
            this.lblJC70.TabIndex = 7;
            this.lblJC70.Tag = "/T";
            this.lblJC70.Text = "70";
            // 
            // lblJC60
            // 
            this.lblJC60.AutoSize = true;
            this.lblJC60.Location = new System.Drawing.Point(10, 128);
            this.lblJC60.Margin = new System.Windows.Forms.Padding(7, 1, 0, 2);
            this.lblJC60.Name = "lblJC60";
            this.lblJC60.Size = new System.Drawing.Size(19, 13);
            this.lblJC60.TabIndex = 6;
            this.lblJC60.Tag = "/T";
            this.lblJC60.Text = "60";
            // 
            // lblJC50
            // 
            this.lblJC50.AutoSize = true;
            this.lblJC50.Location = new System.Drawing.Point(10, 112);
            this.lblJC50.Margin = new System.Windows.Forms.Padding(7, 1, 0, 2);
            this.lblJC50.Name = "lblJC50";
            this.lblJC50.Size = new System.Drawing.Size(19, 13);
            this.lblJC50.TabIndex = 5;
            this.lblJC50.Tag = "/T";
            this.lblJC50.Text = "50";
            // 
            // cbxJC40W
            // 
            this.cbxJC40W.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxJC40W.AutoSize = true;
            this.cbxJC40W.Location = new System.Drawing.Point(223, 96);
            this.cbxJC40W.Margin = new System.Windows.Forms.Padding(1);
            this.cbxJC40W.Name = "cbxJC40W";
            this.cbxJC40W.Size = new System.Drawing.Size(15, 14);
            this.cbxJC40W.TabIndex = 24;
            this.cbxJC40W.UseVisualStyleBackColor = true;
            // 
            // cbxJC30W
            // 
            this.cbxJC30W.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxJC30W.AutoSize = true;
            this.cbxJC30W.Location = new System.Drawing.Point(223, 80);
            this.cbxJC30W.Margin = new System.Windows.Forms.Padding(1);
            this.cbxJC30W.Name = "cbxJC30W";
            this.cbxJC30W.Size = new System.Drawing.Size(15, 14);
            this.cbxJC30W.TabIndex = 23;
            this.cbxJC30W.UseVisualStyleBackColor = true;
            // 
            // cbxJC20W
            // 
            this.cbxJC20W.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxJC20W.AutoSize = true;
            this.cbxJC20W.Location = new System.Drawing.Point(223, 64);
            this.cbxJC20W.Margin = new System.Windows.Forms.Padding(1);
            this.cbxJC20W.Name = "cbxJC20W";
            this.cbxJC20W.Size = new System.Drawing.Size(15, 14);
            this.cbxJC20W.TabIndex = 22;
            this.cbxJC20W.UseVisualStyleBackColor = true;
            // 
            // cbxJC10W
            // 
            this.cbxJC10W.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxJC10W.AutoSize = true;
            this.cbxJC10W.Location = new System.Drawing.Point(223, 48);
            this.cbxJC10W.Margin = new System.Windows.Forms.Padding(1);
            this.cbxJC10W.Name = "cbxJC10W";
            this.cbxJC10W.Size = new System.Drawing.Size(15, 14);
            this.cbxJC10W.TabIndex = 21;
            this.cbxJC10W.UseVisualStyleBackColor = true;
            // 
            // cbxJC00W
            // 
            this.cbxJC00W.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxJC00W.AutoSize = true;
            this.cbxJC00W.Location = new System.Drawing.Point(223, 32);
            this.cbxJC00W.Margin = new System.Windows.Forms.Padding(1);
            this.cbxJC00W.Name = "cbxJC00W";
            this.cbxJC00W.Size = new System.Drawing.Size(15, 14);
            this.cbxJC00W.TabIndex = 20;
            this.cbxJC00W.UseVisualStyleBackColor = true;
            // 
            // cbxJC40R
            // 
            this.cbxJC40R.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxJC40R.AutoSize = true;
            this.cbxJC40R.Location = new System.Drawing.Point(163, 96);
            this.cbxJC40R.Margin = new System.Windows.Forms.Padding(1);
            this.cbxJC40R.Name = "cbxJC40R";
            this.cbxJC40R.Size = new System.Drawing.Size(15, 14);
            this.cbxJC40R.TabIndex = 14;
            this.cbxJC40R.UseVisualStyleBackColor = true;
            // 
            // cbxJC30R
            // 
            this.cbxJC30R.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxJC30R.AutoSize = true;
            this.cbxJC30R.Location = new System.Drawing.Point(163, 80);
            this.cbxJC30R.Margin = new System.Windows.Forms.Padding(1);
            this.cbxJC30R.Name = "cbxJC30R";
            this.cbxJC30R.Size = new System.Drawing.Size(15, 14);
            this.cbxJC30R.TabIndex = 13;
            this.cbxJC30R.UseVisualStyleBackColor = true;
            // 
            // cbxJC20R
            // 
            this.cbxJC20R.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxJC20R.AutoSize = true;
            this.cbxJC20R.Location = new System.Drawing.Point(163, 64);
            this.cbxJC20R.Margin = new System.Windows.Forms.Padding(1);
            this.cbxJC20R.Name = "cbxJC20R";
            this.cbxJC20R.Size = new System.Drawing.Size(15, 14);
            this.cbxJC20R.TabIndex = 12;
            this.cbxJC20R.UseVisualStyleBackColor = true;
            // 
            // cbxJC10R
            // 
            this.cbxJC10R.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxJC10R.AutoSize = true;
            this.cbxJC10R.Location = new System.Drawing.Point(163, 48);
            this.cbxJC10R.Margin = new System.Windows.Forms.Padding(1);
            this.cbxJC10R.Name = "cbxJC10R";
            this.cbxJC10R.Size = new System.Drawing.Size(15, 14);
            this.cbxJC10R.TabIndex = 11;
            this.cbxJC10R.UseVisualStyleBackColor = true;
            // 
            // cbxJC00R
            // 
            this.cbxJC00R.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxJC00R.AutoSize = true;
            this.cbxJC00R.Location = new System.Drawing.Point(163, 32);
            this.cbxJC00R.Margin = new System.Windows.Forms.Padding(1);
            this.cbxJC00R.Name = "cbxJC00R";
            this.cbxJC00R.Size = new System.Drawing.Size(15, 14);
            this.cbxJC00R.TabIndex = 10;
            this.cbxJC00R.UseVisualStyleBackColor = true;
            this.cbxJC00R.Visible = false;
            // 
            // lblJC40
            // 
            this.lblJC40.AutoSize = true;
            this.lblJC40.Location = new System.Drawing.Point(10, 96);
            this.lblJC40.Margin = new System.Windows.Forms.Padding(7, 1, 0, 2);
            this.lblJC40.Name = "lblJC40";
            this.lblJC40.Size = new System.Drawing.Size(19, 13);
            this.lblJC40.TabIndex = 4;
            this.lblJC40.Tag = "/T";
            this.lblJC40.Text = "40";
            // 
            // lblJC30
            // 
            this.lblJC30.AutoSize = true;
            this.lblJC30.Location = new System.Drawing.Point(10, 80);
            this.lblJC30.Margin = new System.Windows.Forms.Padding(7, 1, 0, 2);
            this.lblJC30.Name = "lblJC30";
            this.lblJC30.Size = new System.Drawing.Size(19, 13);
            this.lblJC30.TabIndex = 3;
            this.lblJC30.Tag = "/T";
            this.lblJC30.Text = "30";
            // 
            // lblJC20
            // 
            this.lblJC20.AutoSize = true;
            this.lblJC20.Location = new System.Drawing.Point(10, 64);
            this.lblJC20.Margin = new System.Windows.Forms.Padding(7, 1, 0, 2);
            this.lblJC20.Name = "lblJC20";
            this.lblJC20.Size = new System.Drawing.Size(19, 13);
            this.lblJC20.TabIndex = 2;
            this.lblJC20.Tag = "/T";
            this.lblJC20.Text = "20";
            // 
            // lblJC10
            // 
            this.lblJC10.AutoSize = true;
            this.lblJC10.Location = new System.Drawing.Point(10, 48);
            this.lblJC10.Margin = new System.Windows.Forms.Padding(7, 1, 0, 2);
            this.lblJC10.Name = "lblJC10";
            this.lblJC10.Size = new System.Drawing.Size(19, 13);
            this.lblJC10.TabIndex = 1;
            this.lblJC10.Tag = "/T";
            this.lblJC10.Text = "10";
            // 
            // lblJC00
            // 
            this.lblJC00.AutoSize = true;
            this.lblJC00.Location = new System.Drawing.Point(10, 32);
            this.lblJC00.Margin = new System.Windows.Forms.Padding(7, 1, 0, 2);
            this.lblJC00.Name = "lblJC00";
            this.lblJC00.Size = new System.Drawing.Size(19, 13);
            this.lblJC00.TabIndex = 0;
            this.lblJC00.Tag = "/T";
            this.lblJC00.Text = "00";
            // 
            // tabPageModules
            // 
            this.tabPageModules.BackColor = System.Drawing.Color.White;
            this.tabPageModules.Controls.Add(this.grpOtherModules);
            this.tabPageModules.Controls.Add(this.grpRCRights);
            this.tabPageModules.Controls.Add(this.grpLogistics);
            this.tabPageModules.Location = new System.Drawing.Point(4, 25);
            this.tabPageModules.Name = "tabPageModules";
            this.tabPageModules.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageModules.Size = new System.Drawing.Size(345, 331);
            this.tabPageModules.TabIndex = 5;
            this.tabPageModules.Tag = "/T";
            this.tabPageModules.Text = "Modules Access";
            // 
            // grpOtherModules
            // 
            this.grpOtherModules.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.grpOtherModules.Controls.Add(this.lblA3);
            this.grpOtherModules.Controls.Add(this.cbxPresetting);
            this.grpOtherModules.Controls.Add(this.cbxRptDesigner);
            this.grpOtherModules.Controls.Add(this.cbxMEM);
            this.grpOtherModules.Controls.Add(this.lblRptDesigner);
            this.grpOtherModules.Controls.Add(this.lblMEM);
            this.grpOtherModules.Controls.Add(this.lblPresetting);
            this.grpOtherModules.Location = new System.Drawing.Point(6, 198);
            this.grpOtherModules.Name = "grpOtherModules";
            this.grpOtherModules.Size = new System.Drawing.Size(333, 124);
            this.grpOtherModules.TabIndex = 7;
            this.grpOtherModules.TabStop = false;
            this.grpOtherModules.Tag = "/T";
            this.grpOtherModules.Text = "Other Modules";
            // 
            // cbxDXSearchPublicChange
            // 
            this.cbxDXSearchPublicChange.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxDXSearchPublicChange.AutoSize = true;
            this.cbxDXSearchPublicChange.Location = new System.Drawing.Point(159, 82);
            this.cbxDXSearchPublicChange.Margin = new System.Windows.Forms.Padding(1);
            this.cbxDXSearchPublicChange.Name = "cbxDXSearchPublicChange";
            this.cbxDXSearchPublicChange.Size = new System.Drawing.Size(15, 14);
            this.cbxDXSearchPublicChange.TabIndex = 20;
            this.cbxDXSearchPublicChange.UseVisualStyleBackColor = true;
            // 
            // lblDXSearchPublicChange
            // 
            this.lblDXSearchPublicChange.AutoSize = true;
            this.lblDXSearchPublicChange.Location = new System.Drawing.Point(10, 82);
            this.lblDXSearchPublicChange.Margin = new System.Windows.Forms.Padding(7, 1, 0, 2);
            this.lblDXSearchPublicChange.Name = "lblDXSearchPublicChange";
            this.lblDXSearchPublicChange.Size = new System.Drawing.Size(102, 13);
            this.lblDXSearchPublicChange.TabIndex = 19;
            this.lblDXSearchPublicChange.Tag = "/T";
            this.lblDXSearchPublicChange.Text = "Change public filters";
            // 
            // lblA3
            // 
            this.lblA3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblA3.BackColor = System.Drawing.Color.Transparent;
            this.lblA3.Location = new System.Drawing.Point(142, 16);
            this.lblA3.Name = "lblA3";
            this.lblA3.Size = new System.Drawing.Size(53, 15);
            this.lblA3.TabIndex = 3;
            this.lblA3.Tag = "/T";
            this.lblA3.Text = "Access";
            this.lblA3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // cbxPresetting
            // 
            this.cbxPresetting.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxPresetting.AutoSize = true;
            this.cbxPresetting.Location = new System.Drawing.Point(163, 32);
            this.cbxPresetting.Margin = new System.Windows.Forms.Padding(1);
            this.cbxPresetting.Name = "cbxPresetting";
            this.cbxPresetting.Size = new System.Drawing.Size(15, 14);
            this.cbxPresetting.TabIndex = 4;
            this.cbxPresetting.UseVisualStyleBackColor = true;
            // 
            // cbxRptDesigner
            // 
            this.cbxRptDesigner.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxRptDesigner.AutoSize = true;
            this.cbxRptDesigner.Location = new System.Drawing.Point(163, 80);
            this.cbxRptDesigner.Margin = new System.Windows.Forms.Padding(1);
            this.cbxRptDesigner.Name = "cbxRptDesigner";
            this.cbxRptDesigner.Size = new System.Drawing.Size(15, 14);
            this.cbxRptDesigner.TabIndex = 6;
            this.cbxRptDesigner.UseVisualStyleBackColor = true;
            // 
            // cbxMEM
            // 
            this.cbxMEM.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxMEM.AutoSize = true;
            this.cbxMEM.Location = new System.Drawing.Point(163, 48);
            this.cbxMEM.Margin = new System.Windows.Forms.Padding(1);
            this.cbxMEM.Name = "cbxMEM";
            this.cbxMEM.Size = new System.Drawing.Size(15, 14);
            this.cbxMEM.TabIndex = 5;
            this.cbxMEM.UseVisualStyleBackColor = true;
            // 
            // lblRptDesigner
            // 
            this.lblRptDesigner.AutoSize = true;
            this.lblRptDesigner.Location = new System.Drawing.Point(10, 80);
            this.lblRptDesigner.Margin = new System.Windows.Forms.Padding(7, 1, 0, 2);
            this.lblRptDesigner.Name = "lblRptDesigner";
            this.lblRptDesigner.Size = new System.Drawing.Size(84, 13);
            this.lblRptDesigner.TabIndex = 2;
            this.lblRptDesigner.Tag = "/T";
            this.lblRptDesigner.Text = "Report Designer";
            // 
            // lblMEM
            // 
            this.lblMEM.Location = new System.Drawing.Point(10, 48);
            this.lblMEM.Margin = new System.Windows.Forms.Padding(7, 1, 0, 2);
            this.lblMEM.Name = "lblMEM";
            this.lblMEM.Size = new System.Drawing.Size(152, 29);
            this.lblMEM.TabIndex = 1;
            this.lblMEM.Tag = "/T";
            this.lblMEM.Text = "Measurement Equipment Manager";
            // 
            // lblPresetting
            // 
            this.lblPresetting.AutoSize = true;
            this.lblPresetting.Location = new System.Drawing.Point(10, 32);
            this.lblPresetting.Margin = new System.Windows.Forms.Padding(7, 1, 0, 2);
            this.lblPresetting.Name = "lblPresetting";
            this.lblPresetting.Size = new System.Drawing.Size(54, 13);
            this.lblPresetting.TabIndex = 0;
            this.lblPresetting.Tag = "/T";
            this.lblPresetting.Text = "Presetting";
            // 
            // grpRCRights
            // 
            this.grpRCRights.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.grpRCRights.Controls.Add(this.cbxRCCascade);
            this.grpRCRights.Controls.Add(this.cbxRCTracking);
            this.grpRCRights.Controls.Add(this.cbxRCSettingsManagement);
            this.grpRCRights.Controls.Add(this.lblRCCascade);
            this.grpRCRights.Controls.Add(this.lblRCTracking);
            this.grpRCRights.Controls.Add(this.lblRCSettingsManagement);
            this.grpRCRights.Location = new System.Drawing.Point(6, 102);
            this.grpRCRights.Name = "grpRCRights";
            this.grpRCRights.Size = new System.Drawing.Size(333, 90);
            this.grpRCRights.TabIndex = 2;
            this.grpRCRights.TabStop = false;
            this.grpRCRights.Tag = "/T";
            this.grpRCRights.Text = "Revision Control Rights";
            // 
            // cbxRCCascade
            // 
            this.cbxRCCascade.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxRCCascade.AutoSize = true;
            this.cbxRCCascade.Enabled = false;
            this.cbxRCCascade.Location = new System.Drawing.Point(163, 64);
            this.cbxRCCascade.Margin = new System.Windows.Forms.Padding(1);
            this.cbxRCCascade.Name = "cbxRCCascade";
            this.cbxRCCascade.Size = new System.Drawing.Size(15, 14);
            this.cbxRCCascade.TabIndex = 5;
            this.cbxRCCascade.UseVisualStyleBackColor = true;
            // 
            // cbxRCTracking
            // 
            this.cbxRCTracking.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxRCTracking.AutoSize = true;
            this.cbxRCTracking.Location = new System.Drawing.Point(163, 48);
            this.cbxRCTracking.Margin = new System.Windows.Forms.Padding(1);
            this.cbxRCTracking.Name = "cbxRCTracking";
            this.cbxRCTracking.Size = new System.Drawing.Size(15, 14);
            this.cbxRCTracking.TabIndex = 4;
            this.cbxRCTracking.UseVisualStyleBackColor = true;
            // 
            // cbxRCSettingsManagement
            // 
            this.cbxRCSettingsManagement.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxRCSettingsManagement.AutoSize = true;
            this.cbxRCSettingsManagement.Location = new System.Drawing.Point(163, 32);
            this.cbxRCSettingsManagement.Margin = new System.Windows.Forms.Padding(1);
            this.cbxRCSettingsManagement.Name = "cbxRCSettingsManagement";
            this.cbxRCSettingsManagement.Size = new System.Drawing.Size(15, 14);
            this.cbxRCSettingsManagement.TabIndex = 3;
            this.cbxRCSettingsManagement.UseVisualStyleBackColor = true;
            // 
            // lblRCCascade
            // 
            this.lblRCCascade.AutoSize = true;
            this.lblRCCascade.Enabled = false;
            this.lblRCCascade.Location = new System.Drawing.Point(10, 64);
            this.lblRCCascade.Margin = new System.Windows.Forms.Padding(7, 1, 0, 2);
            this.lblRCCascade.Name = "lblRCCascade";
            this.lblRCCascade.Size = new System.Drawing.Size(94, 13);
            this.lblRCCascade.TabIndex = 2;
            this.lblRCCascade.Tag = "/T";
            this.lblRCCascade.Text = "Cascade Changes";
            // 
            // lblRCTracking
            // 
            this.lblRCTracking.AutoSize = true;
            this.lblRCTracking.Location = new System.Drawing.Point(10, 48);
            this.lblRCTracking.Margin = new System.Windows.Forms.Padding(7, 1, 0, 2);
            this.lblRCTracking.Name = "lblRCTracking";
            this.lblRCTracking.Size = new System.Drawing.Size(72, 13);
            this.lblRCTracking.TabIndex = 1;
            this.lblRCTracking.Tag = "/T";
            this.lblRCTracking.Text = "State Change";
            // 
            // lblRCSettingsManagement
            // 
            this.lblRCSettingsManagement.AutoSize = true;
            this.lblRCSettingsManagement.Location = new System.Drawing.Point(10, 32);
            this.lblRCSettingsManagement.Margin = new System.Windows.Forms.Padding(7, 1, 0, 2);
            this.lblRCSettingsManagement.Name = "lblRCSettingsManagement";
            this.lblRCSettingsManagement.Size = new System.Drawing.Size(110, 13);
            this.lblRCSettingsManagement.TabIndex = 0;
            this.lblRCSettingsManagement.Tag = "/T";
            this.lblRCSettingsManagement.Text = "Settings Management";
            // 
            // grpLogistics
            // 
            this.grpLogistics.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.grpLogistics.Controls.Add(this.lblA2);
            this.grpLogistics.Controls.Add(this.cbxAddresses);
            this.grpLogistics.Controls.Add(this.cbxLogisticsSetup);
            this.grpLogistics.Controls.Add(this.cbxPriceList);
            this.grpLogistics.Controls.Add(this.lblLogisticsSetup);
            this.grpLogistics.Controls.Add(this.lblPriceList);
            this.grpLogistics.Controls.Add(this.lblAddresses);
            this.grpLogistics.Location = new System.Drawing.Point(6, 6);
            this.grpLogistics.Name = "grpLogistics";
            this.grpLogistics.Size = new System.Drawing.Size(333, 90);
            this.grpLogistics.TabIndex = 1;
            this.grpLogistics.TabStop = false;
            this.grpLogistics.Tag = "/T";
            this.grpLogistics.Text = "Logistics";
            // 
            // lblA2
            // 
            this.lblA2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblA2.BackColor = System.Drawing.Color.Transparent;
            this.lblA2.Location = new System.Drawing.Point(142, 16);
            this.lblA2.Name = "lblA2";
            this.lblA2.Size = new System.Drawing.Size(53, 15);
            this.lblA2.TabIndex = 3;
            this.lblA2.Tag = "/T";
            this.lblA2.Text = "Access";
            this.lblA2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // cbxAddresses
            // 
            this.cbxAddresses.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxAddresses.AutoSize = true;
            this.cbxAddresses.Location = new System.Drawing.Point(163, 32);
            this.cbxAddresses.Margin = new System.Windows.Forms.Padding(1);
            this.cbxAddresses.Name = "cbxAddresses";
            this.cbxAddresses.Size = new System.Drawing.Size(15, 14);
            this.cbxAddresses.TabIndex = 4;
            this.cbxAddresses.UseVisualStyleBackColor = true;
            // 
            // cbxLogisticsSetup
            // 
            this.cbxLogisticsSetup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxLogisticsSetup.AutoSize = true;
            this.cbxLogisticsSetup.Location = new System.Drawing.Point(163, 64);
            this.cbxLogisticsSetup.Margin = new System.Windows.Forms.Padding(1);
            this.cbxLogisticsSetup.Name = "cbxLogisticsSetup";
            this.cbxLogisticsSetup.Size = new System.Drawing.Size(15, 14);
            this.cbxLogisticsSetup.TabIndex = 6;
            this.cbxLogisticsSetup.UseVisualStyleBackColor = true;
            // 
            // cbxPriceList
            // 
            this.cbxPriceList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxPriceList.AutoSize = true;
            this.cbxPriceList.Location = new System.Drawing.Point(163, 48);
            this.cbxPriceList.Margin = new System.Windows.Forms.Padding(1);
            this.cbxPriceList.Name = "cbxPriceList";
            this.cbxPriceList.Size = new System.Drawing.Size(15, 14);
            this.cbxPriceList.TabIndex = 5;
            this.cbxPriceList.UseVisualStyleBackColor = true;
            // 
            // lblLogisticsSetup
            // 
            this.lblLogisticsSetup.AutoSize = true;
            this.lblLogisticsSetup.Location = new System.Drawing.Point(10, 64);
            this.lblLogisticsSetup.Margin = new System.Windows.Forms.Padding(7, 1, 0, 2);
            this.lblLogisticsSetup.Name = "lblLogisticsSetup";
            this.lblLogisticsSetup.Size = new System.Drawing.Size(35, 13);
            this.lblLogisticsSetup.TabIndex = 2;
            this.lblLogisticsSetup.Tag = "/T";
            this.lblLogisticsSetup.Text = "Setup";
            // 
            // lblPriceList
            // 
            this.lblPriceList.AutoSize = true;
            this.lblPriceList.Location = new System.Drawing.Point(10, 48);
            this.lblPriceList.Margin = new System.Windows.Forms.Padding(7, 1, 0, 2);
            this.lblPriceList.Name = "lblPriceList";
            this.lblPriceList.Size = new System.Drawing.Size(50, 13);
            this.lblPriceList.TabIndex = 1;
            this.lblPriceList.Tag = "/T";
            this.lblPriceList.Text = "Price List";
            // 
            // lblAddresses
            // 
            this.lblAddresses.AutoSize = true;
            this.lblAddresses.Location = new System.Drawing.Point(10, 32);
            this.lblAddresses.Margin = new System.Windows.Forms.Padding(7, 1, 0, 2);
            this.lblAddresses.Name = "lblAddresses";
            this.lblAddresses.Size = new System.Drawing.Size(56, 13);
            this.lblAddresses.TabIndex = 0;
            this.lblAddresses.Tag = "/T";
            this.lblAddresses.Text = "Addresses";
            // 
            // btnClose
            // 
            this.btnClose.BaseFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.btnClose.Font = null;
            this.btnClose.ForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.btnClose.Location = new System.Drawing.Point(487, 366);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 9;
            this.btnClose.Tag = "/T";
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmRoleRights
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(575, 440);
            this.MaximumSize = new System.Drawing.Size(575, 440);
            this.MinimumSize = new System.Drawing.Size(575, 440);
            this.Name = "frmRoleRights";
            this.Padding = new System.Windows.Forms.Padding(1, 1, 1, 17);
            this.RightToLeftLayout = true;
            this.Tag = "/T";
            this.Text = "RoleRightsForm";
            this.Load += new System.EventHandler(this.frmRoleRights_Load);
            this.WTViewContainer.ResumeLayout(false);
            this.grpAllRights.ResumeLayout(false);
            this.grpGlobalRights.ResumeLayout(false);
            this.grpGlobalRights.PerformLayout();
            this.tabRights.ResumeLayout(false);
            this.tabPageWT.ResumeLayout(false);
            this.grpWTSettings.ResumeLayout(false);
            this.grpWTSettings.PerformLayout();
            this.grpWTTools.ResumeLayout(false);
            this.grpWTTools.PerformLayout();
            this.tabPageCNC.ResumeLayout(false);
            this.grpNCORCViewRights.ResumeLayout(false);
            this.grpNCORCViewRights.PerformLayout();
            this.grpNCFolders.ResumeLayout(false);
            this.grpNCFolders.PerformLayout();
            this.tabPageWTProcess.ResumeLayout(false);
            this.grpCommon.ResumeLayout(false);
            this.grpCommon.PerformLayout();
            this.grpChain.ResumeLayout(false);
            this.grpChain.PerformLayout();
            this.tabPageModules.ResumeLayout(false);
            this.grpOtherModules.ResumeLayout(false);
            this.grpOtherModules.PerformLayout();
            this.grpRCRights.ResumeLayout(false);
            this.grpRCRights.PerformLayout();
            this.grpLogistics.ResumeLayout(false);
            this.grpLogistics.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.CheckBox cbxDXSearchPublicChange;
        private System.Windows.Forms.Label lblDXSearchPublicChange;
        private System.Windows.Forms.GroupBox grpAllRights;
        private GalviDex.Base.UI.Controls.WTButton btnAllOff;
        private GalviDex.Base.UI.Controls.WTButton btnAllOn;
        private System.Windows.Forms.ListBox lstRoles;
        private System.Windows.Forms.GroupBox grpGlobalRights;
        private System.Windows.Forms.CheckBox cbxQCNCLic;
        private System.Windows.Forms.Label lblQCNCLic;
        private System.Windows.Forms.CheckBox cbxQLanriNorLic;
        private System.Windows.Forms.Label lblQLanriNorLic;
        private System.Windows.Forms.CheckBox cbxChangePWD;
        private System.Windows.Forms.Label lblChangePWD;
        private CheckBoxWithDescendants cbxAdministration;
        private System.Windows.Forms.Label lblAdministration;
        private System.Windows.Forms.Label lblUserRole;
        private GalviDex.Base.UI.Controls.FlatTabControl tabRights;
        private System.Windows.Forms.TabPage tabPageWT;
        private System.Windows.Forms.GroupBox grpWTSettings;
        private System.Windows.Forms.CheckBox cbxDXFConfig;
        private System.Windows.Forms.Label lblDXFConfig;
        private System.Windows.Forms.CheckBox cbxCatalogs;
        private System.Windows.Forms.Label lblCatalogs;
        private System.Windows.Forms.Label lblA1;
        private System.Windows.Forms.CheckBox cbxMaterials;
        private System.Windows.Forms.CheckBox cbxMatchcodes;
        private System.Windows.Forms.Label lblMaterials;
        private System.Windows.Forms.Label lblMatchCodes;
        private System.Windows.Forms.CheckBox cbxMasks;
        private System.Windows.Forms.CheckBox cbxMachines;
        private System.Windows.Forms.CheckBox cbxGroups;
        private System.Windows.Forms.CheckBox cbxClasses;
        private System.Windows.Forms.CheckBox cbxCAMs;
        private System.Windows.Forms.Label lblMasks;
        private System.Windows.Forms.Label lblMachines;
        private System.Windows.Forms.Label lblGroups;
        private System.Windows.Forms.Label lblClasses;
        private System.Windows.Forms.Label lblCAMs;
        private System.Windows.Forms.GroupBox grpWTTools;
        private System.Windows.Forms.CheckBox cbxToolPartsCatalog;
        private System.Windows.Forms.Label lblToolPartsCatalog;
        private System.Windows.Forms.Label lblND1;
        private CheckBoxWithDescendants cbxPartsND;
        private CheckBoxWithDescendants cbxCutDataND;
        private CheckBoxWithDescendants cbxPicsND;
        private CheckBoxWithDescendants cbxListsND;
        private CheckBoxWithDescendants cbxToolsND;
        private System.Windows.Forms.Label lblW1;
        private System.Windows.Forms.Label lblR1;
        private System.Windows.Forms.CheckBox cbxPartsW;
        private System.Windows.Forms.CheckBox cbxPartsR;
        private System.Windows.Forms.Label lblParts;
        private System.Windows.Forms.CheckBox cbxCutDataW;
        private System.Windows.Forms.CheckBox cbxPicsW;
        private System.Windows.Forms.CheckBox cbxListsW;
        private System.Windows.Forms.CheckBox cbxToolsW;
        private System.Windows.Forms.CheckBox cbxCutDataR;
        private System.Windows.Forms.CheckBox cbxPicsR;
        private System.Windows.Forms.CheckBox cbxListsR;
        private System.Windows.Forms.CheckBox cbxToolsR;
        private System.Windows.Forms.Label lblCutData;
        private System.Windows.Forms.Label lblPics;
        private System.Windows.Forms.Label lblLists;
        private System.Windows.Forms.Label lblTools;
        private System.Windows.Forms.TabPage tabPageCNC;
        private System.Windows.Forms.GroupBox grpNCORCViewRights;
        private System.Windows.Forms.Label lblNCOFiles_RF;
        private System.Windows.Forms.CheckBox cbxNCOFiles_RA;
        private System.Windows.Forms.Label lblNCOFiles_RE;
        private System.Windows.Forms.Label lblNCOFiles_RA;
        private System.Windows.Forms.CheckBox cbxNCOFiles_RE;
        private System.Windows.Forms.CheckBox cbxNCOFiles_RG;
        private System.Windows.Forms.CheckBox cbxNCOFiles_RF;
        private System.Windows.Forms.Label lblNCOFiles_RG;
        private System.Windows.Forms.GroupBox grpNCFolders;
        private System.Windows.Forms.CheckBox cbxNCFolder_R;
        private System.Windows.Forms.Label lblNCFolder_R;
        private System.Windows.Forms.CheckBox cbxNCFolder_S;
        private System.Windows.Forms.Label lblNCFolder_S;
        private System.Windows.Forms.CheckBox cbxNCFolder_D;
        private System.Windows.Forms.Label lblNCFolder_D;
        private System.Windows.Forms.CheckBox cbxNCFolder_W;
        private System.Windows.Forms.CheckBox cbxNCFolder_N;
        private System.Windows.Forms.CheckBox cbxNCFolder_ID;
        private System.Windows.Forms.CheckBox cbxNCFolder_CST;
        private System.Windows.Forms.Label lblNCFolder_N;
        private System.Windows.Forms.Label lblNCFolder_ID;
        private System.Windows.Forms.Label lblNCFolder_CST;
        private System.Windows.Forms.Label lblNCFolder_W;
        private System.Windows.Forms.TabPage tabPageWTProcess;
        private System.Windows.Forms.GroupBox grpCommon;
        private System.Windows.Forms.CheckBox cbxUnrestrictedNetListEdit;
        private System.Windows.Forms.Label lblUnrestrictedNetListEdit;
        private System.Windows.Forms.Label lblW2;
        private System.Windows.Forms.Label lblR2;
        private CheckBoxWithDescendants cbxJobMasterW;
        private CheckBoxWithDescendants cbxDuplosW;
        private CheckBoxWithDescendants cbxLocationsW;
        private System.Windows.Forms.CheckBox cbxJobMasterR;
        private System.Windows.Forms.CheckBox cbxDuplosR;
        private System.Windows.Forms.CheckBox cbxLocationsR;
        private System.Windows.Forms.Label lblJobMaster;
        private System.Windows.Forms.Label lblDuplos;
        private System.Windows.Forms.Label lblLocations;
        private System.Windows.Forms.GroupBox grpChain;
        private System.Windows.Forms.Label lblW3;
        private System.Windows.Forms.Label lblR3;
        private System.Windows.Forms.CheckBox cbxJC80W;
        private System.Windows.Forms.CheckBox cbxJC70W;
        private System.Windows.Forms.CheckBox cbxJC60W;
        private System.Windows.Forms.CheckBox cbxJC50W;
        private System.Windows.Forms.CheckBox cbxJC80R;
        private System.Windows.Forms.CheckBox cbxJC70R;
        private System.Windows.Forms.CheckBox cbxJC60R;
        private System.Windows.Forms.CheckBox cbxJC50R;
        private System.Windows.Forms.Label lblJC80;
        private System.Windows.Forms.Label lblJC70;
        private System.Windows.Forms.Label lblJC60;
        private System.Windows.Forms.Label lblJC50;
        private System.Windows.Forms.CheckBox cbxJC40W;
        private System.Windows.Forms.CheckBox cbxJC30W;
        private System.Windows.Forms.CheckBox cbxJC20W;
        private System.Windows.Forms.CheckBox cbxJC10W;
        private System.Windows.Forms.CheckBox cbxJC00W;
        private System.Windows.Forms.CheckBox cbxJC40R;
        private System.Windows.Forms.CheckBox cbxJC30R;
        private System.Windows.Forms.CheckBox cbxJC20R;
        private System.Windows.Forms.CheckBox cbxJC10R;
        private System.Windows.Forms.CheckBox cbxJC00R;
        private System.Windows.Forms.Label lblJC40;
        private System.Windows.Forms.Label lblJC30;
        private System.Windows.Forms.Label lblJC20;
        private System.Windows.Forms.Label lblJC10;
        private System.Windows.Forms.Label lblJC00;
        private System.Windows.Forms.TabPage tabPageModules;
        private System.Windows.Forms.GroupBox grpOtherModules;
        private System.Windows.Forms.Label lblA3;
        private System.Windows.Forms.CheckBox cbxPresetting;
        private System.Windows.Forms.CheckBox cbxRptDesigner;
        private System.Windows.Forms.CheckBox cbxMEM;
        private System.Windows.Forms.Label lblRptDesigner;
        private System.Windows.Forms.Label lblMEM;
        private System.Windows.Forms.Label lblPresetting;
        private System.Windows.Forms.GroupBox grpRCRights;
        private System.Windows.Forms.CheckBox cbxRCCascade;
        private System.Windows.Forms.CheckBox cbxRCTracking;
        private System.Windows.Forms.CheckBox cbxRCSettingsManagement;
        private System.Windows.Forms.Label lblRCCascade;
        private System.Windows.Forms.Label lblRCTracking;
        private System.Windows.Forms.Label lblRCSettingsManagement;
        private System.Windows.Forms.GroupBox grpLogistics;
        private System.Windows.Forms.Label lblA2;
        private System.Windows.Forms.CheckBox cbxAddresses;
        private System.Windows.Forms.CheckBox cbxLogisticsSetup;
        private System.Windows.Forms.CheckBox cbxPriceList;
        private System.Windows.Forms.Label lblLogisticsSetup;
        private System.Windows.Forms.Label lblPriceList;
        private System.Windows.Forms.Label lblAddresses;
        private GalviDex.Base.UI.Controls.WTButton btnClose;
    }
}
