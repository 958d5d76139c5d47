/*
 * Models alarms as plain values: a state enum, a struct with source and display text, one struct
 * per alarm, and a class wrapping a list of those structs.
 */
using System.Collections.Generic;

namespace CALRIVEX.Lib.Alarm
{
    /// <summary>
    /// アラーム状態
    /// </summary>
    public enum ALARM_STATE
    {
        STATE_ENABLE,
        STATE_ENABLE_BUT_RESET,
        STATE_DISABLE_WARNING,
        STATE_REQ_ENABLE,
        STATE_REQ_DISABLE
    }

    /// <summary>
    /// アラーム定義の表示情報
    /// </summary>
    public struct StructAlmXML
    {
        public string strSrcName;
        public string strDisplay;
    }

    /// <summary>
    /// アラーム1件の情報
    /// </summary>
    public struct AlarmData
    {
        public int nAlarmID;
        /// <summary>
        /// Holds an ALARM_STATE cast to short, e.g. STATE_REQ_DISABLE as 4.
        /// </summary>
        public short nAlarmState;
        public StructAlmXML myStructAlmXML;
    }

    /// <summary>
    /// アラーム一覧
    /// </summary>
    public class ClsAlarm
    {
        public List<AlarmData> AlmDataList { get; set; } = new List<AlarmData>();
    }
}
