/*
 * Lets the user edit message, ping and LRRP timeouts, five port numbers and two CAI network IDs,
 * then save them as a SettingsObj. On Load the text boxes are filled from
 * SettingsController.Instance.Settings. Each TextChanged handler filters its box through Util
 * helpers and then calls EnableSave, so Save is enabled only while ValidateFields passes. Save
 * checks the fields again, parses every box, passes the result to
 * SettingsController.Instance.Save, reports the outcome and closes the form. Restore to defaults
 * fills the boxes from a new SettingsObj without saving it.
 */
using Garlevik;
using ConfigAdvisorWinForms.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;


namespace ConfigAdvisorWinForms.View
{
    public class SettingsScreen : Form
    {
        #region  Private Instances
        /// <summary>
        /// InitializeComponent never assigns this container, so it stays null and Dispose skips it.
        /// </summary>
        private IContainer components;
        private Label lblTxtMsgAckTimeout;
        private Label lblPingTimeout;
        private Label lblArsPort;
        private Label lblTmsPort;
        private Label lblXnlPort;
        private Label lblLrrpPort;
        private Label lblCAINet;
        private Label lblCAIGroupNet;
        private Button btnSave;
        private Button btnCancel;
        private LinkLabel linklblRestore;
        private TextBox tbTxtMsgAckTimeout;
        private TextBox tbPingTimeout;
        private Label label1;
        private Label label2;
        /// <summary>
        /// label3, label4 and label5 are disabled, 2-pixel-high Fixed3D labels that act as
        /// separator lines between the timeout, port and ID groups.
        /// </summary>
        private Label label3;
        private Label label4;
        private Label label5;
        private TextBox tbArsPort;
        private TextBox tbTmsPort;
        private TextBox tbXnlPort;
        private TextBox tbLrrpPort;
        private TextBox tbCAINetID;
        private TextBox tbCAIGroupNetID;
        private TextBox tbDdmsPort;
        private Label label6;
        private Label label7;
        private TextBox tbLRRPTimeout;
        private Label label8;
        #endregion
     
     
        #region Setup
        public SettingsScreen()
        {            
            // Wires every TextChanged and Click handler; the boxes stay empty until the Load event
            // calls FillFields.
            InitializeComponent();
        }
        
        /// <summary>
        /// Fill out all the fields based on the settings object passed.
        /// </summary>
        /// <param name="settings"></param>
        private void FillFields(SettingsObj settings)
        {
            tbTxtMsgAckTimeout.Text = settings.MsgTimeout.ToString();
            tbPingTimeout.Text = settings.PingTimeout.ToString();
            tbLRRPTimeout.Text = settings.LRRPTimeout.ToString();
            
            tbXnlPort.Text = settings.XnlPort.ToString();
            tbArsPort.Text = settings.ArsPort.ToString();
            tbTmsPort.Text = settings.TmsPort.ToString();
            tbLrrpPort.Text = settings.LrrpPort.ToString();
            tbDdmsPort.Text = settings.DdmsPort.ToString();

            tbCAINetID.Text = settings.CaiNetworkID.ToString();
            tbCAIGroupNetID.Text = settings.CaiGroupNetworkID.ToString();

            // Each Text assignment above raises its box's TextChanged handler, which calls
            // EnableSave, so Save is turned off again here at the end; after Load, Save stays
            // disabled until the user edits a field.
            btnSave.Enabled = false;
        }

        #endregion

        #region Event Handlers
        /// <summary>
        /// Check to see if we can save now
        /// </summary>
        private void EnableSave()
        {
            btnSave.Enabled = ValidateFields();
        }

        private void linklblRestore_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            //New settings object = reset
            FillFields(new SettingsObj());

            // Unlike Load, this re-enables Save when the defaults pass validation, since
            // FillFields has just disabled it.
            EnableSave();
        }

        /// <summary>
        /// Returns true if all fields have some sort of value and the group net id is valid.
        /// </summary>
        /// <returns>True if all fields have some sort of value. False if they don't</returns>
        private bool ValidateFields()
        {
            bool returnValue = false;
            // The group ID box is filtered with ValidPartialGrpNetID while typing, but a save
            // needs ValidGrpNetID to return the box text unchanged. A value that is only partly
            // entered therefore stays in the box and keeps Save disabled.
            string validGroupNetID = Util.ValidGrpNetID(tbCAIGroupNetID.Text);
            // Apart from the group ID, this only tests for empty text; the content of each box is
            // shaped by its TextChanged handler.
            if (tbPingTimeout.Text != String.Empty &&
                tbTxtMsgAckTimeout.Text != String.Empty &&
                tbLRRPTimeout.Text != String.Empty &&
                tbXnlPort.Text != String.Empty &&
                tbArsPort.Text != String.Empty &&
                tbTmsPort.Text != String.Empty &&
                tbLrrpPort.Text != String.Empty &&
                tbDdmsPort.Text != String.Empty &&
                tbCAINetID.Text != String.Empty &&                
                (!String.IsNullOrEmpty(validGroupNetID) && validGroupNetID.Equals(tbCAIGroupNetID.Text)))
                {
                    returnValue = true;
                }
            return returnValue;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Checked again because the button can be clicked whatever EnableSave last decided,
            // for example straight after Load.
            if (ValidateFields())
            {
                //form is valid. Attempt to save.
                SettingsObj newSettings = new SettingsObj();
                newSettings.MsgTimeout = Int32.Parse(tbTxtMsgAckTimeout.Text);
                newSettings.PingTimeout = Int32.Parse(tbPingTimeout.Text);
                newSettings.LRRPTimeout = Int32.Parse(tbLRRPTimeout.Text);
                newSettings.XnlPort = Int32.Parse(tbXnlPort.Text);
                newSettings.LrrpPort = Int32.Parse(tbLrrpPort.Text);
                newSettings.DdmsPort = Int32.Parse(tbDdmsPort.Text);
                newSettings.ArsPort = Int32.Parse(tbArsPort.Text);
                newSettings.TmsPort = Int32.Parse(tbTmsPort.Text);
                // Both network IDs are stored as bytes, so the parsed int is cast down.
                newSettings.CaiNetworkID = (byte)Int32.Parse(tbCAINetID.Text);
                newSettings.CaiGroupNetworkID = (byte)Int32.Parse(tbCAIGroupNetID.Text);
   
                //save the settings object. Returns true/false if success/not success
                if (SettingsController.Instance.Save(newSettings))
                {
                    // The form closes after either message, so a failed save also discards the
                    // entries on screen.
                    MessageBox.Show(this, Resources.SETTINGS_SAVED, Resources.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    MessageBox.Show(this, Resources.SETTINGS_NOT_SAVED, Resources.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
               
                //close 
                this.Close();
            }
            else
            {
                //form is invalid. Show message
                MessageBox.Show(this, Resources.SETTINGS_ALL_FIELDS_REQUIRED, Resources.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            //close
            this.Close();
        }

        private void timeout_TextChanged(object sender, EventArgs e)
        {
            // One handler is shared by all three timeout boxes, so the box is taken from sender.
            TextBox timeoutTB = (TextBox)sender;
            //remove non-numeric chars
            timeoutTB.Text = Util.IntOnly(timeoutTB.Text);

            //verify the bounds. 2147483 is max
            int value = -1;
            // Example: typing "0" parses to 0, which is below 1, so the first character is removed
            // and the box becomes empty. That fails ValidateFields. Text that does not parse, such
            // as an empty box, skips this check.
            if (Int32.TryParse(timeoutTB.Text, out value))
            {                
                if ((value < 1) || (value > 2147483))                
                {                    
                    // Changing Text inside its own TextChanged handler raises the event again, so
                    // the shortened text is filtered and checked once more.
                    timeoutTB.Text = timeoutTB.Text.Remove(0, 1);
                }
            }

            EnableSave();
        }

        private void tbPorts_TextChanged(object sender, EventArgs e)
        {
            // Shared by the ARS, TMS, XNL, LRRP and DDMS port boxes.
            TextBox changedTB = (TextBox)sender;

            //remove non-numeric chars
            changedTB.Text = Util.IntOnly(changedTB.Text);

            //truncate to valid if needed
            changedTB.Text = Util.ValidPortRange(changedTB.Text);
            
            
            EnableSave();
        }

        private void tbCAINetID_TextChanged(object sender, EventArgs e)
        {                        
            // The digit filter runs before the range filter, so ValidNetID only receives numeric
            // text.
            tbCAINetID.Text = Util.IntOnly(tbCAINetID.Text);
            tbCAINetID.Text = Util.ValidNetID(tbCAINetID.Text);
            EnableSave();
        }

        private void tbCAIGroupNetID_TextChanged(object sender, EventArgs e)
        {
            tbCAIGroupNetID.Text = Util.IntOnly(tbCAIGroupNetID.Text);
            // Only the partial check runs here; the complete group ID is checked in
            // ValidateFields.
            tbCAIGroupNetID.Text = Util.ValidPartialGrpNetID(tbCAIGroupNetID.Text);            
            EnableSave();
        }

        private void SettingsScreen_Load(object sender, EventArgs e)
        {
            // Fills from the controller's current settings; Save stays disabled until an edit
            // makes the fields valid.
            FillFields(SettingsController.Instance.Settings);                        
        }
        #endregion        

        #region Designer Generated Code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Standard designer disposal: the container is released only on an explicit Dispose
            // and only if it exists, and then the base Form cleans up.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsScreen));
            this.lblTxtMsgAckTimeout = new System.Windows.Forms.Label();
            this.lblPingTimeout = new System.Windows.Forms.Label();
            this.lblArsPort = new System.Windows.Forms.Label();
            this.lblTmsPort = new System.Windows.Forms.Label();
            this.lblXnlPort = new System.Windows.Forms.Label();
            this.lblLrrpPort = new System.Windows.Forms.Label();
            this.lblCAINet = new System.Windows.Forms.Label();
            this.lblCAIGroupNet = new System.Windows.Forms.Label();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.linklblRestore = new System.Windows.Forms.LinkLabel();
            this.tbTxtMsgAckTimeout = new System.Windows.Forms.TextBox();
            this.tbPingTimeout = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.tbArsPort = new System.Windows.Forms.TextBox();
            this.tbTmsPort = new System.Windows.Forms.TextBox();
            this.tbXnlPort = new System.Windows.Forms.TextBox();
            this.tbLrrpPort = new System.Windows.Forms.TextBox();
            this.tbCAINetID = new System.Windows.Forms.TextBox();
            this.tbCAIGroupNetID = new System.Windows.Forms.TextBox();
            this.tbDdmsPort = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.tbLRRPTimeout = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblTxtMsgAckTimeout
            // 
            this.lblTxtMsgAckTimeout.AutoSize = true;
            this.lblTxtMsgAckTimeout.Location = new System.Drawing.Point(12, 9);
            this.lblTxtMsgAckTimeout.Name = "lblTxtMsgAckTimeout";
            this.lblTxtMsgAckTimeout.Size = new System.Drawing.Size(139, 13);
            this.lblTxtMsgAckTimeout.TabIndex = 0;
            this.lblTxtMsgAckTimeout.Text = "Text Message ACK Timeout";
            // 
            // lblPingTimeout
            // 
            this.lblPingTimeout.AutoSize = true;
            this.lblPingTimeout.Location = new System.Drawing.Point(82, 37);
            this.lblPingTimeout.Name = "lblPingTimeout";
            this.lblPingTimeout.Size = new System.Drawing.Size(69, 13);
            this.lblPingTimeout.TabIndex = 1;
            this.lblPingTimeout.Text = "Ping Timeout";
            // 
            // lblArsPort
            // 
            this.lblArsPort.AutoSize = true;
            this.lblArsPort.Location = new System.Drawing.Point(100, 94);
            this.lblArsPort.Name = "lblArsPort";
            this.lblArsPort.Size = new System.Drawing.Size(51, 13);
            this.lblArsPort.TabIndex = 2;
            this.lblArsPort.Text = "ARS Port";
            // 
            // lblTmsPort
            // 
            this.lblTmsPort.AutoSize = true;
            this.lblTmsPort.Location = new System.Drawing.Point(99, 124);
            this.lblTmsPort.Name = "lblTmsPort";
            this.lblTmsPort.Size = new System.Drawing.Size(52, 13);
            this.lblTmsPort.TabIndex = 3;
            this.lblTmsPort.Text = "TMS Port";
            // 
            // lblXnlPort
            // 
            this.lblXnlPort.AutoSize = true;
            this.lblXnlPort.Location = new System.Drawing.Point(101, 156);
            this.lblXnlPort.Name = "lblXnlPort";
            this.lblXnlPort.Size = new System.Drawing.Size(50, 13);
            this.lblXnlPort.TabIndex = 4;
            this.lblXnlPort.Text = "XNL Port";
            // 
            // lblLrrpPort
            // 
            this.lblLrrpPort.AutoSize = true;
            this.lblLrrpPort.Location = new System.Drawing.Point(93, 184);
            this.lblLrrpPort.Name = "lblLrrpPort";
            this.lblLrrpPort.Size = new System.Drawing.Size(58, 13);
            this.lblLrrpPort.TabIndex = 5;
            this.lblLrrpPort.Text = "LRRP Port";
            // 
            // lblCAINet
            // 
            this.lblCAINet.AutoSize = true;
            this.lblCAINet.Location = new System.Drawing.Point(70, 250);
            this.lblCAINet.Name = "lblCAINet";
            this.lblCAINet.Size = new System.Drawing.Size(81, 13);
            this.lblCAINet.TabIndex = 6;
            this.lblCAINet.Text = "CAI Network ID";
            // 
            // lblCAIGroupNet
            // 
            this.lblCAIGroupNet.AutoSize = true;
            this.lblCAIGroupNet.Location = new System.Drawing.Point(38, 279);
            this.lblCAIGroupNet.Name = "lblCAIGroupNet";
            this.lblCAIGroupNet.Size = new System.Drawing.Size(113, 13);
            this.lblCAIGroupNet.TabIndex = 7;
            this.lblCAIGroupNet.Text = "CAI Group Network ID";
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(116, 319);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 12;
            this.btnSave.Text = "&Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(197, 319);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 13;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // linklblRestore
            // 
            this.linklblRestore.AutoSize = true;
            this.linklblRestore.Location = new System.Drawing.Point(12, 324);
            this.linklblRestore.Name = "linklblRestore";
            this.linklblRestore.Size = new System.Drawing.Size(96, 13);
            this.linklblRestore.TabIndex = 11;
            this.linklblRestore.TabStop = true;
            this.linklblRestore.Text = "Restore to defaults";
            this.linklblRestore.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linklblRestore_LinkClicked);
            // 
            // tbTxtMsgAckTimeout
            // 
            this.tbTxtMsgAckTimeout.Location = new System.Drawing.Point(157, 6);
            this.tbTxtMsgAckTimeout.MaxLength = 3;
            this.tbTxtMsgAckTimeout.Name = "tbTxtMsgAckTimeout";
            this.tbTxtMsgAckTimeout.Size = new System.Drawing.Size(47, 20);
            this.tbTxtMsgAckTimeout.TabIndex = 1;
            this.tbTxtMsgAckTimeout.TextChanged += new System.EventHandler(this.timeout_TextChanged);
            // 
            // tbPingTimeout
            // 
            this.tbPingTimeout.Location = new System.Drawing.Point(157, 34);
            this.tbPingTimeout.MaxLength = 3;
            this.tbPingTimeout.Name = "tbPingTimeout";
            this.tbPingTimeout.Size = new System.Drawing.Size(47, 20);
            this.tbPingTimeout.TabIndex = 2;
            this.tbPingTimeout.TextChanged += new System.EventHandler(this.timeout_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(210, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(47, 13);
            this.label1.TabIndex = 14;
            this.label1.Text = "seconds";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(210, 37);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(47, 13);
            this.label2.TabIndex = 15;
            this.label2.Text = "seconds";
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label3.Enabled = false;
            this.label3.Location = new System.Drawing.Point(0, 85);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(290, 2);
            this.label3.TabIndex = 16;
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label4.Enabled = false;
            this.label4.Location = new System.Drawing.Point(-3, 238);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(290, 2);
            this.label4.TabIndex = 17;
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label5.Enabled = false;
            this.label5.Location = new System.Drawing.Point(-3, 305);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(290, 2);
            this.label5.TabIndex = 18;
            // 
            // tbArsPort
            // 
            this.tbArsPort.Location = new System.Drawing.Point(157, 91);
            this.tbArsPort.MaxLength = 5;
            this.tbArsPort.Name = "tbArsPort";
            this.tbArsPort.Size = new System.Drawing.Size(47, 20);
            this.tbArsPort.TabIndex = 4;
            this.tbArsPort.TextChanged += new System.EventHandler(this.tbPorts_TextChanged);
            // 
            // tbTmsPort
            // 
            this.tbTmsPort.Location = new System.Drawing.Point(157, 121);
            this.tbTmsPort.MaxLength = 5;
            this.tbTmsPort.Name = "tbTmsPort";
            this.tbTmsPort.Size = new System.Drawing.Size(47, 20);
            this.tbTmsPort.TabIndex = 5;
            this.tbTmsPort.TextChanged += new System.EventHandler(this.tbPorts_TextChanged);
            // 
            // tbXnlPort
            // 
            this.tbXnlPort.Location = new System.Drawing.Point(157, 153);
            this.tbXnlPort.MaxLength = 5;
            this.tbXnlPort.Name = "tbXnlPort";
            this.tbXnlPort.Size = new System.Drawing.Size(47, 20);
            this.tbXnlPort.TabIndex = 6;
            this.tbXnlPort.TextChanged += new System.EventHandler(this.tbPorts_TextChanged);
            // 
            // tbLrrpPort
            // 
            this.tbLrrpPort.Location = new System.Drawing.Point(157, 181);
            this.tbLrrpPort.MaxLength = 5;
            this.tbLrrpPort.Name = "tbLrrpPort";
            this.tbLrrpPort.Size = new System.Drawing.Size(47, 20);
            this.tbLrrpPort.TabIndex = 7;
            this.tbLrrpPort.TextChanged += new System.EventHandler(this.tbPorts_TextChanged);
            // 
            // tbCAINetID
            // 
            this.tbCAINetID.Location = new System.Drawing.Point(157, 247);
            this.tbCAINetID.MaxLength = 3;
            this.tbCAINetID.Name = "tbCAINetID";
            this.tbCAINetID.Size = new System.Drawing.Size(47, 20);
            this.tbCAINetID.TabIndex = 9;
            this.tbCAINetID.TextChanged += new System.EventHandler(this.tbCAINetID_TextChanged);
            // 
            // tbCAIGroupNetID
            // 
            this.tbCAIGroupNetID.Location = new System.Drawing.Point(157, 276);
            this.tbCAIGroupNetID.MaxLength = 3;
            this.tbCAIGroupNetID.Name = "tbCAIGroupNetID";
            this.tbCAIGroupNetID.Size = new System.Drawing.Size(47, 20);
            this.tbCAIGroupNetID.TabIndex = 10;
            this.tbCAIGroupNetID.TextChanged += new System.EventHandler(this.tbCAIGroupNetID_TextChanged);
            // 
            // tbDdmsPort
            // 
            this.tbDdmsPort.Location = new System.Drawing.Point(157, 210);
            this.tbDdmsPort.MaxLength = 5;
            this.tbDdmsPort.Name = "tbDdmsPort";
            this.tbDdmsPort.Size = new System.Drawing.Size(47, 20);
            this.tbDdmsPort.TabIndex = 8;
            this.tbDdmsPort.TextChanged += new System.EventHandler(this.tbPorts_TextChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(89, 213);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(61, 13);
            this.label6.TabIndex = 25;
            this.label6.Text = "DDMS Port";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(210, 63);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(47, 13);
            this.label7.TabIndex = 29;
            this.label7.Text = "seconds";
            // 
            // tbLRRPTimeout
            // 
            this.tbLRRPTimeout.Location = new System.Drawing.Point(157, 60);
            this.tbLRRPTimeout.MaxLength = 3;
            this.tbLRRPTimeout.Name = "tbLRRPTimeout";
            this.tbLRRPTimeout.Size = new System.Drawing.Size(47, 20);
            this.tbLRRPTimeout.TabIndex = 3;
            this.tbLRRPTimeout.TextChanged += new System.EventHandler(this.timeout_TextChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(74, 63);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(77, 13);
            this.label8.TabIndex = 27;
            this.label8.Text = "LRRP Timeout";
            // 
            // SettingsScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(284, 348);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.tbLRRPTimeout);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.tbDdmsPort);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.tbCAIGroupNetID);
            this.Controls.Add(this.tbCAINetID);
            this.Controls.Add(this.tbLrrpPort);
            this.Controls.Add(this.tbXnlPort);
            this.Controls.Add(this.tbTmsPort);
            this.Controls.Add(this.tbArsPort);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tbPingTimeout);
            this.Controls.Add(this.tbTxtMsgAckTimeout);
            this.Controls.Add(this.linklblRestore);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.lblCAIGroupNet);
            this.Controls.Add(this.lblCAINet);
            this.Controls.Add(this.lblLrrpPort);
            this.Controls.Add(this.lblXnlPort);
            this.Controls.Add(this.lblTmsPort);
            this.Controls.Add(this.lblArsPort);
            this.Controls.Add(this.lblPingTimeout);
            this.Controls.Add(this.lblTxtMsgAckTimeout);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsScreen";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Settings";
            this.Load += new System.EventHandler(this.SettingsScreen_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        #endregion
    }
}
