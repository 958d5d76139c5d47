/*
 * Hosts the setup pages and routes the shared buttons to whichever page is on screen. The selector
 * raises MyClick with a page name, and ShowPage stores it in shownPage. It then makes only the
 * matching page visible and marks only the matching selector border. Submit and Reset dispatch on
 * that same shownPage string. One ClsAlarm built in the constructor is reloaded into the suspend
 * page when the selector reports a suspend visibility change and when that page sends its reset
 * message.
 */
using System;
using System.Windows;
using CALRIVEX.control.GUI.Setup;
using CALRIVEX.Lib.Alarm;
using CALRIVEX.Lib.Common;

namespace SetupHost
{
    /// <summary>
    /// Does the host's part: shows the page whose button was pressed and hands Submit and Reset to it.
    /// </summary>
    public partial class MainWindow : Window
    {
        private readonly ClsAlarm alarms = new ClsAlarm();
        /// <summary>
        /// Name of the page on screen; it must match the strings used in ShowPage and in both
        /// button switches exactly, e.g. "Perform", not "Performance".
        /// </summary>
        private string shownPage;

        public MainWindow()
        {
            InitializeComponent();
            appDLCtrl.owner = this;
            // The three sample states are stored as shorts in declaration order of ALARM_STATE, so
            // they become 0, 4 and 2.
            alarms.AlmDataList.Add(NewAlarm(1, ALARM_STATE.STATE_ENABLE, "Camera 1", "Motion detection"));
            alarms.AlmDataList.Add(NewAlarm(2, ALARM_STATE.STATE_REQ_DISABLE, "Camera 2", "Video loss"));
            alarms.AlmDataList.Add(NewAlarm(3, ALARM_STATE.STATE_DISABLE_WARNING, "Terminal 1", "Door sensor"));
            // Runs after InitializeComponent so every page and border exists; each gets an initial
            // visibility, with System shown.
            ShowPage("System");
        }

        private static AlarmData NewAlarm(int id, ALARM_STATE state, string source, string display)
        {
            AlarmData alarm = new AlarmData();
            alarm.nAlarmID = id;
            // AlarmData keeps the state as a number, so inserting an enum member before existing
            // ones would shift these stored values.
            alarm.nAlarmState = (short)state;
            // alarm is a local struct variable, so assigning through its nested struct field
            // changes alarm itself before it is returned.
            alarm.myStructAlmXML.strSrcName = source;
            alarm.myStructAlmXML.strDisplay = display;
            return alarm;
        }

        private void ShowPage(string page)
        {
            // Set before the Show calls because each Show compares its name against shownPage.
            shownPage = page;
            Show(systemCtrl, "System", v => selectCtrl.SysBorderVisible = v);
            Show(monitorCtrl, "Monitor", v => selectCtrl.MonBorderVisible = v);
            Show(performanceCtrl, "Perform", v => selectCtrl.PerfBorderVisible = v);
            Show(alarmCtrl, "Alarm", v => selectCtrl.AlmBorderVisible = v);
            Show(suspendCtrl, "Suspend", v => selectCtrl.SuspBorderVisible = v);
            Show(mapCtrl, "Map", v => selectCtrl.MapBorderVisible = v);
            Show(appDLCtrl, "App", v => selectCtrl.AppBorderVisible = v);
            Show(faceCtrl, "Face", v => selectCtrl.FaceBorderVisible = v);
            Show(licenseCtrl, "License", v => selectCtrl.LicenseBorderVisible = v);
        }

        private void Show(UIElement page, string name, Action<Visibility> mark)
        {
            // Unselected pages collapse and take no layout space, while unselected borders are
            // Hidden and keep their space.
            page.Visibility = name == shownPage ? Visibility.Visible : Visibility.Collapsed;
            mark(name == shownPage ? Visibility.Visible : Visibility.Hidden);
        }

        /// <summary>
        /// A name that matches no page hides every page and every border.
        /// </summary>
        private void selectCtrl_MyClick(object sender, RecvArg e)
        {
            ShowPage(e.MyMes);
        }

        private void selectCtrl_SuspendVisibleChg(object sender, RecvArg e)
        {
            suspendCtrl.AddAlarmList(alarms);
        }

        private void suspendCtrl_MyClick(object sender, RecvArg e)
        {
            // Only the reset message reloads the list from the shared alarms; any other message is
            // ignored here.
            if (e.MyMes == UsrSuspendCtrl.STR_SUPEND_RESET)
            {
                suspendCtrl.AddAlarmList(alarms);
            }
        }

        /// <summary>
        /// App and License have no case, so Submit does nothing while either is shown.
        /// </summary>
        private void btnSubmit_Click(object sender, RoutedEventArgs e)
        {
            switch (shownPage)
            {
                case "System": systemCtrl.SysSubmitClick(); break;
                case "Monitor": monitorCtrl.MonSubmitClick(); break;
                case "Perform": performanceCtrl.PerfSubmitClick(); break;
                case "Alarm": alarmCtrl.AlmSubmitClick(); break;
                case "Suspend": suspendCtrl.SuspSubmitClick(); break;
                case "Map": mapCtrl.MapSubmitClick(); break;
                case "Face": faceCtrl.FaceSubmitClick(); break;
            }
        }

        /// <summary>
        /// Covers the same pages as btnSubmit_Click; Reset does nothing on App or License.
        /// </summary>
        private void btnReset_Click(object sender, RoutedEventArgs e)
        {
            switch (shownPage)
            {
                case "System": systemCtrl.SysResetClick(); break;
                case "Monitor": monitorCtrl.MonResetClick(); break;
                case "Perform": performanceCtrl.PerfResetClick(); break;
                case "Alarm": alarmCtrl.AlmResetClick(); break;
                case "Suspend": suspendCtrl.SuspResetClick(); break;
                case "Map": mapCtrl.MapResetClick(); break;
                case "Face": faceCtrl.FaceResetClick(); break;
            }
        }
    }
}
