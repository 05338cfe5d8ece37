/*
 * Shows the radios found by a background detection pass in a list view and reports selection
 * changes to the host through events. RefreshRadios clears the list, shows the wait panel and
 * starts a thread whose worker calls RadioController.Instance.ListAllRadios. OnRadiosDetected then
 * copies the result into _radios, asks RouteController to add routes, and redraws through
 * UpdateRadioListView on the UI thread. Each list item carries its radio's GetHashCode as text in
 * SubItems[1], and SelectRadio and SelectedRadios use that text as the key back into _radios.
 * Icons come from the designer's image list, chosen by service, route state and radio type, with
 * DefaultRadioType deciding for types a branch does not name.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using ConfigAdvisorWinForms.Properties;
using Garlevik;

namespace ConfigAdvisorWinForms.View.Controls
{
    /// <summary>
    /// Lists the locally detected radios, adding network routes to them once they are detected
    /// </summary>
    public partial class RadioSelectionControl : UserControl
    {
        /// <summary>
        /// When true, an empty redraw shows the "No radios were detected." label; when false the
        /// list just stays blank. The exception path in OnRadiosDetected shows the label regardless
        /// of this flag.
        /// </summary>
        private bool _showNoDetectedRadios = true;
        /// <summary>
        /// Read only by GetDefaultImageIndex: Portable picks portable icons, and any other value
        /// picks mobile icons.
        /// </summary>
        private RadioType _defaultType = RadioType.Mobile;

        public delegate void SelectionChangedDelegate(IList<RadioInfo> radios);
        public delegate void DetectedRadiosDelegate(int numRadios);
        public delegate void ReleaseDetectRadioButtonDelegate();

        /// <summary>
        /// Raised on selection change and when the list gains focus; the argument is null when
        /// nothing is selected or no radios are held.
        /// </summary>
        public event SelectionChangedDelegate OnSelectionChanged;
        /// <summary>
        /// Raised after every redraw with the number of items drawn, zero included.
        /// </summary>
        public event DetectedRadiosDelegate OnDetectedRadios;
        /// <summary>
        /// Raised at the end of every OnRadiosDetected call, success or failure, on the calling
        /// thread, which is normally a background thread.
        /// </summary>
        public event ReleaseDetectRadioButtonDelegate OnReleaseDetectRadioButton;

        public bool ShowNoDetectRadios
        {
            set { _showNoDetectedRadios = value; }
            get { return _showNoDetectedRadios; }
        }

        public bool MultiSelect {
            set { lvRadios.MultiSelect = value; }
            get { return lvRadios.MultiSelect; }
        }

        /// <summary>
        /// The list that items map back to by hash code; each detection replaces it with a new
        /// list.
        /// </summary>
        private IList<RadioInfo> _radios;

        public IList<RadioInfo> Radios
        {
            get
            {
                // Creates an empty list on first read so callers never get null; the list view is
                // not redrawn for it.
                if(_radios == null)
                {
                    _radios = new List<RadioInfo>();
                }
                return _radios;
            }

            set
            {
                // The given list is stored by reference, not copied, and redrawn at once, which
                // raises OnDetectedRadios and needs the UI thread.
                if(value != null)
                {
                    _radios = value;
                    UpdateRadioListView();
                }
                else
                {
                    // Null only empties the list view and leaves _radios as it was.
                    lvRadios.Items.Clear();
                }
            }
        }

        #region Threads

        /// <summary>
        /// The inner worker that calls ListAllRadios; RefreshRadios and CloseAllThreads abort it.
        /// </summary>
        private Thread _detectingRadiosThread;

        #region APX Threads

        private Thread _threadDetectAfterReset;
        private Thread _threadSwitchAddress;

        #endregion

        #endregion

        /// <summary>
        /// Selects the first item whose SubItems[1] text equals the radio's hash code and stops; a
        /// radio that is not listed leaves the selection unchanged. r must not be null. A change of
        /// selection raises SelectedIndexChanged, so OnSelectionChanged fires too.
        /// </summary>
        public void SelectRadio(RadioInfo r)
        {
            for(int i = 0; i < lvRadios.Items.Count; i++)
            {
                if(lvRadios.Items[i].SubItems[1].Text.Equals(r.GetHashCode().ToString()))
                {
                    lvRadios.Items[i].Selected = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Calls the handler directly after clearing so listeners always get one notification with
        /// the resulting null selection, even when nothing was selected before.
        /// </summary>
        public void Unselect()
        {
            for(int i = 0; i < lvRadios.Items.Count; i++)
            {
                lvRadios.Items[i].Selected = false;
            }

            lvRadios_SelectedIndexChanged(null, null);
        }

        /// <summary>
        /// Parses each selected item's hash-code text and keeps every radio in _radios with that
        /// hash, so two radios sharing a hash both come back. Returns null, not an empty list, when
        /// no radios are held or nothing is selected.
        /// </summary>
        public List<RadioInfo> SelectedRadios
        {
            get
            {
                if(_radios != null
                    && _radios.Count > 0
                    && lvRadios.SelectedItems != null
                    && lvRadios.SelectedItems.Count > 0)
                {
                    var colRadios = new List<RadioInfo>();
                    for(int i = 0; i < lvRadios.SelectedItems.Count; i++)
                    {
                        List<RadioInfo> selected = _radios.Where(r => r.GetHashCode()
                            == int.Parse(lvRadios.SelectedItems[i].SubItems[1].Text)
                            ).ToList();
                        colRadios.AddRange(selected);
                    }
                    return colRadios;
                }
                else
                {
                    return null;
                }
            }
        }

        public RadioType DefaultRadioType
        {
            get { return _defaultType; }
            set { _defaultType = value; }
        }

        public RadioSelectionControl()
        {
            InitializeComponent();
            // Centres the overlays for the designer size before the first Resize arrives.
            UpdateSearchPosition();
        }

        /// <summary>
        /// Centres the wait panel and the no-radios label over the list view with integer division.
        /// With the designer sizes, view 480x170 and panel 142x38 give (169, 66), and the 126x13
        /// label gives (177, 78), the half pixel dropped.
        /// </summary>
        private void UpdateSearchPosition()
        {
            int detectWidth = pnlDetectingRadios.Size.Width;
            int detectHeight = pnlDetectingRadios.Size.Height;
            int textWidth = lblNoRadiosDetected.Size.Width;
            int textHeight = lblNoRadiosDetected.Size.Height;

            int viewWidth = lvRadios.Size.Width;
            int viewHeight = lvRadios.Size.Height;

            int detectX = (viewWidth - detectWidth) / 2;
            int detectY = (viewHeight - detectHeight) / 2;
            int textX = (viewWidth - textWidth) / 2;
            int textY = (viewHeight - textHeight) / 2;

            pnlDetectingRadios.Location = new Point(detectX, detectY);
            lblNoRadiosDetected.Location = new Point(textX, textY);
        }

        /// <summary>
        /// Off the UI thread it re-enters itself through Invoke, which blocks until the UI thread
        /// has run it. Any exception, Invoke's included, is swallowed, so detection threads carry
        /// on.
        /// </summary>
        private void SetWaitPanelVisible(bool visible)
        {
            try
            {
                if(pnlDetectingRadios.InvokeRequired)
                {
                    pnlDetectingRadios.Invoke(new Action(() => SetWaitPanelVisible(visible)));
                }
                else
                {
                    pnlDetectingRadios.Visible = visible;
                }
            }
            catch(Exception)
            {

            }
        }

        /// <summary>
        /// Enables the network Route for each radio detected before adding them into the Radio collection,
        /// and then updates the UI radio list
        /// </summary>
        /// <param name="radios">detected radios (null or empty if none)</param>
        private void OnRadiosDetected(ICollection<RadioInfo> radios)
        {
            try
            {
                if(radios != null
                && radios.Count > 0)
                {
                    _radios = new List<RadioInfo>(radios);
                    // Routes are requested before the redraw, so the icons read each radio's
                    // RouteAdded after this call.
                    RouteController.Instance.LocalRadiosWithRoutes(_radios);                    // ADD routes

                    // draw radios (only if some radio exists)
                    if(lvRadios.InvokeRequired)
                    {
                        // Invoke is synchronous, so the redraw and its OnDetectedRadios event
                        // finish before the finally block raises OnReleaseDetectRadioButton.
                        lvRadios.Invoke(new Action(() => UpdateRadioListView()));
                    }
                    else
                    {
                        UpdateRadioListView();
                    }
                }
                else
                {
                    // No radios: the list is drawn empty, which honours ShowNoDetectRadios and
                    // tells the host the count is zero.
                    _radios = new List<RadioInfo>();
                    if(lvRadios.InvokeRequired)
                        lvRadios.Invoke(new Action(() => UpdateRadioListView()));
                    else
                        UpdateRadioListView();
                }
            }
            catch(Exception)
            {
                // Invoke rethrows on this thread, so a failed redraw lands here too; the label is
                // shown even when ShowNoDetectRadios is false.
                SetNoRadiosDetectedVisible(true);
                SetWaitPanelVisible(false);
            }
            finally
            {
                if(OnReleaseDetectRadioButton != null)
                {
                    OnReleaseDetectRadioButton();
                }
            }
        }

        private void DetectRadioInterfaces(int miliseconds)
        {
            bool timerExpired = false;
            // The worker calls OnRadiosDetected itself and only then sets timerExpired, so the
            // flag marks a finished pass, not an expired timer. Join waits at most the given
            // milliseconds; if the worker has not finished by then, it is aborted and
            // OnRadiosDetected(null) shows the "no radios" label instead.
            // The worker is kept in a local too, so a later refresh that starts another detection
            // is never joined or aborted here.
            Thread detecting = _detectingRadiosThread = new Thread(() => { OnRadiosDetected(RadioController.Instance.ListAllRadios()); timerExpired = true; });
            detecting.Start();
            detecting.Join(miliseconds);
            detecting.Abort();
            if(!timerExpired)
                OnRadiosDetected(null);
        }

        /// <summary>
        /// The parameter is the wanted visibility of the label. It marshals on the control's own
        /// InvokeRequired and, unlike SetWaitPanelVisible, lets exceptions through.
        /// </summary>
        private void SetNoRadiosDetectedVisible(bool detected)
        {
            if(InvokeRequired)
            {
                Invoke(new Action(() => SetNoRadiosDetectedVisible(detected)));
            }
            else
            {
                lblNoRadiosDetected.Visible = detected;
            }
        }

        /// <summary>
        /// Runs without marshaling, so it must run on the UI thread.
        /// </summary>
        private void ClearRadioList()
        {
            lvRadios.Items.Clear();
        }

        /// <summary>
        /// Shared by the list's event, Unselect and lvRadios_Enter; it ignores its arguments and
        /// reports the current SelectedRadios.
        /// </summary>
        private void lvRadios_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(OnSelectionChanged != null)
            {
                OnSelectionChanged(SelectedRadios);
            }
        }

        /// <summary>
        /// Updates enabled states on the radio list view
        /// </summary>
        private void UpdateRadioListView()
        {
            // Touches lvRadios directly, so it must run on the UI thread; detection callers
            // marshal with Invoke. BeginUpdate and EndUpdate stop a repaint per item.
            lvRadios.BeginUpdate();
            lvRadios.Items.Clear();
            int i = 0;
            foreach(RadioInfo r in _radios)
            {
                i++;
                var _lvitem = new ListViewItem();
                _lvitem.ImageIndex = GetImageIndex(r);

                // SubItems[0] is the item text, so this hash-code string lands at SubItems[1], the
                // key SelectRadio and SelectedRadios read.
                _lvitem.SubItems.Add(r.GetHashCode().ToString());
                // CaiIPAddress is used only when LocalIPAddress is null. The text reads "<address>
                // / <ID>", and since the designer sets Sorting to Ascending, items show in order
                // of that text rather than _radios order.
                var ipadd = r.LocalIPAddress == null ? r.CaiIPAddress.ToString() : r.LocalIPAddress.ToString();
                _lvitem.SubItems.Add(ipadd);
                _lvitem.Text = ipadd + " / " + r.ID;
                lvRadios.Items.Add(_lvitem);
            }
            lvRadios.EndUpdate();

            // i counts drawn items: zero radios with ShowNoDetectRadios true show the label, while
            // three radios hide it and report 3.
            SetNoRadiosDetectedVisible((i == 0) && _showNoDetectedRadios);
            SetWaitPanelVisible(false);
            if(OnDetectedRadios != null)
            {
                OnDetectedRadios(i);
            }
        }

        /// <summary>
        /// Ensure that all background threads stop when closing the window
        /// </summary>
        public void CloseAllThreads()
        {
            // Each Abort has its own try, so a null field or a failing abort does not stop the
            // others.
            try
            {
                _detectingRadiosThread.Abort();
            }
            catch(Exception) { }
            try
            {
                _threadDetectAfterReset.Abort();
            }
            catch(Exception) { }
            try
            {
                _threadSwitchAddress.Abort();
            }
            catch(Exception) { }
        }

        /// <summary>
        /// Clears the list and initiates a thread that detects common radio interfaces
        /// </summary>
        public void RefreshRadios()
        {
            try
            {
                // Aborts only the inner worker of an earlier pass; the thread started below is
                // kept in no field.
                if(_detectingRadiosThread != null)
                    _detectingRadiosThread.Abort();
            }
            catch(Exception)
            {
                throw;
            }
            ClearRadioList();
            try
            {
                SetNoRadiosDetectedVisible(false);
                // The wait panel stays up until UpdateRadioListView or the exception path in
                // OnRadiosDetected hides it.
                SetWaitPanelVisible(true);
                var t = new Thread(() =>
                {
                    try
                    {
                        // Gives ListAllRadios up to 50000 ms, that is 50 seconds, before falling
                        // back to the no-radios result.
                        DetectRadioInterfaces(50000);
                    }
                    catch(Exception)
                    { }
                });
                t.Start();

            }
            catch(Exception)
            {
                // Reached if the label update or starting the thread throws.
                MessageBox.Show(this, Resources.UNKNOWN_ERROR,
                    Resources.APPLICATION_NAME,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public void HighlightSelection()
        {
            // When focus was elsewhere, moving it into the list raises Enter, which reports the
            // current selection again through OnSelectionChanged.
            lvRadios.Focus();
        }

        private void lvRadios_Enter(object sender, EventArgs e)
        {
            lvRadios_SelectedIndexChanged(sender, e);
        }

        /// <summary>
        /// The list fills the control, so this re-centres the overlays whenever the control is
        /// resized.
        /// </summary>
        private void lvRadios_Resize(object sender, EventArgs e)
        {
            UpdateSearchPosition();
        }

        /// <summary>
        /// Tests the uppercased Service for ConfigAdvisorUtil.USB, then BLUETOOTH, else takes the
        /// last branch; RouteAdded picks route or plain icons. Unnamed types go to
        /// GetDefaultImageIndex: a Mobile USB radio with a route gets 5
        /// (radio_mobile_route_USB.png) while DefaultRadioType is Mobile, but 6 if it is Portable.
        /// Every path assigns, so -1 is never returned. A null Service throws here.
        /// </summary>
        private int GetImageIndex(RadioInfo radio)
        {
            int index = -1;
            if(radio.Service.ToUpper().Contains(ConfigAdvisorUtil.USB))
            {
                if(radio.RouteAdded)
                {
                    switch(radio.Type)
                    {
                        case RadioType.Portable:
                            index = 6;
                            break;
                        default:
                            index = GetDefaultImageIndex(radio);
                            break;
                    }
                }
                else
                {
                    switch(radio.Type)
                    {
                        case RadioType.Portable:
                            index = 0;
                            break;
                        default:
                            index = GetDefaultImageIndex(radio);
                            break;
                    }
                }
            }
            else if(radio.Service.ToUpper().Contains(ConfigAdvisorUtil.BLUETOOTH))
            {
                if(radio.RouteAdded)
                {
                    switch(radio.Type)
                    {
                        case RadioType.Portable:
                            index = 7;
                            break;
                        default:
                            index = GetDefaultImageIndex(radio);
                            break;
                    }
                }
                else
                {
                    switch(radio.Type)
                    {
                        case RadioType.Portable:
                            index = 2;
                            break;
                        default:
                            index = GetDefaultImageIndex(radio);
                            break;
                    }
                }
            }
            else
            {
                if(radio.RouteAdded)
                {
                    switch(radio.Type)
                    {
                        // Only this last branch names Mobile and MNIS; USB and Bluetooth MNIS
                        // radios get the default type's icon.
                        case RadioType.Mobile:
                            index = 10;
                            break;
                        case RadioType.Portable:
                            index = 11;
                            break;
                        case RadioType.MNIS:
                            index = 13;
                            break;
                        default:
                            index = GetDefaultImageIndex(radio);
                            break;
                    }
                }
                else
                {
                    switch(radio.Type)
                    {
                        case RadioType.Mobile:
                            index = 9;
                            break;
                        case RadioType.Portable:
                            index = 4;
                            break;
                        case RadioType.MNIS:
                            index = 12;
                            break;
                        default:
                            index = GetDefaultImageIndex(radio);
                            break;
                    }
                }
            }

            return index;
        }

        /// <summary>
        /// Chooses by DefaultRadioType, not the radio's own type: Portable gets portable icons, any
        /// other value, MNIS included, mobile ones. A USB radio without a route gets 1 unless the
        /// default is Portable.
        /// </summary>
        private int GetDefaultImageIndex(RadioInfo radio)
        {
            int index = -1;
            if(radio.Service.ToUpper().Contains(ConfigAdvisorUtil.USB))
            {
                if(radio.RouteAdded)
                {
                    switch(_defaultType)
                    {
                        case RadioType.Portable:
                            index = 6;
                            break;
                        default:
                            index = 5;
                            break;
                    }
                }
                else
                {
                    switch(_defaultType)
                    {
                        case RadioType.Portable:
                            index = 0;
                            break;
                        default:
                            index = 1;
                            break;
                    }
                }
            }
            else if(radio.Service.ToUpper().Contains(ConfigAdvisorUtil.BLUETOOTH))
            {
                if(radio.RouteAdded)
                {
                    switch(_defaultType)
                    {
                        case RadioType.Portable:
                            index = 7;
                            break;
                        default:
                            index = 8;
                            break;
                    }
                }
                else
                {
                    switch(_defaultType)
                    {
                        case RadioType.Portable:
                            index = 2;
                            break;
                        default:
                            index = 3;
                            break;
                    }
                }
            }
            else
            {
                if(radio.RouteAdded)
                {
                    switch(_defaultType)
                    {
                        case RadioType.Portable:
                            index = 11;
                            break;
                        default:
                            index = 10;
                            break;
                    }
                }
                else
                {
                    switch(_defaultType)
                    {
                        case RadioType.Portable:
                            index = 4;
                            break;
                        default:
                            index = 9;
                            break;
                    }
                }
            }

            return index;
        }
    }
}
