/*
 * A WPF user control showing one alarm row: a check box whose content holds the alarm ID, plus
 * text blocks for the alarm type and description. A left click on the row flips the check box and
 * raises MyClick with the row's alarm ID, so a parent list can tell which alarm was picked.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;

using CALRIVEX.Lib.Common;

namespace CALRIVEX.control.GUI.Setup
{
    /// <summary>
    /// 报警报错界面使用的控件，用语显示报错使用。用语 定义报警信息，以及提供控件接口
    /// </summary>
    public partial class UsrSuspendCtrlItem : UserControl
    {
        //报警 触发 事件
        public event EventHandler<RecvArg> MyClick;
        /// <summary>
        /// Passes the check box's nullable state straight through; null means the indeterminate
        /// state.
        /// </summary>
        public bool? IsChecked
        {
            get
            {
                return chkAlm.IsChecked;
            }
            set
            {
                chkAlm.IsChecked = value;
            }
        }
        public string AlarmID
        {
            get
            {
                // Returns the check box Content as text; if Content is null, the ToString call
                // throws NullReferenceException.
                return chkAlm.Content.ToString();

            }
            set
            {
                chkAlm.Content = value;
            }
        }
        public string AlarmType
        {
            get
            {
                return SrcType.Text;

            }
            set
            {
                SrcType.Text = value;
            }
        }
        public string AlarmInfo
        {
            get
            {
                return SrcDisp.Text;

            }
            set
            {
                SrcDisp.Text = value;
            }
        }




        /// <summary>
        /// 初始化界面
        /// </summary>
        public UsrSuspendCtrlItem()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 当报警单元被点击时，触发 点击事件
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">鼠标事件参数</param>
        private void UserControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            //反显CheckBox 状态
            if (chkAlm.IsChecked == false)
            {
                // Only an explicit false becomes true, so both true and an indeterminate null fall
                // to the else branch and end as false.
                chkAlm.IsChecked = true;
            }
            else
            {
                chkAlm.IsChecked = false;
            }

            //触发点击事件

            if (MyClick != null)
                MyClick(this, new RecvArg(new EventArgs(), AlarmID));
        }


        /// <summary>
        /// 当报警单元被点击时，触发 点击事件
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">路由事件参数</param>
        private void chkAlm_Checked(object sender, RoutedEventArgs e)
        {
            //触发点击事件
            if (MyClick != null)
                MyClick(this, new RecvArg(new EventArgs(), AlarmID));
        }


        /// <summary>
        /// 界面颜色
        /// </summary>
        /// <param name="lColor">前景色</param>
        public void ItemForeColor(Brush lColor)
        {
            // The same brush is applied to the ID, type and description, so the whole row changes
            // colour together, for example to mark an alarm's state.
            chkAlm.Foreground = lColor;
            SrcType.Foreground = lColor;
            SrcDisp.Foreground = lColor;
        }


    }
}
