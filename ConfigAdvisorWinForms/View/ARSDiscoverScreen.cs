/*
 * Dialog that finds radio IDs through one of two sources and hands the ones the user picks to a
 * subscriber. On the ARS tab, picking a known radio from the combo connects an ArsController to
 * that radio's peripheral IP. A background ArsSearch then sends one query per ID in the typed
 * range, and answers arrive through ars_OnMessageReceived. On the DDMS tab, a typed server IP is
 * connected asynchronously, a subscribe request is sent once the connect completes, and notify
 * messages fill a colour-coded list. Both tabs share _ids, which runs parallel to the visible list
 * box; btnAdd_Click turns the selected rows into RadioInfo objects and raises OnCloseWindow.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;

using Garlevik;
using Garlevik.Ars;
using Garlevik.Ars.Controller;
using Garlevik.Ddms;
using Garlevik.Ddms.Messages;

namespace ConfigAdvisorWinForms.View
{
    public partial class ARSDiscoverScreen : Form
    {
        /// <summary>
        /// Upper bound, exclusive, for the last ID of an ARS search range; ValidateRange rejects
        /// ranges whose end reaches it.
        /// </summary>
        private const int ARSLIMIT = 0x00FFFCDF;

        /// <summary>
        /// Radios built from the user's selection, passed to OnCloseWindow just before the form
        /// closes.
        /// </summary>
        private List<RadioInfo> _radios = new List<RadioInfo>();
        
        /// <summary>
        /// Network IDs copied from the radio chosen in the ARS combo; a value of zero makes
        /// btnAdd_Click fall back to the values in the application settings.
        /// </summary>
        private byte _caiNetID;
        private byte _caiGroupNetID;
        
        /// <summary>
        /// Format for the progress label; {0} receives the ID currently being queried, e.g.
        /// "Querying 42...".
        /// </summary>
        private String lblMsgTag = "Querying {0}...";
        /// <summary>
        /// Radio IDs as decimal strings, in the same order as the rows of the visible list box, so
        /// a selected row index is also an index here. It is reset whenever the lists are cleared.
        /// </summary>
        private List<String> _ids = new List<String>();

        /// <summary>
        /// Replaced by ConnectARS on each combo selection; the instance created here is only ever
        /// disconnected by the first DisconnectARS call.
        /// </summary>
        private ArsController _ars = new ArsController();
        private DdmsClient _ddms = new DdmsClient();

        private Thread _arsThread;
        
        /// <summary>
        /// Subscribers receive the selected radios when Add is pressed; the form closes right after
        /// the event is raised.
        /// </summary>
        public delegate void GetSelectedItemsDelegate(List<RadioInfo> radios);
        public event GetSelectedItemsDelegate OnCloseWindow;

        /// <summary>
        /// Device name to radio, built by FillCombo; the ARS combo shows these names, so its text
        /// is the lookup key.
        /// </summary>
        private Dictionary<String, RadioInfo> map;
        /// <summary>
        /// IDs the remote store already holds for the chosen ARS radio's network; radios with these
        /// IDs are not listed by either tab.
        /// </summary>
        private List<String> localRadiosIDs = new List<String>();
        private Thread arsConn;
        private System.Timers.Timer _timerConnArs;

        #region Constructor and Window events


        /// <summary>
        /// Starts with every search and add control disabled. The ARS range boxes open only after a
        /// radio is chosen and connected, and DDMS search opens only once a valid IP is entered.
        /// </summary>
        public ARSDiscoverScreen()
        {
            InitializeComponent();            
            btnARSSearch.Enabled = false;
            lblQuery.Visible = false;
            btnAddItems.Enabled = false;
            tbARSRangeIni.Enabled = false;
            tbARSRangeEnd.Enabled = false;

            // Fills both combos from the local store, so the DDMS combo offers each listed radio's
            // local IP as a server suggestion.
            FillCombo(RadioController.Instance.StoreLocal);

            tabControl1.Selecting += new TabControlCancelEventHandler(tabControl1_Selecting);

            // Interval is 2750 ms; when it elapses the handler gives up on arsConn and reports an
            // ARS server error.
            _timerConnArs = new System.Timers.Timer(2750.0);
            _timerConnArs.Elapsed += new System.Timers.ElapsedEventHandler(_timerConnArs_Elapsed);

            lbRadiosDDMS.DrawItem += new DrawItemEventHandler(lbRadiosDDMS_DrawItem);
            btnSearchDDMS.Enabled = false;
        }

        /// <summary>
        /// The DDMS list is owner drawn (set in the designer), so each row is painted here as its
        /// RadioID text in the item's colour: black for present radios, gray otherwise. An empty
        /// list can still raise DrawItem with Index -1, which the guard skips.
        /// </summary>
        private void lbRadiosDDMS_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (lbRadiosDDMS.Items.Count > 0 && e.Index >= 0)
            {
                e.DrawBackground();

                lbDDMSItem item = lbRadiosDDMS.Items[e.Index] as lbDDMSItem;
                if (item != null)
                {
                    using (SolidBrush brush = new SolidBrush(item.Color))
                    {
                        e.Graphics.DrawString(item.RadioID, lbRadiosDDMS.Font, brush, e.Bounds.Left, e.Bounds.Top);
                    }
                }                
                else
                {
                    // Only lbDDMSItem objects are ever added to this list, so any other item type
                    // ends drawing with an exception.
                    throw new Exception("Panic!");
                }
                e.DrawFocusRectangle();
            }
        }

        

        /// <summary>
        /// Empties both lists and _ids together, keeping the index alignment btnAdd_Click relies
        /// on, and disables Add until a new radio is listed.
        /// </summary>
        private void clearRadioList()
        {
            btnAddItems.Enabled = false;
            lbRadiosARS.Items.Clear();
            lbRadiosDDMS.Items.Clear();

            _ids = new List<String>();
            pbWaiting.Visible = false;
        }

        /// <summary>
        /// Reads the list box of the selected tab. For each selected index it parses the ID stored
        /// at the same position in _ids and builds a RadioInfo with network IDs from the chosen ARS
        /// radio or, when those are zero, from settings. It then raises OnCloseWindow with the
        /// accumulated list and closes.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            ListBox lbox = null;
            if (tabControl1.SelectedTab == tabControl1.TabPages[tabPageARS.Name])
            {
                lbox = lbRadiosARS;
            }
            else
            {
                lbox = lbRadiosDDMS;
            }
            // With nothing selected, a warning is shown and the form stays open.
            if (lbox.SelectedItems.Count <= 0)
            {
                MessageBox.Show(this, Properties.Resources.MSG_ARS_SELECT_RADIO, Properties.Resources.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            var i = 0;
            RadioInfo r;
            for (i = 0; i < lbox.SelectedIndices.Count; i++)
            {
                var index = lbox.SelectedIndices[i];

                r = new RadioInfo();
                r.ID = int.Parse(_ids[index]);

                if (_caiNetID == 0x00)
                {
                    r.CaiNetworkID = SettingsController.Instance.Settings.CaiNetworkID;
                }
                else
                {
                    r.CaiNetworkID = _caiNetID;
                }

                if (_caiGroupNetID == 0x00)
                {
                    r.CaiGroupNetworkID = SettingsController.Instance.Settings.CaiGroupNetworkID;
                }
                else
                {
                    r.CaiGroupNetworkID = _caiGroupNetID;
                }

                //Need to set default values incase from ADVISOR
                r.DeviceName = r.CaiIPAddress + " / " + r.ID;
                r.PnpDeviceID = String.Empty;
                r.Service = String.Empty;
                r.DriverPath = String.Empty;
                r.InfName = String.Empty;
                r.Type = RadioType.Unknown;

                _radios.Add(r);
            }

            if (OnCloseWindow != null) OnCloseWindow(_radios);
            Close();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Shared by both range boxes. The text is replaced with the result of Util.IntOnly, and
        /// the Search button state is then recomputed.
        /// </summary>
        protected virtual void OnTxtRangeChanged(object sender, EventArgs e)
        {
            var txtBox = (TextBox)sender;
            txtBox.Text = Util.IntOnly(txtBox.Text);
            ARSEnableBtnSearch();
        }

        /// <summary>
        /// Search is enabled only with a radio chosen and both range boxes non-empty; whether the
        /// numbers form a valid range is checked later by ValidateRange.
        /// </summary>
        private void ARSEnableBtnSearch()
        {
            btnARSSearch.Enabled = cmARSRadios.SelectedIndex != -1 &&
                                    !String.IsNullOrEmpty(tbARSRangeIni.Text) &&
                                    !String.IsNullOrEmpty(tbARSRangeEnd.Text);
        }

        /// <summary>
        /// Raised on a timer thread, so the call is re-posted to the UI thread before touching
        /// controls or showing the message box.
        /// </summary>
        private void _timerConnArs_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke((Action)(() => _timerConnArs_Elapsed(sender, e)));

                return;
            }
            if (arsConn != null)
            {
                arsConn.Abort();
            }
            _timerConnArs.Enabled = false;
            arsConn = null;
            MessageBox.Show(this, Properties.Resources.MSG_CREATE_ARS_SERVER_ERROR, Properties.Resources.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        #endregion

        #region Generic Method        
        /// <summary>
        /// Adds each radio once, keyed by DeviceName; later radios with the same name and radios
        /// whose ID is zero are skipped. The two combos get one entry per kept radio.
        /// </summary>
        private void FillCombo(IList<RadioInfo> radios)
        {
            map = new Dictionary<String, RadioInfo>();
            foreach (RadioInfo r in radios)
            {
                if (!map.ContainsKey(r.DeviceName) && r.ID != 0)
                {
                    map.Add(r.DeviceName, r);

                    cmARSRadios.Items.Add(r.DeviceName);
                    cmDdmsServer.Items.Add(r.LocalIPAddress);
                }
            }
        }
        #endregion

        #region ARS methods

        /// <summary>
        /// Clears the lists, validates the range, and runs ArsSearch on a new thread. The combo
        /// stays disabled and the Search button hidden until arsSearch_OnWorking reports the last
        /// ID. A search already running is aborted before the new one starts.
        /// </summary>
        private void btnARSSearch_Click(object sender, EventArgs e)
        {
            clearRadioList();

            var fromRadio = 0;
            var toRadio = 0;

            // On failure the controls are left as they are, so the user can correct the range and
            // press Search again.
            if (ValidateRange(tbARSRangeIni.Text, tbARSRangeEnd.Text, out fromRadio, out toRadio))
            {
                cmARSRadios.Enabled = false; // block ARS change server on-the-fly

                btnARSSearch.Visible = false;
                lblQuery.Visible = true;

                var search = new ArsSearch();
                search.Start = fromRadio;
                search.End = toRadio;
                search.CAINetworkID = _caiNetID;
                search.Ars = _ars;
                search.OnWorking += new ArsSearch.Working(arsSearch_OnWorking);

                if (_arsThread!=null){
                    _arsThread.Abort();                    
                }
                _arsThread = new Thread(new ThreadStart(search.SearchRadios));
                _arsThread.Start();
            }
        }

        /// <summary>
        /// Raised by the ARS controller, possibly off the UI thread. It disables the range boxes
        /// and Search, and reports that the ARS server could not be created.
        /// </summary>
        private void ARS_OnError(object obj)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke((Action)(() => ARS_OnError(obj)));

                return;
            }
            ChangedVisibility(false);            
            MessageBox.Show(this, Properties.Resources.MSG_NO_POSSIBLE_CREATE_ARS_SERVER, Properties.Resources.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }


        /// <summary>
        /// The combo is disabled at once and re-enabled by ConnectARS. On a valid choice the
        /// network IDs and known remote IDs are captured, and the old ARS connection is closed
        /// before connecting to the new radio's peripheral IP. A radio without a peripheral IP is
        /// connected with an empty address.
        /// </summary>
        private void cmBoxARSRadios_SelectedIndexChanged(object sender, EventArgs e)
        {
            cmARSRadios.Enabled = false;

            if (cmARSRadios.SelectedIndex != -1)
            {
                String radio = cmARSRadios.Text;
                RadioInfo n;
                if (map.TryGetValue(radio, out n))
                {                    
                    var ip = n.PeripheralIPAddress != null ? n.PeripheralIPAddress.ToString() : String.Empty;

                    _caiNetID = n.CaiNetworkID;
                    _caiGroupNetID = n.CaiGroupNetworkID;

                    localRadiosIDs = RadioController.Instance.RadioIDsInNetwork(RadioController.Instance.StoreRemote, n.CaiNetworkID);

                    DisconnectARS();
                    Thread.Sleep(1250); //Necessary wait until the connection socket is closed
                    ConnectARS(ip);
                }
                else
                {
                    tbARSRangeIni.Enabled = false;
                    tbARSRangeEnd.Enabled = false;
                    ARSEnableBtnSearch();
                    MessageBox.Show(this, Properties.Resources.MSG_ERROR_IN_SELECT_ARS_SERVER, Properties.Resources.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                tbARSRangeIni.Enabled = false;
                tbARSRangeEnd.Enabled = false;
                ARSEnableBtnSearch();
                MessageBox.Show(this, Properties.Resources.MSG_ERROR_IN_SELECT_ARS_SERVER, Properties.Resources.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Despite the name, this only enables or disables the range boxes and the Search button.
        /// </summary>
        private void ChangedVisibility(bool show)
        {
            tbARSRangeIni.Enabled = show;
            tbARSRangeEnd.Enabled = show;
            btnARSSearch.Enabled = show;
        }

        /// <summary>
        /// A fresh controller is created so handlers from the previous connection cannot fire; the
        /// range controls are enabled before Connect, and the catch disables them again if Connect
        /// throws.
        /// </summary>
        private void ConnectARS(String ip)
        {
            try
            {
                _ars = new ArsController();
                _ars.OnMessageReceived += new Garlevik.Ars.Controller.ReceiveMessageDelegate(ars_OnMessageReceived);
                _ars.OnError += new Garlevik.Ars.Controller.ErrorDelegate(ARS_OnError);
                cmARSRadios.Enabled = true;
                tbARSRangeIni.Enabled = true;
                tbARSRangeEnd.Enabled = true;
                _ars.Connect(ip, SettingsController.Instance.Settings.ArsPort);
            }
            catch (Exception)
            {
                ChangedVisibility(false);                
                MessageBox.Show(this, Properties.Resources.MSG_ARS_CONN_ERROR, Properties.Resources.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Handlers are detached before Disconnect, so a late message or error from this controller
        /// no longer reaches the form.
        /// </summary>
        private void DisconnectARS()
        {
            _ars.OnMessageReceived -= new Garlevik.Ars.Controller.ReceiveMessageDelegate(ars_OnMessageReceived);
            _ars.OnError -= new Garlevik.Ars.Controller.ErrorDelegate(ARS_OnError);
            _ars.Disconnect();
        }

        /// <summary>
        /// Called from the search thread before each query. Since SearchRadios reports (Start, End)
        /// before sending, start equals end exactly once, at the final ID. That call restores the
        /// Search button and combo; every earlier call only updates the progress label.
        /// </summary>
        private void arsSearch_OnWorking(int start, int end)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke((Action)(() => arsSearch_OnWorking(start, end)));

                return;
            }
            if (start == end)
            {
                btnARSSearch.Visible = true;
                lblQuery.Visible = false;
                cmARSRadios.Enabled = true; 
            }
            else
            {
                lblQuery.Text = String.Format(lblMsgTag, start);
            }
        }

        /// <summary>
        /// For Register and QueryResponse PDUs the radio ID comes from the sender's address; other
        /// PDU types are ignored. Only Register is acknowledged.
        /// </summary>
        private void ars_OnMessageReceived(ArsMessage message, IPEndPoint from)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke((Action)(() => ars_OnMessageReceived(message, from)));

                return;
            }
            switch (message.PduType)
            {
                case (ArsPduTypeEnum.Register):
                case (ArsPduTypeEnum.QueryResponse):

                    if (message.PduType == ArsPduTypeEnum.Register)
                    {
                        _ars.SendAck(from);
                    }

                    byte[] ipByte = from.Address.GetAddressBytes();
                    var id = String.Format("{0}", (ipByte[1] << 16) + (ipByte[2] << 8) + ipByte[3]);

                    // A radio is listed only once, only while the ARS tab is shown (a late answer
                    // must not reach the DDMS list's IDs), and only if the local store does not
                    // already hold its ID for this network.
                    if (!_ids.Contains(id) && !localRadiosIDs.Contains(id) && tabControl1.SelectedTab == tabPageARS)
                    {
                        lbRadiosARS.Items.Add("Radio ID " + id);
                        _ids.Add(id);

                        btnAddItems.Enabled = true;
                    }
                    break;
            }
        }

        /// <summary>
        /// Returns true only when both texts parse and start &lt;= end &lt; ARSLIMIT. A parse
        /// failure returns false with no message; a bad order or limit shows one. E.g. "10" to "5"
        /// fails because end &lt; start.
        /// </summary>
        private bool ValidateRange(string first, string last, out int start, out int end)
        {
            bool ret = false;
            start = end = 0x0;
            if (int.TryParse(first, out start) && int.TryParse(last, out end))
            {
                if (end >= start && end < ARSLIMIT)
                {
                    ret = true;
                }
                else
                {
                    MessageBox.Show(this, Properties.Resources.MSG_RANGE_NOT_VALID, Properties.Resources.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            return ret;
        }

        #endregion

        #region DDMS Methods

        /// <summary>
        /// Begins an asynchronous connect; OnDdmsConnectionStateChanged runs when it completes. A
        /// synchronous failure hides the wait icon and re-enables Search so the user can retry.
        /// </summary>
        private void ConnectDDMS(String ip)
        {
            try
            {
                _ddms = new DdmsClient();
                _ddms.OnMessageReceived += new Garlevik.Ddms.ReceiveMessageDelegate(ddms_OnMessageReceived);
                _ddms.OnError += new Garlevik.Ddms.ErrorDelegate(ddms_onError);

                _ddms.BeginConnect(ip, SettingsController.Instance.Settings.DdmsPort, OnDdmsConnectionStateChanged, null);
            }
            catch (Exception)
            {                
                pbWaiting.Visible = false;
                btnSearchDDMS.Enabled = true;

                MessageBox.Show(this, Properties.Resources.MSG_DDMS_CONN_ERROR, Properties.Resources.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Sends the subscribe request that makes the server start sending the notify messages
        /// handled in ddms_OnMessageReceived.
        /// </summary>
        private void OnDdmsConnectionStateChanged(IAsyncResult ar)
        {
		   if (_ddms != null) 
			{
				var request = new Garlevik.Ddms.Messages.SubscribeV2Message();
				request.createSubscribeMessageNOTUnkown();
				_ddms.Send(request);
			}
        }

        /// <summary>
        /// Clears the lists, then detaches the handlers before disconnecting so no late message is
        /// added to the cleared list.
        /// </summary>
        private void DisconnectDDMS()
        {
            clearRadioList();
            _ddms.OnMessageReceived -= new Garlevik.Ddms.ReceiveMessageDelegate(ddms_OnMessageReceived);
            _ddms.OnError -= new Garlevik.Ddms.ErrorDelegate(ddms_onError);
            _ddms.Disconnect();
        }

        /// <summary>
        /// Search is disabled until a message or error arrives and re-enables it. An invalid IP is
        /// flagged on the combo and leaves Search disabled; an empty one does nothing more. An
        /// existing connection is dropped before the new connect starts.
        /// </summary>
        private void btnSearchDDMS_Click(object sender, EventArgs e)
        {            
            clearRadioList();
            btnSearchDDMS.Enabled = false;

            var ip = cmDdmsServer.Text.Trim();
            errorProvider.SetError(cmDdmsServer, String.Empty);
            if (!String.IsNullOrEmpty(ip))
            {
                if (!Util.ValidIP(ip))
                {
                    errorProvider.SetError(cmDdmsServer, String.Format(Properties.Resources.ERROR_MSG_IP_NOT_VALID, "'" + ip + "'"));
                    return;
                }
                if (_ddms.Connected)
                {
                    DisconnectDDMS();
                }

                pbWaiting.Visible = true;                
                ConnectDDMS(ip);
            }
        }

        /// <summary>
        /// Any message, of any ID, hides the wait icon and re-enables Search. Only ReliableNotify
        /// messages are read. Their TLVs give the device ID and presence state, both decoded as
        /// decimal strings; any presence other than Present paints the row gray.
        /// </summary>
        private void ddms_OnMessageReceived(DdmsMessage message)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke((Action)(() => ddms_OnMessageReceived(message)));

                return;
            }

            pbWaiting.Visible = false;            
            btnSearchDDMS.Enabled = true;

            if (message.MessageID == (byte)DdmsMessageEnum.ReliableNotify)
            {
                var connState = String.Empty;
                var id = String.Empty;
                Color color = Color.Black;
                lbDDMSItem item = null;
                foreach (Garlevik.Ddms.Messages.Tlv tlv in message.MessageBody)
                {
                    if (tlv.Tag == (byte)MessageBodyTags.PresenceState)
                    {
                        connState = Util.byteArrayDecimalToString(tlv.Value);
                        if (byte.Parse(connState) != (byte)TlvPresenceState.Present) color = Color.Gray;
                    }

                    if (tlv.Tag == (byte)MessageBodyTags.DeviceID)
                    {
                        id = Util.byteArrayDecimalToString(tlv.Value);
                    }
                }

                // Messages with no ID tag are dropped, and duplicate or locally known IDs are
                // skipped, as on the ARS tab; so are messages that arrive while the ARS tab is shown.
                if (!String.IsNullOrEmpty(id) && !_ids.Contains(id) && !localRadiosIDs.Contains(id) && tabControl1.SelectedTab == tabPageDDMS)
                {
                    item = new lbDDMSItem();
                    item.RadioID = "Radio ID " + id;
                    item.Color = color;                    
                    lbRadiosDDMS.Items.Add(item);
                    _ids.Add(id);

                    btnAddItems.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Shows the connection failure on the server combo and re-enables Search so another
        /// attempt can be made.
        /// </summary>
        private void ddms_onError(object obj)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke((Action)(() => ddms_onError(obj)));

                return;
            }
            pbWaiting.Visible = false;
            btnSearchDDMS.Enabled = true;
            errorProvider.SetError(cmDdmsServer, Properties.Resources.ERROR_MSG_DDMS_CONNECTION_FAILED);            
        }

        /// <summary>
        /// Wired to both Leave and SelectedValueChanged, so picking a suggested IP validates it as
        /// leaving the field does. Empty or invalid input sets an error and returns without
        /// touching Search.
        /// </summary>
        private void cbDDMSServer_Leave(object sender, EventArgs e)
        {
            var ctrl = cmDdmsServer;
            var ip = ctrl.Text.Trim();

            if (String.IsNullOrEmpty(ip))
            {
                errorProvider.SetError(ctrl, Properties.Resources.SETTINGS_ALL_FIELDS_REQUIRED);
                return;
            }

            if (!Util.ValidIP(ip))
            {
                errorProvider.SetError(ctrl, String.Format(Properties.Resources.ERROR_MSG_IP_NOT_VALID, "'" + ip + "'"));
                return;
            }

            btnSearchDDMS.Enabled = true;            
        }

        /// <summary>
        /// Search is enabled only while the trimmed text is a non-empty valid IP.
        /// </summary>
        private void cmDdmsServer_TextChanged(object sender, EventArgs e)
        {
            var ctrl = cmDdmsServer;
            var ip = ctrl.Text.Trim();
            
            btnSearchDDMS.Enabled = false;
            if (!String.IsNullOrEmpty(ip) && Util.ValidIP(ip))
            {
                btnSearchDDMS.Enabled = true;
            }
        }

        #endregion

        /// <summary>
        /// Each teardown is wrapped separately and its exceptions are ignored, so a failure
        /// stopping the ARS search or connection still lets the DDMS connection be closed.
        /// </summary>
        private void ARSDiscoverScreen_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (_arsThread != null && _arsThread.IsAlive)
                {
                    _arsThread.Abort();
                }
                DisconnectARS();
            }
            catch (Exception)
            {
            }

            try
            {
                DisconnectDDMS();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Switching tabs empties both lists and _ids, so _ids always matches only the list on the
        /// tab being shown.
        /// </summary>
        private void tabControl1_Selecting(object sender, TabControlCancelEventArgs e)
        {            
            clearRadioList();            
        }


        /// <summary>
        /// Query loop run on its own thread; Start is advanced in place, so one instance serves a
        /// single pass.
        /// </summary>
        protected class ArsSearch
        {
            public delegate void Working(int start, int end);
            public event Working OnWorking;

            public int Start { get; set; }
            public int End { get; set; }

            public byte CAINetworkID { get; set; }

            public ArsController Ars { get; set; }
            public ArsSearch()
            {
            }

            /// <summary>
            /// The do-while sends at least one query, one ID every 200 ms; e.g. range 1 to 100
            /// takes about 20 seconds. OnWorking fires on this thread before each query.
            /// </summary>
            public void SearchRadios()
            {
                do
                {
                    if (OnWorking != null) OnWorking(Start, End);

                    Ars.SendQuery(Start, CAINetworkID);

                    Thread.Sleep(200);
                    Start++;
                } while (Start <= End);
            }
        }

        /// <summary>
        /// Row of the DDMS list: the label drawn by lbRadiosDDMS_DrawItem and the colour to draw it
        /// in.
        /// </summary>
        protected class lbDDMSItem
        {
            public String RadioID { get; set; }
            public Color Color { get; set; }
        }
    }

}
