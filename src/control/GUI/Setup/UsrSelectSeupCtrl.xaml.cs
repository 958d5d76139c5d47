/*
 * Presents nine setup section buttons, each paired with a border element whose visibility and
 * enabled state the host sets through the wrapper properties. A click raises MyClick, with the
 * button's Content text as the message, only while that button's border is exactly Hidden. A
 * border that is Visible or Collapsed makes the click do nothing. The Suspend button raises
 * SuspendVisibleChg before MyClick. No selection state is kept here, so the host must update the
 * border properties after handling MyClick for the next clicks to be gated correctly.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using CALRIVEX.Lib.Common;

namespace CALRIVEX.control.GUI.Setup
{
    /// <summary>
    /// UsrSelectSeupCtrl.xaml 的互動邏輯
    /// </summary>
    public partial class UsrSelectSeupCtrl : UserControl
    {
        public UsrSelectSeupCtrl()
        {
            InitializeComponent();
        }

        #region Delegate Event
        /// <summary>
        /// Raised through SelectChange with the clicked Button as sender and its Content text as
        /// the message, so subscribers tell the buttons apart by their displayed content.
        /// </summary>
        public event EventHandler<RecvArg> MyClick;
        #endregion

        #region SelectChange
        /// <summary>
        /// Shared by every button handler. A sender that is not a Button raises nothing. The
        /// Content of the button must be non-null, because ToString is called on it to build the
        /// message.
        /// </summary>
        private void SelectChange(object sender)
        {
            Button btn = sender as Button;
            if (btn != null)
            {
                if (MyClick != null)
                {
                    MyClick(sender, new RecvArg(new System.EventArgs(), btn.Content.ToString()));
                }
            }
        }
        #endregion

        /// <summary>
        /// Raised only by the Suspend button, with this control as sender and the fixed message
        /// "SuspendVisible", always before the matching MyClick.
        /// </summary>
        public event EventHandler<RecvArg> SuspendVisibleChg;

        #region SetAllBtnIsEnable
        /// <summary>
        /// Sets all nine buttons at once. The per-button IsEnabled properties below do the same for
        /// one button each.
        /// </summary>
        public void SetAllBtnIsEnable(bool value)
        {
            btnSystem.IsEnabled = value;
            btnMonitor.IsEnabled = value;
            btnPerform.IsEnabled = value;
            btnAlarm.IsEnabled = value;
            btnSuspend.IsEnabled = value;
            btnMap.IsEnabled = value;
            btnApp.IsEnabled = value;
            btnFace.IsEnabled = value;
            btnLicense.IsEnabled = value;
        }
        #endregion

        #region Button Event
        /// <summary>
        /// The test is equality with Hidden, so a click is ignored both when the border is Visible
        /// and when it is Collapsed. All nine handlers follow this pattern.
        /// </summary>
        private void btnSystem_Click(object sender, RoutedEventArgs e)
        {
            if (SystemBorder.Visibility == Visibility.Hidden)
                SelectChange(sender);
        }

        private void btnMonitor_Click(object sender, RoutedEventArgs e)
        {
            if (MonitorBorder.Visibility == Visibility.Hidden)
                SelectChange(sender);
        }
        private void btnPerform_Click(object sender, RoutedEventArgs e)
        {
            if (PerformBorder.Visibility == Visibility.Hidden)
                SelectChange(sender);
        }
        private void btnAlarm_Click(object sender, RoutedEventArgs e)
        {
            if (AlarmBorder.Visibility == Visibility.Hidden)
                SelectChange(sender);
        }
        private void btnSuspend_Click(object sender, RoutedEventArgs e)
        {
            // Both events are raised only when the border is Hidden, so SuspendVisibleChg never
            // fires on its own for an ignored click.
            if (SuspendBorder.Visibility == Visibility.Hidden)
            {
                // SuspendVisibleChg goes first, so its handlers run before the MyClick handlers
                // see the Suspend selection.
                if (SuspendVisibleChg != null)
                {
                    SuspendVisibleChg(this, new RecvArg(new System.EventArgs(), "SuspendVisible"));
                }

                SelectChange(sender);
            }
        }
        private void btnMap_Click(object sender, RoutedEventArgs e)
        {
            if (MapBorder.Visibility == Visibility.Hidden)
                SelectChange(sender);
        }
        private void btnApp_Click(object sender, RoutedEventArgs e)
        {
            if (AppBorder.Visibility == Visibility.Hidden)
                SelectChange(sender);
        }
        private void btnLicense_Click(object sender, RoutedEventArgs e)
        {
            if (LicenseBorder.Visibility == Visibility.Hidden)
                SelectChange(sender);
        }
        private void btnFace_Click(object sender, RoutedEventArgs e)
        {
            if (FaceBorder.Visibility == Visibility.Hidden)
                SelectChange(sender);
        }
        #endregion

        #region 顯示層對應
        /// <summary>
        /// These pass straight through to the border elements. Setting one to anything other than
        /// Hidden blocks that button's click from raising events.
        /// </summary>
        public Visibility SysBorderVisible
        {
            get { return SystemBorder.Visibility; }
            set { SystemBorder.Visibility = value; }
        }

        public Visibility MonBorderVisible
        {
            get { return MonitorBorder.Visibility; }
            set { MonitorBorder.Visibility = value; }
        }

        public Visibility PerfBorderVisible
        {
            get { return PerformBorder.Visibility; }
            set { PerformBorder.Visibility = value; }
        }

        public Visibility AlmBorderVisible
        {
            get { return AlarmBorder.Visibility; }
            set { AlarmBorder.Visibility = value; }
        }

        public Visibility SuspBorderVisible
        {
            get { return SuspendBorder.Visibility; }
            set { SuspendBorder.Visibility = value; }
        }

        public Visibility MapBorderVisible
        {
            get { return MapBorder.Visibility; }
            set { MapBorder.Visibility = value; }
        }

        public Visibility AppBorderVisible
        {
            get { return AppBorder.Visibility; }
            set { AppBorder.Visibility = value; }
        }

        public Visibility FaceBorderVisible
        {
            get { return FaceBorder.Visibility; }
            set { FaceBorder.Visibility = value; }
        }

        public Visibility LicenseBorderVisible
        {
            get { return LicenseBorder.Visibility; }
            set { LicenseBorder.Visibility = value; }
        }
        #endregion

        #region 可用性對應
        /// <summary>
        /// Each property reads and writes one button's IsEnabled directly, with no extra state
        /// kept.
        /// </summary>
        public bool btnSystemIsEnabled
        {
            get { return btnSystem.IsEnabled; }
            set { btnSystem.IsEnabled = value; }
        }

        public bool btnMonitorIsEnabled
        {
            get { return btnMonitor.IsEnabled; }
            set { btnMonitor.IsEnabled = value; }
        }

        public bool btnPerformIsEnabled
        {
            get { return btnPerform.IsEnabled; }
            set { btnPerform.IsEnabled = value; }
        }

        public bool btnAlarmIsEnabled
        {
            get { return btnAlarm.IsEnabled; }
            set { btnAlarm.IsEnabled = value; }
        }

        public bool btnSuspendIsEnabled
        {
            get { return btnSuspend.IsEnabled; }
            set { btnSuspend.IsEnabled = value; }
        }

        public bool btnMapIsEnabled
        {
            get { return btnMap.IsEnabled; }
            set { btnMap.IsEnabled = value; }
        }

        public bool btnAppIsEnabled
        {
            get { return btnApp.IsEnabled; }
            set { btnApp.IsEnabled = value; }
        }

        public bool btnFaceIsEnabled
        {
            get { return btnFace.IsEnabled; }
            set { btnFace.IsEnabled = value; }
        }

        public bool btnLicenseIsEnabled
        {
            get { return btnLicense.IsEnabled; }
            set { btnLicense.IsEnabled = value; }
        }
        #endregion
    }
}
