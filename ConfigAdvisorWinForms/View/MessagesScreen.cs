namespace ConfigAdvisorWinForms.View {
	using System;
	using System.Windows.Forms;
	using System.Collections.Generic;
	using System.Net;
	using Garlevik.Tmp;
	using Garlevik.Tmp.Controller;
	using Garlevik;
	using ConfigAdvisorWinForms.Properties;
	using System.Drawing;
	using ConfigAdvisorWinForms.View.Controls;
    using System.Threading;

	/// <summary>
	/// <para>
	/// Implements a class to model the functionality of the
	/// "Message" window.
	/// </para>
	/// </summary>
	public class MessagesScreen :Form {
		/// <summary>
		/// Holds only radios still waiting for an acknowledgement. An acknowledged radio is
		/// removed, so the animation and the timeout no longer overwrite its tick.
		/// </summary>
		private Dictionary<RadioInfo, PictureBox> imgs = new Dictionary<RadioInfo, PictureBox>();
		private Boolean groupMessage;
		private RadioInfo selectedRadio;
        /// <summary>
        /// Kept in the same order as the items added to clbRadios, so a checked index also indexes
        /// this list.
        /// </summary>
        private List<RadioInfo> _radios;
        private Boolean _sentMessage;
        /// <summary>
        /// Set to false only while cbAll is unchecked because a single radio was unchecked. This
        /// stops cbAll_CheckedChanged from clearing every other check.
        /// </summary>
        private Boolean _chkFlagActiveChkAll = true;
		private System.Windows.Forms.Timer _ackTimeout;
        private System.Windows.Forms.Timer _imgSwitcher;
        private UInt32 _imgSwitchCounter;
        private TmpController tmpController = new TmpController();
        private System.ComponentModel.IContainer components;
        private ToolTip toolTip1;
        private Button btnTips;
        private Label lblGroupID;
        private TextBox tbMessage;
        private Button btnSend;
        private Label lblTypeMsg;
        private TextBox tbGroupID;
        private CheckBox cbAll;
        private GroupBox gbRadios;
        private CheckedListBox clbRadios;
        private Label lblTrace;
        private Button btnClose;

        #region [ Properties ]

        /// <summary>
        /// Maps each checked index back to its RadioInfo. This relies on BuildScreen adding the
        /// device names in _radios order. In group mode the list is never filled, so the result is
        /// empty.
        /// </summary>
        public List<RadioInfo> SelectedRadios {
            get {
                List<RadioInfo> r = new List<RadioInfo>();
                for (int i = 0; i < this.clbRadios.CheckedIndices.Count; i++) {
                    r.Add(this._radios[this.clbRadios.CheckedIndices[i]]);
                }
                return r;
            }
        } 

        #endregion

        #region [ Constructors ] ~ [ Methods ]
        /// <summary>
        /// <para>
        /// Constructs the screen rendering a style of "Group Message" or "Message"
        /// </para>
        /// </summary>
        /// <param name="grpMsg">style of screen to construct</param>
        public MessagesScreen(RadioInfo selectedRadio, ICollection<RadioInfo> radios, Boolean grpMsg) {
            this.InitializeComponent();
            this.selectedRadio = selectedRadio;
            this._radios = new List<RadioInfo>(radios);
            // The timers are created after this call. BuildScreen must not start or use them.
            this.BuildScreen(grpMsg);
            _imgSwitcher = new System.Windows.Forms.Timer(this.components);
            // Six frames at 250 ms each give one animation cycle every 1.5 seconds.
            _imgSwitcher.Interval = 250;
            _imgSwitcher.Tick += new EventHandler(_imgSwitcher_Tick);
            _ackTimeout = new System.Windows.Forms.Timer(this.components);
            // Windows Forms timers tick on the UI thread. The value comes from settings and is
            // used as the time allowed for every acknowledgement.
            _ackTimeout.Interval = SettingsController.Instance.Settings.MsgTimeoutInMiliSeconds;
            _ackTimeout.Tick += new System.EventHandler(_ackTimeout_Tick);
        }
        /// <summary>
        /// <para>
        /// Timer event, called when timeout occurs.
        /// </para>
        /// </summary>
        /// <param name="sender">the source of the event</param>
        /// <param name="e">event parameter</param>
        void _ackTimeout_Tick(object sender, EventArgs e) {
        	if (this.InvokeRequired) {
        		Action asyncMethod = () => this._ackTimeout_Tick(sender, e);
        		this.BeginInvoke(asyncMethod);
        		return;
        	}
            // The animation is stopped first, so a later frame cannot replace the error marks set
            // below.
            this._imgSwitcher.Enabled = false;
            // Every radio still in imgs has not acknowledged in time, because acknowledged radios
            // were already removed.
            foreach (RadioInfo r in this.imgs.Keys) { 
                this.imgs[r].Image = ConfigAdvisorUtil.IMG_CHECK_ERROR;
            }
            this.DisconnectTMS();
            // The timeout is disabled last. From then on OnAckReceived ignores late
            // acknowledgements.
            this._ackTimeout.Enabled = false;
        }
        /// <summary>
        /// <para>
        /// Timer event, called every time internal timer has timed out.
        /// </para>
        /// </summary>
        /// <param name="sender">the source of the event</param>
        /// <param name="e">event parameter</param>
        void _imgSwitcher_Tick(object sender, EventArgs e) {
            //Cycles through the six waiting images, restarting the count after the last one.
            this._imgSwitchCounter++;
            Image i;
            // The counter runs from 1 to 6. The default branch shows the sixth frame and resets
            // the count, so the next tick shows frame 1 again.
            switch (_imgSwitchCounter) {
            	case 1: i = ConfigAdvisorUtil.IMGWaiting1; 
            		break;
            	case 2: i = ConfigAdvisorUtil.IMGWaiting2; 
            		break;
            	case 3: i = ConfigAdvisorUtil.IMGWaiting3; 
            		break;
            	case 4: i = ConfigAdvisorUtil.IMGWaiting4; 
            		break;
            	case 5: i = ConfigAdvisorUtil.IMGWaiting5; 
            		break;
           		default: i = ConfigAdvisorUtil.IMGWaiting6;  
           			this._imgSwitchCounter = 0;
           			break;
            }
            this.SwitchImg(i);
        }
        /// <summary>
        /// <para>
        /// Change the image displayed on the window.
        /// </para>
        /// </summary>
        /// <param name="img">image to changee</param>
        private void SwitchImg(Image img) {
            if (this.InvokeRequired) {
        		Action asyncMethod = () => this.SwitchImg(img);
        		this.BeginInvoke(asyncMethod);
        		return;
        	}
            // Only pending radios are animated, so radios already marked with a tick keep it.
            foreach (RadioInfo r in this.imgs.Keys) {
                this.imgs[r].Image = img;
            }
        }
        /// <summary>
        /// <para>
        /// Callslback from TMP Controller to be called, when the radio confirm to receive the message.
        /// </para>
        /// </summary>
        /// <param name="r">radio that received the message</param>
        private void OnAckReceived(Object r) {
            PictureBox pb;
        	// Acknowledgements can arrive from the controller on another thread. The work is
        	// re-posted to the UI thread before any control is touched.
        	if (this.InvokeRequired) {
        		Action asyncMethod = () => this.OnAckReceived(r);
        		this.BeginInvoke(asyncMethod);
        		return;
        	}
            // The acknowledgement is accepted only while the timeout is running and the radio is
            // still pending. Late or repeated acknowledgements are ignored.
            if (this._ackTimeout.Enabled && this.imgs.TryGetValue((RadioInfo)r, out pb)) {
                pb.Image = ConfigAdvisorUtil.IMG_CHECK_OK;
                // Removing the radio keeps the tick from being overwritten by the animation or by
                // the timeout error mark.
                this.imgs.Remove((RadioInfo)r);
                
            }
        }
        /// <summary>
        /// <para>
        /// Puts the items List of Peripherals in CheckedListBox.
        /// </para>
        /// </summary>
        /// <param name="groupMessage">screen to be built</param>
        private void BuildScreen(Boolean groupMessage) {
            this.groupMessage = groupMessage;
            this.btnSend.Enabled = false;
            if (groupMessage) {
                this.Text = "Group Message";
                this.clbRadios.Visible = false;
                this.cbAll.Visible = false;
                this.tbGroupID.Visible = true;
                this.tbGroupID.Focus();
                this.lblGroupID.Text = "Inform the Group ID:";
                this.gbRadios.Visible = false;
                //controle position
                this.lblTrace.Location = new Point(2, 150);
                this.lblTypeMsg.Location = new Point(12, 34);
                this.tbMessage.Location = new Point(15, 54);
                this.btnTips.Location = new Point(15, 92);
                this.btnSend.Location = new Point(135, 92);
                this.btnClose.Location = new Point(207, 92);
                //image and size
                this.btnSend.Image = global::ConfigAdvisorWinForms.Properties.Resources.messages;
                this.Height = 170;
            } else {
                //control
                this.Text = "Individual Message";
                this.btnSend.Image = global::ConfigAdvisorWinForms.Properties.Resources.message;
                this.clbRadios.Visible = true;
                this.clbRadios.Focus();
                this.tbGroupID.Visible = false;
                this.lblGroupID.Text = "Select the destination radio(s):";
                // The names are added in _radios order, which SelectedRadios depends on.
                foreach (RadioInfo r in this._radios) {
                    this.clbRadios.Items.Add(r.DeviceName);
                }
            }
        }
        /// <summary>
        /// <para>
        /// Control the SEND button, if it is true the button is enabled.
        /// </para>
        /// </summary>
        /// <returns>true, se o botão estiver ativo</returns>
        private Boolean EnableSendButton() {
            Boolean sendButton = false;
            //control
            if ((this.groupMessage ? !String.IsNullOrEmpty(this.tbGroupID.Text) : this.AnyCheckboxChecked() == true)
            && !String.IsNullOrEmpty(this.tbMessage.Text.Trim())) {
                sendButton = true;
            } else {
                sendButton = false;
            }
            btnSend.Enabled = sendButton;
            return sendButton;
        }
        /// <summary>
        /// <para>
        /// Called to enable send button
        /// </para>
        /// </summary>
        /// <returns>true, checked item</returns>
        private Boolean AnyCheckboxChecked() {
            return (this.clbRadios.CheckedItems.Count > 0);
        }
        /// <summary>
        /// <para>
        /// Screen with Ack report. This screen build icon to each radio checked in message screen.
        /// It is similar with BuildScreen
        /// </para>
        /// </summary>
        private void BuildAckScreen() {
            this.lblGroupID.Text = "ACK Replies:";
            this.btnSend.Visible = false;
            this.tbGroupID.Visible = false;
            this.tbMessage.Visible = false;
            this.lblTypeMsg.Visible = false;
            this.gbRadios.Visible = false;
            this.cbAll.Visible = false;
            Label lbl = null;
            PictureBox box = null;
            // A scrollable panel is used so that a long list of radios still fits in the 270×200
            // area.
            Panel p = new Panel();
            p.Size = new Size(270, 200);
            p.Location = new Point(10, 20);
            p.AutoScroll = true;
            p.Visible = true;
            Int32 y = 30;
            // Each radio gets one row, 25 pixels below the previous one, starting at y = 30. For
            // example, the third radio sits at y = 80.
            foreach (RadioInfo r in this.SelectedRadios) {
                lbl = new Label();
                lbl.Name = "lbl" + r.ID;
                lbl.Size = new Size(100, 25);
                lbl.Visible = true;
                lbl.Text = r.DeviceName;
                lbl.AutoSize = true;
                lbl.Location = new Point(10, y);
                p.Controls.Add(lbl);
                box = new PictureBox();
                box.Name = "img" + r.DeviceName;
                box.Location = new Point(180, y);
                box.Size = new Size(20, 17);
                box.Visible = true;
                box.Image = global::ConfigAdvisorWinForms.Properties.Resources.iconArrowSending1;
                p.Controls.Add(box);
                // Dictionary.Add throws if the same radio is already present, so each radio can be
                // on the ack screen only once.
                this.imgs.Add(r, box);
                y = y + 25;
            }
            this.Controls.Add(p);
            // Starts the waiting animation, which updates only the boxes registered in imgs.
            this._imgSwitcher.Enabled = true;
        }
        //All events following works for controling the others methods and controls. 
        //as events for button, field e message box
        #region [ Events ]
        /// <summary>
        /// <para>
        /// Event for Close button. Desconects the radio from TMS, once the action button close is clicked.
        /// </para>
        /// </summary>
        /// <param name="sender">the source of the event</param>
        /// <param name="e">event parameter</param>
        private void btnClose_Click(object sender, EventArgs e) {
            this.DisconnectTMS();
            Close();
        }
        /// <summary>
        /// <para>
        /// Event for Tips button. Build the screen with named as "Error Panel"
        /// </para>
        /// <par>
        /// We use invoke because the Tips is a instance and delegate to select the click for button.
        /// </par>
        /// </summary>
        /// <param name="sender">the source of the event</param>
        /// <param name="e">event parameter</param>
        private void btnTips_Click(object sender, EventArgs e) {
        	if (this.InvokeRequired) {
        		Action asyncMethod = () => this.btnTips_Click(sender, e);
        		this.BeginInvoke(asyncMethod);
        		return;
        	}
        	ErrorPanel err = new ErrorPanel();
            err.ShowPanel("error", ErrorPanelTypeEnum.Other, null);
            err.createMessageBox();
        }
        /// <summary>
        /// <para>
        /// Event for Send button. Build the message for sendding to the radios, included the TMP controller for connect and send the message at once.
        /// Contain Exceptions for port number, others and can not connet at radio.
        /// At finally, the button is enable.
        /// </para>
        /// </summary>
        /// <param name="sender">the source of the event</param>
        /// <param name="e">event parameter</param>
        private void btnSend_Click(object sender, EventArgs e) {
            // The button is disabled while sending. The finally block always re-enables it,
            // including after the empty-message return.
            this.btnSend.Enabled = false;
            //check message field
            if (String.IsNullOrEmpty(tbMessage.Text.Trim())) {
                MessageBox.Show(this, Resources.MSG_EMPTY_FIELD, Resources.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.tbMessage.Text = tbMessage.Text.Trim();
                return;
            }
            try {
                // Falls back to IPAddress.Any when the selected radio has no peripheral address.
                IPAddress localAddress = selectedRadio.PeripheralIPAddress != null ? selectedRadio.PeripheralIPAddress : IPAddress.Any;
                //for Group Message is true, the target is in cabrade network
                if (this.groupMessage) {
                    this.tmpController.Connect(null, SettingsController.Instance.Settings.TmsPort, SettingsController.Instance.Settings.CaiNetworkID, SettingsController.Instance.Settings.CaiGroupNetworkID);
                } else {
                    this.tmpController.Connect(localAddress.ToString(), SettingsController.Instance.Settings.TmsPort, SettingsController.Instance.Settings.CaiNetworkID, SettingsController.Instance.Settings.CaiGroupNetworkID);
                }
                // Clears acknowledgements left over from an earlier send before new ones are
                // registered.
                this.tmpController.ClearWaitingAckList();
                //Build the group messages and send
                if (this.groupMessage) {
                    // The group ID field accepts only digits, up to 8 characters, so
                    // Convert.ToInt32 receives at most 99999999. An empty field throws, and the
                    // error is reported through the generic catch.
                    this._sentMessage = this.tmpController.SendGroupMessage(Convert.ToInt32(tbGroupID.Text), this.selectedRadio.CaiGroupNetworkID, tbMessage.Text);
                    } else {
					//Build single message targeting selected radios and send
                    this._sentMessage = false;
                    foreach (RadioInfo r in this.SelectedRadios) {
		                // _sentMessage turns true with the first radio sent and stays so, and every
		                // radio is still sent to.
		                this._sentMessage = this.tmpController.SendIndividualMessage(
				                                r.ID,
				                                this.selectedRadio.CaiNetworkID,
				                                tbMessage.Text,
				                                this.OnAckReceived,
				                                r) || this._sentMessage;
                    }
                    // The timeout starts only after all messages have been handed to the
                    // controller. It covers all radios together.
                    this._ackTimeout.Enabled = true;
                }
                if (this._sentMessage) {
                    if (!this.groupMessage) {
                        this.BuildAckScreen();
                    } else {
                        MessageBox.Show(this, Resources.MSG_SENT_MSGS, Resources.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                } else {
                    MessageBox.Show(this, Resources.MSG_WAS_NOT_SENT, Resources.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // If the send fails, the connection is dropped here. In the success path it
                    // stays open so acknowledgements can still arrive.
                    this.tmpController.Disconnect();
                }
            } catch (PortOutOfRangeException) {
                // The message reports the valid port range as 0 to 65535.
                MessageBox.Show(this, String.Format(Resources.MSG_PORT_NUMBER_RANGE, 0, 65535), Resources.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Information);
            } catch (System.Exception) {
                this.DisconnectTMS();
                MessageBox.Show(this, Resources.MSG_COULD_NOT_CONNECT_RADIO, Resources.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
            } finally {
                this.btnSend.Enabled = true;
            }
        }
        /// <summary>
        /// <para>
        /// Event for control changed in "Message" field, allowing to send the message or not.
        /// </para>
        /// </summary>
        /// <param name="sender">the source of the event</param>
        /// <param name="e">event parameter</param>
        private void tbMessage_TextChanged(object sender, EventArgs e) {
        	this.EnableSendButton();
        }
        /// <summary>
        /// <para>
        /// Event for control changed in "GroupID" field, allowing to send the message or not.
        /// </para>
        /// </summary>
        /// <param name="sender">the source of the event</param>
        /// <param name="e">event parameter</param>
        private void tbGroupID_TextChanged(object sender, EventArgs e) {
            // Non-digits are stripped from the group ID as the user types, which keeps the later
            // Convert.ToInt32 from seeing letters.
            this.tbGroupID.Text = Util.IntOnly(tbGroupID.Text);
        	this.EnableSendButton();
        }
        /// <summary>
        /// <para>
        /// Called to desconnect the radio from TMP
        /// </para>
        /// </summary>
        private void DisconnectTMS() {
            // Errors during disconnect are swallowed, so closing the window and the timeout
            // handling always complete.
            try { this.tmpController.Disconnect(); } catch (System.Exception) { }
        }
        /// <summary>
        /// <para>
        /// Event for Check All button. Checked all or unchecked, depends on cabChanged value
        /// obj:clbRadios Controle accept multiple selections
        /// </para>
        /// </summary>
        /// <param name="sender">the source of the event</param>
        /// <param name="e">event parameter</param>
        private void cbAll_CheckedChanged(object sender, EventArgs e) {
			// When the flag is false, only the caption is updated and the existing checks are left
			// as the user set them.
			if (this._chkFlagActiveChkAll) {
                //control the check and uncheck
                for (Int32 i = 0; i < this.clbRadios.Items.Count; i++) {
                    this.clbRadios.SetItemChecked(i, this.cbAll.Checked);
                }
            }
            if (this.cbAll.Checked) {
                this.cbAll.Text = "Uncheck All";
            } else {
                this.cbAll.Text = "Check All";
                // The flag is re-armed so that the next user click on cbAll checks or unchecks
                // every radio again.
                this._chkFlagActiveChkAll = true;
            }
            this.EnableSendButton();
        }
        /// <summary>
        /// <para>
        /// Event for selected index changed in clbRadios. 
        /// </para>
        /// </summary>
        /// <param name="sender">the source of the event</param>
        /// <param name="e">event parameter</param>
		private void clbRadios_SelectedIndexChanged(object sender, System.EventArgs e) {
			Int32 selectedIndex = clbRadios.SelectedIndex;
			if (selectedIndex != -1) {
				// With CheckOnClick set, the check has already changed when this runs. Checking
				// every radio ticks cbAll, and unchecking any one of them unticks it without
				// clearing the others.
				if (this.clbRadios.CheckedItems.Count != this.clbRadios.Items.Count) {
					if (this.cbAll.Checked) { 
                        this._chkFlagActiveChkAll = false; 
                        this.cbAll.Checked = false;
					}

				} else {
					this.cbAll.Checked = true;
				}
			}
            this.EnableSendButton();
		}
        /// <summary>
        /// <para>
        /// Event for "Enter" key checked
        /// </para>
        /// </summary>
        /// <param name="sender">the source of the event</param>
        /// <param name="e">event parameter</param>
        private void tb_KeyDown(object sender, KeyEventArgs e) {
            // The send button state is re-evaluated here, so Enter sends only when the button
            // itself would be enabled.
            if (e.KeyCode == Keys.Enter && this.EnableSendButton()) {
                this.btnSend_Click(null, null);
            }
        }
        #endregion
        #endregion

        #region [ Designer ]

        protected override void Dispose(bool disposing) {
            if (disposing && this.components != null) {
                // Closing the window by any means ends the TMS connection and the timers.
                this.DisconnectTMS();
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MessagesScreen));
            this.toolTip1 = new ToolTip(this.components);
            this.tbMessage = new TextBox();
            this.tbGroupID = new TextBox();
            this.btnTips = new Button();
            this.lblGroupID = new Label();
            this.btnSend = new Button();
            this.lblTypeMsg = new Label();
            this.cbAll = new CheckBox();
            this.gbRadios = new GroupBox();
            this.clbRadios = new CheckedListBox();
            this.lblTrace = new Label();
            this.btnClose = new Button();
            this.gbRadios.SuspendLayout();
            this.SuspendLayout();
            //
            // tbMessage
            //
            this.tbMessage.Location = new Point(12, 192);
            this.tbMessage.MaxLength = 0;
            this.tbMessage.Name = "tbMessage";
            this.tbMessage.Size = new Size(257, 20);
            this.tbMessage.TabIndex = 5;
            this.tbMessage.TextChanged += new EventHandler(this.tbMessage_TextChanged);
            this.tbMessage.KeyDown += new KeyEventHandler(this.tb_KeyDown);
            //
            // tbGroupID
            //
            this.tbGroupID.Location = new Point(121, 6);
            this.tbGroupID.MaxLength = 8;
            this.tbGroupID.Name = "tbGroupID";
            this.tbGroupID.Size = new Size(65, 20);
            this.tbGroupID.TabIndex = 1;
            this.toolTip1.SetToolTip(this.tbGroupID, "1 to 16776415.");
            this.tbGroupID.TextChanged += new EventHandler(this.tbGroupID_TextChanged);
            this.tbGroupID.KeyDown += new KeyEventHandler(this.tb_KeyDown);
            //
            // btnTips
            //
            this.btnTips.Cursor = Cursors.Hand;
            this.btnTips.FlatAppearance.BorderSize = 0;
            this.btnTips.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.btnTips.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.btnTips.FlatStyle = FlatStyle.Flat;
            this.btnTips.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnTips.ForeColor = Color.Blue;
            this.btnTips.Image = global::ConfigAdvisorWinForms.Properties.Resources.btTip;
            this.btnTips.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnTips.Location = new Point(15, 231);
            this.btnTips.Name = "btnTips";
            this.btnTips.Size = new Size(65, 27);
            this.btnTips.TabIndex = 8;
            this.btnTips.Text = "&Tips";
            this.btnTips.TextAlign = ContentAlignment.MiddleRight;
            this.btnTips.UseVisualStyleBackColor = true;
            this.btnTips.Click += new EventHandler(this.btnTips_Click);
            //
            // lblGroupID
            //
            this.lblGroupID.AutoSize = true;
            this.lblGroupID.Location = new Point(12, 10);
            this.lblGroupID.Name = "lblGroupID";
            this.lblGroupID.Size = new Size(103, 13);
            this.lblGroupID.TabIndex = 0;
            this.lblGroupID.Text = "Inform the Group ID:";
            this.lblGroupID.TextAlign = ContentAlignment.MiddleLeft;
            //
            // btnSend
            //
            this.btnSend.Image = global::ConfigAdvisorWinForms.Properties.Resources.message;
            this.btnSend.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnSend.Location = new Point(139, 229);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new Size(60, 30);
            this.btnSend.TabIndex = 7;
            this.btnSend.Text = "&Send";
            this.btnSend.TextAlign = ContentAlignment.MiddleRight;
            this.btnSend.UseVisualStyleBackColor = true;
            this.btnSend.Click += new EventHandler(this.btnSend_Click);
            //
            // lblTypeMsg
            //
            this.lblTypeMsg.AutoSize = true;
            this.lblTypeMsg.Location = new Point(12, 176);
            this.lblTypeMsg.Name = "lblTypeMsg";
            this.lblTypeMsg.Size = new Size(97, 13);
            this.lblTypeMsg.TabIndex = 4;
            this.lblTypeMsg.Text = "Type the message:";
            this.lblTypeMsg.TextAlign = ContentAlignment.MiddleLeft;
            //
            // cbAll
            //
            this.cbAll.AutoSize = true;
            this.cbAll.Location = new Point(15, 34);
            this.cbAll.Name = "cbAll";
            this.cbAll.Size = new Size(71, 17);
            this.cbAll.TabIndex = 2;
            this.cbAll.Text = "Check All";
            this.cbAll.UseVisualStyleBackColor = true;
            this.cbAll.CheckedChanged += new EventHandler(this.cbAll_CheckedChanged);
            //
            // gbRadios
            //
            this.gbRadios.Controls.Add(this.clbRadios);
            this.gbRadios.Location = new Point(9, 52);
            this.gbRadios.Name = "gbRadios";
            this.gbRadios.Size = new Size(263, 121);
            this.gbRadios.TabIndex = 3;
            this.gbRadios.TabStop = false;
            //
            // clbRadios
            //
            this.clbRadios.BackColor = SystemColors.Window;
            this.clbRadios.CheckOnClick = true;
            this.clbRadios.Dock = DockStyle.Fill;
            this.clbRadios.FormattingEnabled = true;
            this.clbRadios.Location = new Point(3, 16);
            this.clbRadios.Name = "clbRadios";
            this.clbRadios.Size = new Size(257, 102);
            this.clbRadios.TabIndex = 0;
            this.clbRadios.SelectedIndexChanged += new EventHandler(this.clbRadios_SelectedIndexChanged);
            //
            // lblTrace
            //
            this.lblTrace.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.lblTrace.BorderStyle = BorderStyle.Fixed3D;
            this.lblTrace.Enabled = false;
            this.lblTrace.Location = new Point(2, 221);
            this.lblTrace.Name = "lblTrace";
            this.lblTrace.Size = new Size(281, 2);
            this.lblTrace.TabIndex = 9;
            //
            // btnClose
            //
            this.btnClose.Image = global::ConfigAdvisorWinForms.Properties.Resources.exit;
            this.btnClose.ImageAlign = ContentAlignment.MiddleRight;
            this.btnClose.Location = new Point(205, 229);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(63, 30);
            this.btnClose.TabIndex = 10;
            this.btnClose.Text = "&Close";
            this.btnClose.TextAlign = ContentAlignment.MiddleLeft;
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            //
            // MessagesScreen
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Window;
            this.ClientSize = new Size(280, 263);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnTips);
            this.Controls.Add(this.lblGroupID);
            this.Controls.Add(this.tbMessage);
            this.Controls.Add(this.btnSend);
            this.Controls.Add(this.lblTypeMsg);
            this.Controls.Add(this.tbGroupID);
            this.Controls.Add(this.cbAll);
            this.Controls.Add(this.gbRadios);
            this.Controls.Add(this.lblTrace);
            this.FormBorderStyle = FormBorderStyle.Fixed3D;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "MessagesScreen";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Title";
            this.gbRadios.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
