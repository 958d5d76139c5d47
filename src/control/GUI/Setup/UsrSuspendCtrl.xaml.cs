/*
 * Lists alarms split alternately across two panels of checkable items, with a tri-state "select
 * all" box, and submits the chosen arm/disarm states. AddAlarmList fills the panels and records
 * each item's initial check state in _blnItemChkStateArray. Item clicks and the select-all click
 * keep nCheckNum and _blnChgSuspendFlg up to date against that snapshot. The host calls
 * SetAlarmArmDisarm to set the submit mode, then SuspSubmitClick or SuspResetClick. Submit either
 * raises MyClick with a bulk message or raises MySubmitClick with one AlarmData per item, and it
 * refreshes the snapshot. Every loop maps a global index i to listView1.Children[i/2] when i is
 * even and to listView2.Children[i/2] when i is odd.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

using CALRIVEX.Lib.Common;
using CALRIVEX.Lib.Alarm;

using CALRIVEX.Lib.OperationLog;

namespace CALRIVEX.control.GUI.Setup
{
    /// <summary>
    /// Interaction logic for UsrSuspendCtrl.xaml
    /// </summary>
    public partial class UsrSuspendCtrl : UserControl
    {
        /// <summary>
        /// Messages passed through MyClick. SuspendAllSelect is sent for a bulk submit with nothing
        /// checked, SuspendAllDisAlarm for a bulk submit with everything checked, and SuspendReset
        /// from SuspResetClick.
        /// </summary>
        public const string STR_SUSPNED_ALL_SELECT = "SuspendAllSelect";
        public const string STR_SUPEND_RESET = "SuspendReset";
        public const string STR_SUSPNED_ALL_DISALARM = "SuspendAllDisAlarm";

        /// <summary>
        /// Fixed character widths for the source-name and display text columns. AddAlarmList
        /// truncates longer text to these widths and pads shorter text with spaces.
        /// </summary>
        private const int MAX_SRC_LEN = 20;
        private const int MAX_DISP_LEN = 40;

        private bool _isAlmArmDis = true;
        /// <summary>
        /// When this is true and the select-all box is fully checked or unchecked, submit sends a
        /// single bulk message. When it is false, or the box is indeterminate, each alarm is sent
        /// individually.
        /// </summary>
        private bool _isALMArmDisAll = true;  //true:全停止　false:个別停止

        /// <summary>
        /// Chosen in opeSubmitSuspendData. OneByOne is the default and is also the result whenever
        /// IsChecked is null.
        /// </summary>
        private enum ArmControlType
        {
            AllDisarm = 0,
            AllArm = 1,
            OneByOne = 2
        };

        public UsrSuspendCtrl()
        {
            InitializeComponent();
        }

        #region Delegate Event
        /// <summary>
        /// MyClick carries the string messages above. MySubmitClick carries a List of AlarmData for
        /// per-item submits.
        /// </summary>
        public event EventHandler<RecvArg> MyClick;
        public event EventHandler<RecvStructArg> MySubmitClick;
        #endregion

        #region EventHandle
        /// <summary>
        /// Picks the new state from the current count rather than from the box's own toggled value.
        /// With none checked or some checked, every item becomes checked; with all checked, every
        /// item becomes unchecked. For example, with 2 of 5 checked, a click checks all 5 and
        /// nCheckNum becomes 5.
        /// </summary>
        private void chkAllSelect_Click(object sender, RoutedEventArgs e)
        {
            if (nCheckNum == 0)
            {
                chkAllSelect.IsChecked = true;
                nCheckNum = listView1.Children.Count + listView2.Children.Count;
            }
            else if (nCheckNum == listView1.Children.Count + listView2.Children.Count)
            {
                chkAllSelect.IsChecked = false;
                nCheckNum = 0;
            }
            else
            {
                chkAllSelect.IsChecked = true;
                nCheckNum = listView1.Children.Count + listView2.Children.Count;
            }

            // Copies the box state onto every item in both panels so the items match nCheckNum.
            for (int i = 0; i < listView1.Children.Count; i++)
            {
                if (listView1.Children.Count > 0)
                    ((UsrSuspendCtrlItem)listView1.Children[i]).IsChecked = chkAllSelect.IsChecked;
            }

            for (int i = 0; i < listView2.Children.Count; i++)
            {
                if (listView2.Children.Count > 0)
                    ((UsrSuspendCtrlItem)listView2.Children[i]).IsChecked = chkAllSelect.IsChecked;
            }

            // A clear flag becomes set. A set flag is cleared only if every item again matches the
            // snapshot: the loop stops at the first mismatch, so nCnt reaches the total only when
            // nothing differs.
            if (_blnChgSuspendFlg == false)
            {
                _blnChgSuspendFlg = true;
            }
            else if (_blnChgSuspendFlg == true)
            {
                int nCnt;
                int nCnt1 = 0;
                int nCnt2 = 0;
                for (nCnt = 0; nCnt < listView1.Children.Count + listView2.Children.Count; nCnt++)
                {
                    if (nCnt % 2 == 0)
                    {
                        if (_blnItemChkStateArray[nCnt] != ((UsrSuspendCtrlItem)listView1.Children[nCnt1]).IsChecked)
                            break;
                        nCnt1++;
                    }
                    else
                    {
                        if (_blnItemChkStateArray[nCnt] != ((UsrSuspendCtrlItem)listView2.Children[nCnt2]).IsChecked)
                            break;
                        nCnt2++;
                    }
                }
                if (nCnt == listView1.Children.Count + listView2.Children.Count)
                {
                    _blnChgSuspendFlg = false;
                }
            }
        }

        /// <summary>
        /// Only clears the pending-change flag and notifies the host with SuspendReset. The items
        /// are not restored here.
        /// </summary>
        public void SuspResetClick()
        {
            _blnChgSuspendFlg = false;
            if (MyClick != null)
            {
                MyClick(this, new RecvArg(new System.EventArgs(), STR_SUPEND_RESET));
            }
        }

        /// <summary>
        /// Clears the pending flag before submitting, because the snapshot is overwritten with the
        /// current states during the submit.
        /// </summary>
        public void SuspSubmitClick()
        {
            _blnChgSuspendFlg = false;
            opeSubmitSuspendData();
        }

        public void opeSubmitSuspendData()
        {
            const bool ON = true;
            const bool OFF = false;

            try
            {
                // A failure while writing the operation log is swallowed so that it cannot stop
                // the submit.
                clsCtrlOpeLog.Setup.Disarmed.Write(clsCtrlOpeLog.Setup.Disarmed.OpeType.Save, OFF);
            }
            catch { }

            // Only a definite true or false on the box, combined with _isALMArmDisAll, selects a
            // bulk mode. A null (partially checked) box falls through with OneByOne kept.
            ArmControlType _ArmControlType = ArmControlType.OneByOne;
            if (chkAllSelect.IsChecked == OFF)
            {
                if (_isALMArmDisAll == true)
                {
                    _ArmControlType = ArmControlType.AllDisarm;
                }
            }
            else if (chkAllSelect.IsChecked == ON)
            {
                if (_isALMArmDisAll == true)
                {
                    _ArmControlType = ArmControlType.AllArm;
                }
            }
            int i = 0;
            // Stores the current states as the new baseline in interleaved order. For example, i =
            // 3 reads listView2.Children[1].
            for (i = 0; i < listView1.Children.Count + listView2.Children.Count; i++)
            {
                if (i % 2 == 0)
                    _blnItemChkStateArray[i] = (bool)((UsrSuspendCtrlItem)listView1.Children[i / 2]).IsChecked;
                else
                    _blnItemChkStateArray[i] = (bool)((UsrSuspendCtrlItem)listView2.Children[i / 2]).IsChecked;
            }


            // A fully checked box sends SuspendAllDisAlarm, and a fully unchecked box sends
            // SuspendAllSelect.
            switch (_ArmControlType)
            {
                case ArmControlType.AllArm:
                    if (MyClick != null)
                    {
                        MyClick(this, new RecvArg(new System.EventArgs(), STR_SUSPNED_ALL_DISALARM));
                    }
                    break;
                case ArmControlType.AllDisarm:
                    if (MyClick != null)
                    {
                        MyClick(this, new RecvArg(new System.EventArgs(), STR_SUSPNED_ALL_SELECT));
                    }
                    break;
                // Builds one AlarmData per item in interleaved order. The alarm ID is parsed back
                // from its zero-padded text, so "00042" becomes 42. A checked item is sent as
                // STATE_REQ_DISABLE and an unchecked item as STATE_REQ_ENABLE.
                default:
                    List<AlarmData> lstDatas = new List<AlarmData>();
                    string ListChildrenID;
                    int nCnt0, nCnt1;
                    int allCount = listView1.Children.Count + listView2.Children.Count;
                    nCnt0 = 0;
                    nCnt1 = 0;
                    for (i = 0; i < allCount; i++)
                    {
                        AlarmData tData = new AlarmData();
                        if (i % 2 == 0)
                        {
                            ListChildrenID = ((UsrSuspendCtrlItem)listView1.Children[nCnt0]).AlarmID;
                            tData.nAlarmID = int.Parse(ListChildrenID);

                            if (((UsrSuspendCtrlItem)listView1.Children[nCnt0]).IsChecked == true)
                                tData.nAlarmState = (short)ALARM_STATE.STATE_REQ_DISABLE;
                            else
                                tData.nAlarmState = (short)ALARM_STATE.STATE_REQ_ENABLE;

                            nCnt0++;
                        }
                        else
                        {
                            ListChildrenID = ((UsrSuspendCtrlItem)listView2.Children[nCnt1]).AlarmID;
                            tData.nAlarmID = int.Parse(ListChildrenID);

                            if (((UsrSuspendCtrlItem)listView2.Children[nCnt1]).IsChecked == true)
                                tData.nAlarmState = (short)ALARM_STATE.STATE_REQ_DISABLE;
                            else
                                tData.nAlarmState = (short)ALARM_STATE.STATE_REQ_ENABLE;

                            nCnt1++;
                        }
                        lstDatas.Add(tData);
                    }

                    if (MySubmitClick != null)
                    {
                        MySubmitClick(this, new RecvStructArg(new System.EventArgs(), lstDatas));
                    }
                    break;
            }
        }
        #endregion

        #region Method
        /// <summary>
        /// Rebuilds both panels from the alarm list. It resets nCheckNum and allocates a snapshot
        /// array with one slot per alarm, then sets the select-all box from the final count.
        /// </summary>
        public void AddAlarmList(ClsAlarm myAlarm)
        {
            int nCnt;
            List<AlarmData> lstAlarm = myAlarm.AlmDataList;

            listView1.Children.Clear();
            listView2.Children.Clear();

            nCheckNum = 0;
            _blnItemChkStateArray = new bool[lstAlarm.Count];
            for (nCnt = 0; nCnt < lstAlarm.Count; nCnt++)
            {
                UsrSuspendCtrlItem MyItem = new UsrSuspendCtrlItem();
                // src name,display

                string strSrcName;
                string strDisplay;

                // Truncates or right-pads the text to exactly MAX_SRC_LEN characters. "Door"
                // becomes "Door" followed by 16 spaces, and a 25-character name keeps its first 20
                // characters.
                string strSrcNameFull = lstAlarm[nCnt].myStructAlmXML.strSrcName;
                char[] temp = strSrcNameFull.ToCharArray();
                if (temp.Length >= MAX_SRC_LEN)
                {
                    char[] result = new char[MAX_SRC_LEN];
                    for (int j = 0; j < MAX_SRC_LEN; j++)
                    {
                        result[j] = temp[j];
                    }
                    strSrcName = string.Concat(result);
                }
                else
                {
                    char[] result = new char[MAX_SRC_LEN];
                    for (int j = 0; j < temp.Length; j++)
                    {
                        result[j] = temp[j];
                    }
                    for (int j = temp.Length; j < MAX_SRC_LEN; j++)
                    {
                        result[j] = ' ';
                    }
                    strSrcName = string.Concat(result);
                }

                // The same fixed-width rule as above, applied with MAX_DISP_LEN (40).
                string strDisplayFull = lstAlarm[nCnt].myStructAlmXML.strDisplay;
                char[] temp2 = strDisplayFull.ToCharArray();
                if (temp2.Length >= MAX_DISP_LEN)
                {
                    char[] result = new char[MAX_DISP_LEN];
                    for (int j = 0; j < MAX_DISP_LEN; j++)
                    {
                        result[j] = temp2[j];
                    }
                    strDisplay = string.Concat(result);
                }
                else
                {
                    char[] result = new char[MAX_DISP_LEN];
                    for (int j = 0; j < temp2.Length; j++)
                    {
                        result[j] = temp2[j];
                    }
                    for (int j = temp2.Length; j < MAX_DISP_LEN; j++)
                    {
                        result[j] = ' ';
                    }
                    strDisplay = string.Concat(result);
                }

                MyItem.FontSize = 12;
                // The ID is zero-padded to five digits, so 42 is shown as "00042". Submit and
                // item_MyClick compare against or parse this text.
                MyItem.AlarmID = lstAlarm[nCnt].nAlarmID.ToString("D5");
                MyItem.AlarmType = strSrcName;
                MyItem.AlarmInfo = strDisplay;
                MyItem.MyClick += item_MyClick;

                // STATE_ENABLE and STATE_ENABLE_BUT_RESET load as checked and are counted in
                // nCheckNum. STATE_DISABLE_WARNING loads unchecked and drawn in orange. Every
                // other state loads unchecked.
                if (lstAlarm[nCnt].nAlarmState == (short)ALARM_STATE.STATE_ENABLE ||
                    lstAlarm[nCnt].nAlarmState == (short)ALARM_STATE.STATE_ENABLE_BUT_RESET //センサ自動停止アラームは、Enable状態であっても非活性化した状態で表示する
                    )
                {
                    MyItem.IsChecked = true;
                    nCheckNum++;
                }
                else if (lstAlarm[nCnt].nAlarmState == (short)ALARM_STATE.STATE_DISABLE_WARNING)
                {
                    MyItem.IsChecked = false;
                    MyItem.ItemForeColor(Brushes.Orange);
                }
                else
                {
                    MyItem.IsChecked = false;
                }
                _blnItemChkStateArray[nCnt] = (bool)MyItem.IsChecked;

                // Even positions go to listView1 and odd positions to listView2, which produces
                // the interleaving every index loop relies on.
                if (nCnt % 2 == 0)
                    listView1.Children.Add(MyItem);
                else
                    listView2.Children.Add(MyItem);
            }
            CheckAllSelectState();
        }

        /// <summary>
        /// Reads the item's state after the click to move nCheckNum by one, then finds the item's
        /// global index by matching each item's AlarmID against e.MyMes in interleaved order.
        /// </summary>
        private void item_MyClick(object sender, RecvArg e)
        {
            int nCoun;
            int nCounList0 = 0;
            int nCounList1 = 0;
            int nCounList0a = 0;
            int nCounList1a = 0;

            UsrSuspendCtrlItem clickedItem = sender as UsrSuspendCtrlItem;
            if (clickedItem != null)
            {
                if (clickedItem.IsChecked == true)
                    nCheckNum = nCheckNum + 1;
                else
                    nCheckNum = nCheckNum - 1;

                // The loop stops with nCoun at the matched item's global index, which is then used
                // to read the snapshot.
                for (nCoun = 0; nCoun < listView1.Children.Count + listView2.Children.Count; nCoun++)
                {
                    if (nCoun % 2 == 0)
                    {
                        UsrSuspendCtrlItem item;
                        item = listView1.Children[nCounList0] as UsrSuspendCtrlItem;
                        if (item != null)
                        {
                            if (item.AlarmID == e.MyMes)
                                break;
                        }
                        nCounList0++;
                    }
                    else
                    {
                        UsrSuspendCtrlItem item;
                        item = listView2.Children[nCounList1] as UsrSuspendCtrlItem;
                        if (item != null)
                        {
                            if (item.AlarmID == e.MyMes)
                                break;
                        }
                        nCounList1++;
                    }
                }
                // When no change is pending, the flag is set only if the clicked item now differs
                // from its snapshot value. When a change is pending, the full rescan clears the
                // flag once every item matches its snapshot again.
                if (_blnChgSuspendFlg == false)
                {
                    if (_blnItemChkStateArray[nCoun] != clickedItem.IsChecked)
                        _blnChgSuspendFlg = true;
                }
                else if (_blnChgSuspendFlg == true)
                {
                    for (nCoun = 0; nCoun < listView1.Children.Count + listView2.Children.Count; nCoun++)
                    {
                        if (nCoun % 2 == 0)
                        {
                            UsrSuspendCtrlItem item;
                            item = listView1.Children[nCounList0a] as UsrSuspendCtrlItem;
                            if (item != null)
                            {
                                if (_blnItemChkStateArray[nCoun] != item.IsChecked)
                                {
                                    break;
                                }
                            }
                            nCounList0a++;
                        }
                        else
                        {
                            UsrSuspendCtrlItem item;
                            item = listView2.Children[nCounList1a] as UsrSuspendCtrlItem;
                            if (item != null)
                            {
                                if (_blnItemChkStateArray[nCoun] != item.IsChecked)
                                {
                                    break;
                                }
                            }
                            nCounList1a++;
                        }
                    }
                    if (nCoun == listView1.Children.Count + listView2.Children.Count)
                    {
                        _blnChgSuspendFlg = false;
                    }
                }
                CheckAllSelectState();
            }
        }

        /// <summary>
        /// Shows the tri-state summary: every item checked gives true, none checked gives false,
        /// and anything in between gives null (indeterminate).
        /// </summary>
        private void CheckAllSelectState()
        {
            if (nCheckNum == listView1.Children.Count + listView2.Children.Count)
            {
                chkAllSelect.IsChecked = true;
            }
            else if (nCheckNum == 0)
            {
                chkAllSelect.IsChecked = false;
            }
            else
            {
                chkAllSelect.IsChecked = null;
            }
        }

        /// <summary>
        /// Stores the mode flags that opeSubmitSuspendData reads when it chooses between a bulk
        /// submit and a per-item submit.
        /// </summary>
        public void SetAlarmArmDisarm(bool isALMArmDis, bool isALMArmDisAll)
        {
            _isAlmArmDis = isALMArmDis;
            _isALMArmDisAll = isALMArmDisAll;
        }
        #endregion

        #region Properity
        /// <summary>
        /// Lets the host read whether the items currently differ from the last loaded or submitted
        /// state, or clear that flag.
        /// </summary>
        public bool BlnChgSuspendFlg
        {
            get { return _blnChgSuspendFlg; }
            set { _blnChgSuspendFlg = value; }
        }
        #endregion

        #region private parameters
        /// <summary>
        /// Set when the check states may differ from the snapshot. It is cleared by a rescan that
        /// finds no differences, by submit, and by reset.
        /// </summary>
        bool _blnChgSuspendFlg;
        /// <summary>
        /// Check state of each alarm in interleaved global order, taken in AddAlarmList and
        /// refreshed on submit.
        /// </summary>
        bool[] _blnItemChkStateArray;
        /// <summary>
        /// Number of checked items. Item clicks adjust it by one, while the select-all click and
        /// AddAlarmList set it outright.
        /// </summary>
        int nCheckNum;
        #endregion
    }
}
