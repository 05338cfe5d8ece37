namespace ConfigAdvisorWinForms.View
{
    partial class ARSDiscoverScreen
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ARSDiscoverScreen));
            this.lblQuery = new System.Windows.Forms.Label();
            this.cmARSRadios = new System.Windows.Forms.ComboBox();
            this.tbARSRangeIni = new System.Windows.Forms.TextBox();
            this.tbARSRangeEnd = new System.Windows.Forms.TextBox();
            this.btnARSSearch = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.btnAddItems = new System.Windows.Forms.Button();
            this.lblTrace = new System.Windows.Forms.Label();
            this.lbRadiosARS = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageARS = new System.Windows.Forms.TabPage();
            this.label7 = new System.Windows.Forms.Label();
            this.tabPageDDMS = new System.Windows.Forms.TabPage();
            this.pbWaiting = new System.Windows.Forms.PictureBox();
            this.lblDDMSAdvice = new System.Windows.Forms.Label();
            this.cmDdmsServer = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.lbRadiosDDMS = new System.Windows.Forms.ListBox();
            this.btnSearchDDMS = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.tabControl1.SuspendLayout();
            this.tabPageARS.SuspendLayout();
            this.tabPageDDMS.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbWaiting)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // lblQuery
            // 
            this.lblQuery.AutoSize = true;
            this.lblQuery.Location = new System.Drawing.Point(28, 119);
            this.lblQuery.Name = "lblQuery";
            this.lblQuery.Size = new System.Drawing.Size(75, 13);
            this.lblQuery.TabIndex = 0;
            this.lblQuery.Text = "Querying {0}...";
            // 
            // cmARSRadios
            // 
            this.cmARSRadios.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmARSRadios.FormattingEnabled = true;
            this.cmARSRadios.Location = new System.Drawing.Point(5, 29);
            this.cmARSRadios.Name = "cmARSRadios";
            this.cmARSRadios.Size = new System.Drawing.Size(122, 21);
            this.cmARSRadios.TabIndex = 1;
            this.cmARSRadios.SelectedIndexChanged += new System.EventHandler(this.cmBoxARSRadios_SelectedIndexChanged);
            // 
            // tbARSRangeIni
            // 
            this.tbARSRangeIni.Location = new System.Drawing.Point(5, 72);
            this.tbARSRangeIni.Name = "tbARSRangeIni";
            this.tbARSRangeIni.Size = new System.Drawing.Size(45, 20);
            this.tbARSRangeIni.TabIndex = 2;
            this.tbARSRangeIni.TextChanged += new System.EventHandler(this.OnTxtRangeChanged);
            // 
            // tbARSRangeEnd
            // 
            this.tbARSRangeEnd.Location = new System.Drawing.Point(82, 72);
            this.tbARSRangeEnd.Name = "tbARSRangeEnd";
            this.tbARSRangeEnd.Size = new System.Drawing.Size(45, 20);
            this.tbARSRangeEnd.TabIndex = 6;
            this.tbARSRangeEnd.TextChanged += new System.EventHandler(this.OnTxtRangeChanged);
            // 
            // btnARSSearch
            // 
            this.btnARSSearch.Enabled = false;
            this.btnARSSearch.Image = global::ConfigAdvisorWinForms.Properties.Resources.iconButton_search;
            this.btnARSSearch.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnARSSearch.Location = new System.Drawing.Point(28, 110);
            this.btnARSSearch.Name = "btnARSSearch";
            this.btnARSSearch.Size = new System.Drawing.Size(75, 30);
            this.btnARSSearch.TabIndex = 7;
            this.btnARSSearch.Text = "&Search";
            this.btnARSSearch.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnARSSearch.UseVisualStyleBackColor = true;
            this.btnARSSearch.Click += new System.EventHandler(this.btnARSSearch_Click);
            // 
            // btnClose
            // 
            this.btnClose.Image = global::ConfigAdvisorWinForms.Properties.Resources.exit;
            this.btnClose.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnClose.Location = new System.Drawing.Point(15, 277);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(64, 30);
            this.btnClose.TabIndex = 11;
            this.btnClose.Text = "&Close";
            this.btnClose.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(6, 175);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(134, 53);
            this.label4.TabIndex = 12;
            this.label4.Text = "NOTE: Other ARS registration requests may arrive while this window is open.\r\n";
            // 
            // btnAddItems
            // 
            this.btnAddItems.Image = global::ConfigAdvisorWinForms.Properties.Resources.add;
            this.btnAddItems.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAddItems.Location = new System.Drawing.Point(163, 277);
            this.btnAddItems.Name = "btnAddItems";
            this.btnAddItems.Size = new System.Drawing.Size(130, 30);
            this.btnAddItems.TabIndex = 14;
            this.btnAddItems.Text = "&Add Selected Items";
            this.btnAddItems.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnAddItems.UseVisualStyleBackColor = true;
            this.btnAddItems.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // lblTrace
            // 
            this.lblTrace.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTrace.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblTrace.Enabled = false;
            this.lblTrace.Location = new System.Drawing.Point(0, 267);
            this.lblTrace.Name = "lblTrace";
            this.lblTrace.Size = new System.Drawing.Size(310, 2);
            this.lblTrace.TabIndex = 15;
            // 
            // lbRadiosARS
            // 
            this.lbRadiosARS.FormattingEnabled = true;
            this.lbRadiosARS.Location = new System.Drawing.Point(159, 29);
            this.lbRadiosARS.Margin = new System.Windows.Forms.Padding(2);
            this.lbRadiosARS.Name = "lbRadiosARS";
            this.lbRadiosARS.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.lbRadiosARS.Size = new System.Drawing.Size(138, 199);
            this.lbRadiosARS.TabIndex = 16;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(123, 13);
            this.label1.TabIndex = 17;
            this.label1.Text = "Select ARS server radio:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 56);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(42, 13);
            this.label2.TabIndex = 18;
            this.label2.Text = "Range:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(57, 74);
            this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(16, 13);
            this.label3.TabIndex = 19;
            this.label3.Text = "to";
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.tabControl1.Controls.Add(this.tabPageARS);
            this.tabControl1.Controls.Add(this.tabPageDDMS);
            this.tabControl1.ItemSize = new System.Drawing.Size(150, 21);
            this.tabControl1.Location = new System.Drawing.Point(0, 2);
            this.tabControl1.Multiline = true;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(310, 269);
            this.tabControl1.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tabControl1.TabIndex = 20;
            // 
            // tabPageARS
            // 
            this.tabPageARS.Controls.Add(this.label7);
            this.tabPageARS.Controls.Add(this.btnARSSearch);
            this.tabPageARS.Controls.Add(this.lbRadiosARS);
            this.tabPageARS.Controls.Add(this.label4);
            this.tabPageARS.Controls.Add(this.label3);
            this.tabPageARS.Controls.Add(this.lblQuery);
            this.tabPageARS.Controls.Add(this.label2);
            this.tabPageARS.Controls.Add(this.cmARSRadios);
            this.tabPageARS.Controls.Add(this.label1);
            this.tabPageARS.Controls.Add(this.tbARSRangeIni);
            this.tabPageARS.Controls.Add(this.tbARSRangeEnd);
            this.tabPageARS.Location = new System.Drawing.Point(4, 25);
            this.tabPageARS.Name = "tabPageARS";
            this.tabPageARS.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageARS.Size = new System.Drawing.Size(302, 240);
            this.tabPageARS.TabIndex = 0;
            this.tabPageARS.Text = "ARS";
            this.tabPageARS.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(156, 13);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(73, 13);
            this.label7.TabIndex = 20;
            this.label7.Text = "Radios found:";
            // 
            // tabPageDDMS
            // 
            this.tabPageDDMS.Controls.Add(this.pbWaiting);
            this.tabPageDDMS.Controls.Add(this.lblDDMSAdvice);
            this.tabPageDDMS.Controls.Add(this.cmDdmsServer);
            this.tabPageDDMS.Controls.Add(this.label8);
            this.tabPageDDMS.Controls.Add(this.lbRadiosDDMS);
            this.tabPageDDMS.Controls.Add(this.btnSearchDDMS);
            this.tabPageDDMS.Controls.Add(this.label5);
            this.tabPageDDMS.Location = new System.Drawing.Point(4, 25);
            this.tabPageDDMS.Name = "tabPageDDMS";
            this.tabPageDDMS.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDDMS.Size = new System.Drawing.Size(302, 240);
            this.tabPageDDMS.TabIndex = 1;
            this.tabPageDDMS.Text = "DDMS";
            this.tabPageDDMS.UseVisualStyleBackColor = true;
            // 
            // pbWaiting
            // 
            this.pbWaiting.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pbWaiting.Image = global::ConfigAdvisorWinForms.Properties.Resources.wait;
            this.pbWaiting.InitialImage = global::ConfigAdvisorWinForms.Properties.Resources.wait;
            this.pbWaiting.Location = new System.Drawing.Point(212, 105);
            this.pbWaiting.Name = "pbWaiting";
            this.pbWaiting.Size = new System.Drawing.Size(35, 35);
            this.pbWaiting.TabIndex = 21;
            this.pbWaiting.TabStop = false;
            this.pbWaiting.Visible = false;
            // 
            // lblDDMSAdvice
            // 
            this.lblDDMSAdvice.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDDMSAdvice.Location = new System.Drawing.Point(6, 175);
            this.lblDDMSAdvice.Name = "lblDDMSAdvice";
            this.lblDDMSAdvice.Size = new System.Drawing.Size(148, 53);
            this.lblDDMSAdvice.TabIndex = 20;
            this.lblDDMSAdvice.Text = "NOTE: Radios in gray are not present.";
            // 
            // cmDdmsServer
            // 
            this.cmDdmsServer.FormattingEnabled = true;
            this.cmDdmsServer.Location = new System.Drawing.Point(5, 31);
            this.cmDdmsServer.Name = "cmDdmsServer";
            this.cmDdmsServer.Size = new System.Drawing.Size(122, 21);
            this.cmDdmsServer.TabIndex = 19;
            this.cmDdmsServer.SelectedValueChanged += new System.EventHandler(this.cbDDMSServer_Leave);
            this.cmDdmsServer.TextChanged += new System.EventHandler(this.cmDdmsServer_TextChanged);
            this.cmDdmsServer.Leave += new System.EventHandler(this.cbDDMSServer_Leave);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(156, 13);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(73, 13);
            this.label8.TabIndex = 18;
            this.label8.Text = "Radios found:";
            // 
            // lbRadiosDDMS
            // 
            this.lbRadiosDDMS.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.lbRadiosDDMS.FormattingEnabled = true;
            this.lbRadiosDDMS.Location = new System.Drawing.Point(159, 29);
            this.lbRadiosDDMS.Margin = new System.Windows.Forms.Padding(2);
            this.lbRadiosDDMS.Name = "lbRadiosDDMS";
            this.lbRadiosDDMS.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.lbRadiosDDMS.Size = new System.Drawing.Size(138, 199);
            this.lbRadiosDDMS.TabIndex = 17;
            // 
            // btnSearchDDMS
            // 
            this.btnSearchDDMS.Image = global::ConfigAdvisorWinForms.Properties.Resources.iconButton_search;
            this.btnSearchDDMS.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSearchDDMS.Location = new System.Drawing.Point(28, 110);
            this.btnSearchDDMS.Name = "btnSearchDDMS";
            this.btnSearchDDMS.Size = new System.Drawing.Size(75, 30);
            this.btnSearchDDMS.TabIndex = 8;
            this.btnSearchDDMS.Text = "&Search";
            this.btnSearchDDMS.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSearchDDMS.UseVisualStyleBackColor = true;
            this.btnSearchDDMS.Click += new System.EventHandler(this.btnSearchDDMS_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(4, 13);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(102, 13);
            this.label5.TabIndex = 0;
            this.label5.Text = "Enter DDMS server:";
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // ARSDiscoverScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(305, 313);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.lblTrace);
            this.Controls.Add(this.btnAddItems);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "ARSDiscoverScreen";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Locate via ARS / DDMS";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ARSDiscoverScreen_FormClosing);
            this.tabControl1.ResumeLayout(false);
            this.tabPageARS.ResumeLayout(false);
            this.tabPageARS.PerformLayout();
            this.tabPageDDMS.ResumeLayout(false);
            this.tabPageDDMS.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbWaiting)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblQuery;
        private System.Windows.Forms.ComboBox cmARSRadios;
        private System.Windows.Forms.TextBox tbARSRangeIni;
        private System.Windows.Forms.TextBox tbARSRangeEnd;
        private System.Windows.Forms.Button btnARSSearch;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button btnAddItems;
        private System.Windows.Forms.Label lblTrace;
        private System.Windows.Forms.ListBox lbRadiosARS;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPageARS;
        private System.Windows.Forms.TabPage tabPageDDMS;
        private System.Windows.Forms.Button btnSearchDDMS;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ErrorProvider errorProvider;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox cmDdmsServer;
        private System.Windows.Forms.ListBox lbRadiosDDMS;
        private System.Windows.Forms.Label lblDDMSAdvice;
        private System.Windows.Forms.PictureBox pbWaiting;
    }
}
