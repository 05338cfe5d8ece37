namespace ConfigAdvisorWinForms.View
{
    partial class MainScreen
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainScreen));
            this.lblLocal = new System.Windows.Forms.Label();
            this.rscLocal = new ConfigAdvisorWinForms.View.Controls.RadioSelectionControl();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.lblRemote = new System.Windows.Forms.Label();
            this.rscRemote = new ConfigAdvisorWinForms.View.Controls.RadioSelectionControl();
            this.gbDetails = new System.Windows.Forms.GroupBox();
            this.lblRadioIDCaption = new System.Windows.Forms.Label();
            this.lblNetIDCaption = new System.Windows.Forms.Label();
            this.lblGrpNetIDCaption = new System.Windows.Forms.Label();
            this.lblCaiIPCaption = new System.Windows.Forms.Label();
            this.lblNetIPCaption = new System.Windows.Forms.Label();
            this.lblServiceCaption = new System.Windows.Forms.Label();
            this.lblRadioTypeCaption = new System.Windows.Forms.Label();
            this.lblRadioID = new System.Windows.Forms.Label();
            this.lblNetID = new System.Windows.Forms.Label();
            this.lblGrpNetID = new System.Windows.Forms.Label();
            this.lblCaiIP = new System.Windows.Forms.Label();
            this.lblNetIP = new System.Windows.Forms.Label();
            this.lblService = new System.Windows.Forms.Label();
            this.lblRadioType = new System.Windows.Forms.Label();
            this.tbRemoteRadio = new System.Windows.Forms.TextBox();
            this.btnAddRemote = new System.Windows.Forms.Button();
            this.btnEdit = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnSettings = new System.Windows.Forms.Button();
            this.btnMessage = new System.Windows.Forms.Button();
            this.btnGroupMessage = new System.Windows.Forms.Button();
            this.btnDiscover = new System.Windows.Forms.Button();
            this.btnPing = new System.Windows.Forms.Button();
            this.btnAddRoute = new System.Windows.Forms.Button();
            this.btnRemoveRoute = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnLoad = new System.Windows.Forms.Button();
            this.btnBluetooth = new System.Windows.Forms.Button();
            this.errorPanel = new ConfigAdvisorWinForms.View.Controls.ErrorPanel();
            this.lblPingResult = new System.Windows.Forms.Label();
            this.gbDetails.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblLocal
            // 
            this.lblLocal.AutoSize = true;
            this.lblLocal.Location = new System.Drawing.Point(12, 9);
            this.lblLocal.Name = "lblLocal";
            this.lblLocal.Text = "Radios connected to this PC:";
            // 
            // rscLocal
            // 
            this.rscLocal.DefaultRadioType = Garlevik.RadioType.Mobile;
            this.rscLocal.Location = new System.Drawing.Point(12, 28);
            this.rscLocal.MultiSelect = false;
            this.rscLocal.Name = "rscLocal";
            this.rscLocal.ShowNoDetectRadios = true;
            this.rscLocal.Size = new System.Drawing.Size(480, 170);
            this.rscLocal.TabIndex = 1;
            this.rscLocal.OnSelectionChanged += new ConfigAdvisorWinForms.View.Controls.RadioSelectionControl.SelectionChangedDelegate(this.rscLocal_OnSelectionChanged);
            this.rscLocal.OnDetectedRadios += new ConfigAdvisorWinForms.View.Controls.RadioSelectionControl.DetectedRadiosDelegate(this.rscLocal_OnDetectedRadios);
            this.rscLocal.OnReleaseDetectRadioButton += new ConfigAdvisorWinForms.View.Controls.RadioSelectionControl.ReleaseDetectRadioButtonDelegate(this.rscLocal_OnReleaseDetectRadioButton);
            // 
            // btnRefresh
            // 
            this.btnRefresh.Image = global::ConfigAdvisorWinForms.Properties.Resources.refresh;
            this.btnRefresh.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnRefresh.Location = new System.Drawing.Point(500, 28);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(120, 30);
            this.btnRefresh.TabIndex = 2;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // lblRemote
            // 
            this.lblRemote.AutoSize = true;
            this.lblRemote.Location = new System.Drawing.Point(12, 206);
            this.lblRemote.Name = "lblRemote";
            this.lblRemote.Text = "Remote radios:";
            // 
            // rscRemote
            // 
            this.rscRemote.DefaultRadioType = Garlevik.RadioType.Mobile;
            this.rscRemote.Location = new System.Drawing.Point(12, 224);
            this.rscRemote.MultiSelect = false;
            this.rscRemote.Name = "rscRemote";
            this.rscRemote.ShowNoDetectRadios = false;
            this.rscRemote.Size = new System.Drawing.Size(480, 150);
            this.rscRemote.TabIndex = 3;
            this.rscRemote.OnSelectionChanged += new ConfigAdvisorWinForms.View.Controls.RadioSelectionControl.SelectionChangedDelegate(this.rscRemote_OnSelectionChanged);
            // 
            // gbDetails
            // 
            this.gbDetails.Controls.Add(this.lblRadioIDCaption);
            this.gbDetails.Controls.Add(this.lblNetIDCaption);
            this.gbDetails.Controls.Add(this.lblGrpNetIDCaption);
            this.gbDetails.Controls.Add(this.lblCaiIPCaption);
            this.gbDetails.Controls.Add(this.lblNetIPCaption);
            this.gbDetails.Controls.Add(this.lblServiceCaption);
            this.gbDetails.Controls.Add(this.lblRadioTypeCaption);
            this.gbDetails.Controls.Add(this.lblRadioID);
            this.gbDetails.Controls.Add(this.lblNetID);
            this.gbDetails.Controls.Add(this.lblGrpNetID);
            this.gbDetails.Controls.Add(this.lblCaiIP);
            this.gbDetails.Controls.Add(this.lblNetIP);
            this.gbDetails.Controls.Add(this.lblService);
            this.gbDetails.Controls.Add(this.lblRadioType);
            this.gbDetails.Location = new System.Drawing.Point(500, 70);
            this.gbDetails.Name = "gbDetails";
            this.gbDetails.Size = new System.Drawing.Size(250, 190);
            this.gbDetails.TabStop = false;
            this.gbDetails.Text = "Selected radio";
            // 
            // lblRadioIDCaption
            // 
            this.lblRadioIDCaption.AutoSize = true;
            this.lblRadioIDCaption.Location = new System.Drawing.Point(8, 22);
            this.lblRadioIDCaption.Name = "lblRadioIDCaption";
            this.lblRadioIDCaption.Text = "Radio ID:";
            // 
            // lblRadioID
            // 
            this.lblRadioID.Location = new System.Drawing.Point(130, 22);
            this.lblRadioID.Name = "lblRadioID";
            this.lblRadioID.Size = new System.Drawing.Size(112, 13);
            this.lblRadioID.Text = "";
            // 
            // lblNetIDCaption
            // 
            this.lblNetIDCaption.AutoSize = true;
            this.lblNetIDCaption.Location = new System.Drawing.Point(8, 45);
            this.lblNetIDCaption.Name = "lblNetIDCaption";
            this.lblNetIDCaption.Text = "CAI network ID:";
            // 
            // lblNetID
            // 
            this.lblNetID.Location = new System.Drawing.Point(130, 45);
            this.lblNetID.Name = "lblNetID";
            this.lblNetID.Size = new System.Drawing.Size(112, 13);
            this.lblNetID.Text = "";
            // 
            // lblGrpNetIDCaption
            // 
            this.lblGrpNetIDCaption.AutoSize = true;
            this.lblGrpNetIDCaption.Location = new System.Drawing.Point(8, 68);
            this.lblGrpNetIDCaption.Name = "lblGrpNetIDCaption";
            this.lblGrpNetIDCaption.Text = "CAI group network ID:";
            // 
            // lblGrpNetID
            // 
            this.lblGrpNetID.Location = new System.Drawing.Point(130, 68);
            this.lblGrpNetID.Name = "lblGrpNetID";
            this.lblGrpNetID.Size = new System.Drawing.Size(112, 13);
            this.lblGrpNetID.Text = "";
            // 
            // lblCaiIPCaption
            // 
            this.lblCaiIPCaption.AutoSize = true;
            this.lblCaiIPCaption.Location = new System.Drawing.Point(8, 91);
            this.lblCaiIPCaption.Name = "lblCaiIPCaption";
            this.lblCaiIPCaption.Text = "CAI IP address:";
            // 
            // lblCaiIP
            // 
            this.lblCaiIP.Location = new System.Drawing.Point(130, 91);
            this.lblCaiIP.Name = "lblCaiIP";
            this.lblCaiIP.Size = new System.Drawing.Size(112, 13);
            this.lblCaiIP.Text = "";
            // 
            // lblNetIPCaption
            // 
            this.lblNetIPCaption.AutoSize = true;
            this.lblNetIPCaption.Location = new System.Drawing.Point(8, 114);
            this.lblNetIPCaption.Name = "lblNetIPCaption";
            this.lblNetIPCaption.Text = "Radio IP address:";
            // 
            // lblNetIP
            // 
            this.lblNetIP.Location = new System.Drawing.Point(130, 114);
            this.lblNetIP.Name = "lblNetIP";
            this.lblNetIP.Size = new System.Drawing.Size(112, 13);
            this.lblNetIP.Text = "";
            // 
            // lblServiceCaption
            // 
            this.lblServiceCaption.AutoSize = true;
            this.lblServiceCaption.Location = new System.Drawing.Point(8, 137);
            this.lblServiceCaption.Name = "lblServiceCaption";
            this.lblServiceCaption.Text = "Service:";
            // 
            // lblService
            // 
            this.lblService.Location = new System.Drawing.Point(130, 137);
            this.lblService.Name = "lblService";
            this.lblService.Size = new System.Drawing.Size(112, 13);
            this.lblService.Text = "";
            // 
            // lblRadioTypeCaption
            // 
            this.lblRadioTypeCaption.AutoSize = true;
            this.lblRadioTypeCaption.Location = new System.Drawing.Point(8, 160);
            this.lblRadioTypeCaption.Name = "lblRadioTypeCaption";
            this.lblRadioTypeCaption.Text = "Type:";
            // 
            // lblRadioType
            // 
            this.lblRadioType.Location = new System.Drawing.Point(130, 160);
            this.lblRadioType.Name = "lblRadioType";
            this.lblRadioType.Size = new System.Drawing.Size(112, 13);
            this.lblRadioType.Text = "";
            // 
            // tbRemoteRadio
            // 
            this.tbRemoteRadio.Location = new System.Drawing.Point(500, 290);
            this.tbRemoteRadio.Name = "tbRemoteRadio";
            this.tbRemoteRadio.Size = new System.Drawing.Size(120, 20);
            this.tbRemoteRadio.TabIndex = 4;
            // 
            // btnAddRemote
            // 
            this.btnAddRemote.Image = global::ConfigAdvisorWinForms.Properties.Resources.add;
            this.btnAddRemote.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAddRemote.Location = new System.Drawing.Point(626, 285);
            this.btnAddRemote.Name = "btnAddRemote";
            this.btnAddRemote.Size = new System.Drawing.Size(124, 30);
            this.btnAddRemote.TabIndex = 5;
            this.btnAddRemote.Text = "Add remote radio";
            this.btnAddRemote.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnAddRemote.UseVisualStyleBackColor = true;
            this.btnAddRemote.Click += new System.EventHandler(this.btnAddRemote_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Enabled = false;
            this.btnEdit.Image = global::ConfigAdvisorWinForms.Properties.Resources.edit;
            this.btnEdit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnEdit.Location = new System.Drawing.Point(500, 321);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(120, 30);
            this.btnEdit.TabIndex = 16;
            this.btnEdit.Text = "Edit";
            this.btnEdit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Image = global::ConfigAdvisorWinForms.Properties.Resources.delete;
            this.btnRemove.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnRemove.Location = new System.Drawing.Point(626, 321);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(124, 30);
            this.btnRemove.TabIndex = 17;
            this.btnRemove.Text = "Remove";
            this.btnRemove.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnSettings
            // 
            this.btnSettings.Image = global::ConfigAdvisorWinForms.Properties.Resources.btSettings;
            this.btnSettings.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSettings.Location = new System.Drawing.Point(12, 390);
            this.btnSettings.Name = "btnSettings";
            this.btnSettings.Size = new System.Drawing.Size(120, 30);
            this.btnSettings.TabIndex = 6;
            this.btnSettings.Text = "Settings";
            this.btnSettings.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSettings.UseVisualStyleBackColor = true;
            this.btnSettings.Click += new System.EventHandler(this.btnSettings_Click);
            // 
            // btnMessage
            // 
            this.btnMessage.Image = global::ConfigAdvisorWinForms.Properties.Resources.message;
            this.btnMessage.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnMessage.Location = new System.Drawing.Point(138, 390);
            this.btnMessage.Name = "btnMessage";
            this.btnMessage.Size = new System.Drawing.Size(120, 30);
            this.btnMessage.TabIndex = 7;
            this.btnMessage.Text = "Message";
            this.btnMessage.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnMessage.UseVisualStyleBackColor = true;
            this.btnMessage.Click += new System.EventHandler(this.btnMessage_Click);
            // 
            // btnGroupMessage
            // 
            this.btnGroupMessage.Image = global::ConfigAdvisorWinForms.Properties.Resources.messages;
            this.btnGroupMessage.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnGroupMessage.Location = new System.Drawing.Point(264, 390);
            this.btnGroupMessage.Name = "btnGroupMessage";
            this.btnGroupMessage.Size = new System.Drawing.Size(120, 30);
            this.btnGroupMessage.TabIndex = 8;
            this.btnGroupMessage.Text = "Group Message";
            this.btnGroupMessage.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnGroupMessage.UseVisualStyleBackColor = true;
            this.btnGroupMessage.Click += new System.EventHandler(this.btnGroupMessage_Click);
            // 
            // btnDiscover
            // 
            this.btnDiscover.Image = global::ConfigAdvisorWinForms.Properties.Resources.ars;
            this.btnDiscover.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDiscover.Location = new System.Drawing.Point(390, 390);
            this.btnDiscover.Name = "btnDiscover";
            this.btnDiscover.Size = new System.Drawing.Size(120, 30);
            this.btnDiscover.TabIndex = 9;
            this.btnDiscover.Text = "Discover";
            this.btnDiscover.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnDiscover.UseVisualStyleBackColor = true;
            this.btnDiscover.Click += new System.EventHandler(this.btnDiscover_Click);
            // 
            // btnPing
            // 
            this.btnPing.Image = global::ConfigAdvisorWinForms.Properties.Resources.ping;
            this.btnPing.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnPing.Location = new System.Drawing.Point(516, 390);
            this.btnPing.Name = "btnPing";
            this.btnPing.Size = new System.Drawing.Size(120, 30);
            this.btnPing.TabIndex = 10;
            this.btnPing.Text = "Ping";
            this.btnPing.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnPing.UseVisualStyleBackColor = true;
            this.btnPing.Click += new System.EventHandler(this.btnPing_Click);
            // 
            // btnAddRoute
            // 
            this.btnAddRoute.Image = global::ConfigAdvisorWinForms.Properties.Resources.route;
            this.btnAddRoute.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAddRoute.Location = new System.Drawing.Point(12, 426);
            this.btnAddRoute.Name = "btnAddRoute";
            this.btnAddRoute.Size = new System.Drawing.Size(120, 30);
            this.btnAddRoute.TabIndex = 11;
            this.btnAddRoute.Text = "Add Route";
            this.btnAddRoute.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnAddRoute.UseVisualStyleBackColor = true;
            this.btnAddRoute.Click += new System.EventHandler(this.btnAddRoute_Click);
            // 
            // btnRemoveRoute
            // 
            this.btnRemoveRoute.Image = global::ConfigAdvisorWinForms.Properties.Resources.delete;
            this.btnRemoveRoute.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnRemoveRoute.Location = new System.Drawing.Point(138, 426);
            this.btnRemoveRoute.Name = "btnRemoveRoute";
            this.btnRemoveRoute.Size = new System.Drawing.Size(120, 30);
            this.btnRemoveRoute.TabIndex = 12;
            this.btnRemoveRoute.Text = "Remove Route";
            this.btnRemoveRoute.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnRemoveRoute.UseVisualStyleBackColor = true;
            this.btnRemoveRoute.Click += new System.EventHandler(this.btnRemoveRoute_Click);
            // 
            // btnSave
            // 
            this.btnSave.Image = global::ConfigAdvisorWinForms.Properties.Resources.save;
            this.btnSave.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSave.Location = new System.Drawing.Point(264, 426);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(120, 30);
            this.btnSave.TabIndex = 13;
            this.btnSave.Text = "Save";
            this.btnSave.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnLoad
            // 
            this.btnLoad.Image = global::ConfigAdvisorWinForms.Properties.Resources.iconButton_file_browse;
            this.btnLoad.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnLoad.Location = new System.Drawing.Point(390, 426);
            this.btnLoad.Name = "btnLoad";
            this.btnLoad.Size = new System.Drawing.Size(120, 30);
            this.btnLoad.TabIndex = 14;
            this.btnLoad.Text = "Load";
            this.btnLoad.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnLoad.UseVisualStyleBackColor = true;
            this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
            // 
            // btnBluetooth
            // 
            this.btnBluetooth.Image = global::ConfigAdvisorWinForms.Properties.Resources.iconButton_bluetooth;
            this.btnBluetooth.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnBluetooth.Location = new System.Drawing.Point(516, 426);
            this.btnBluetooth.Name = "btnBluetooth";
            this.btnBluetooth.Size = new System.Drawing.Size(120, 30);
            this.btnBluetooth.TabIndex = 15;
            this.btnBluetooth.Text = "Bluetooth";
            this.btnBluetooth.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnBluetooth.UseVisualStyleBackColor = true;
            this.btnBluetooth.Click += new System.EventHandler(this.btnBluetooth_Click);
            // 
            // errorPanel
            // 
            this.errorPanel.BackColor = System.Drawing.SystemColors.Window;
            this.errorPanel.Location = new System.Drawing.Point(12, 466);
            this.errorPanel.Name = "errorPanel";
            this.errorPanel.Size = new System.Drawing.Size(480, 35);
            this.errorPanel.Visible = false;
            // 
            // lblPingResult
            // 
            this.lblPingResult.AutoSize = true;
            this.lblPingResult.Location = new System.Drawing.Point(500, 470);
            this.lblPingResult.Name = "lblPingResult";
            this.lblPingResult.Text = "";
            // 
            // MainScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(762, 510);
            this.Controls.Add(this.lblPingResult);
            this.Controls.Add(this.errorPanel);
            this.Controls.Add(this.btnBluetooth);
            this.Controls.Add(this.btnLoad);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnRemoveRoute);
            this.Controls.Add(this.btnAddRoute);
            this.Controls.Add(this.btnPing);
            this.Controls.Add(this.btnDiscover);
            this.Controls.Add(this.btnGroupMessage);
            this.Controls.Add(this.btnMessage);
            this.Controls.Add(this.btnSettings);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnEdit);
            this.Controls.Add(this.btnAddRemote);
            this.Controls.Add(this.tbRemoteRadio);
            this.Controls.Add(this.gbDetails);
            this.Controls.Add(this.rscRemote);
            this.Controls.Add(this.lblRemote);
            this.Controls.Add(this.btnRefresh);
            this.Controls.Add(this.rscLocal);
            this.Controls.Add(this.lblLocal);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "MainScreen";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Configuration Advisor";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainScreen_FormClosing);
            this.Load += new System.EventHandler(this.MainScreen_Load);
            this.gbDetails.ResumeLayout(false);
            this.gbDetails.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblLocal;
        private ConfigAdvisorWinForms.View.Controls.RadioSelectionControl rscLocal;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.Label lblRemote;
        private ConfigAdvisorWinForms.View.Controls.RadioSelectionControl rscRemote;
        private System.Windows.Forms.GroupBox gbDetails;
        private System.Windows.Forms.Label lblRadioIDCaption;
        private System.Windows.Forms.Label lblNetIDCaption;
        private System.Windows.Forms.Label lblGrpNetIDCaption;
        private System.Windows.Forms.Label lblCaiIPCaption;
        private System.Windows.Forms.Label lblNetIPCaption;
        private System.Windows.Forms.Label lblServiceCaption;
        private System.Windows.Forms.Label lblRadioTypeCaption;
        private System.Windows.Forms.Label lblRadioID;
        private System.Windows.Forms.Label lblNetID;
        private System.Windows.Forms.Label lblGrpNetID;
        private System.Windows.Forms.Label lblCaiIP;
        private System.Windows.Forms.Label lblNetIP;
        private System.Windows.Forms.Label lblService;
        private System.Windows.Forms.Label lblRadioType;
        private System.Windows.Forms.TextBox tbRemoteRadio;
        private System.Windows.Forms.Button btnAddRemote;
        private System.Windows.Forms.Button btnEdit;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Button btnSettings;
        private System.Windows.Forms.Button btnMessage;
        private System.Windows.Forms.Button btnGroupMessage;
        private System.Windows.Forms.Button btnDiscover;
        private System.Windows.Forms.Button btnPing;
        private System.Windows.Forms.Button btnAddRoute;
        private System.Windows.Forms.Button btnRemoveRoute;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnLoad;
        private System.Windows.Forms.Button btnBluetooth;
        private ConfigAdvisorWinForms.View.Controls.ErrorPanel errorPanel;
        private System.Windows.Forms.Label lblPingResult;
    }
}
