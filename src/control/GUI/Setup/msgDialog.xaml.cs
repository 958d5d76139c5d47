/*
 * Builds a message window from an icon choice, a title, a main message and two optional extra
 * lines, and closes it when OK is pressed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using SystemIcons = System.Drawing.SystemIcons;

namespace CALRIVEX.control.GUI.Setup
{
    /// <summary>
    /// メッセージダイアログのアイコン
    /// </summary>
    public enum iconSelect
    {
        Error,
        Information
    }

    /// <summary>
    /// メッセージダイアログ (OKで閉じる)
    /// </summary>
    public partial class msgDialog : Window
    {
        /// <param name="icon">アイコン</param>
        /// <param name="a">追加行 (nullなら表示しない)</param>
        /// <param name="title">ウィンドウタイトル</param>
        /// <param name="b">追加行 (nullなら表示しない)</param>
        /// <param name="message">メッセージ</param>
        public msgDialog(iconSelect icon, string a, string title, string b, string message)
        {
            InitializeComponent();
            // Converts a system icon handle into a WPF image; any value other than Error shows the
            // Information icon.
            imgIcon.Source = Imaging.CreateBitmapSourceFromHIcon(
                (icon == iconSelect.Error ? SystemIcons.Error : SystemIcons.Information).Handle,
                Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            Title = title;
            // A null line keeps the visibility the markup gives it; any non-null text, even an
            // empty string, makes the line visible.
            ShowLine(txtA, a);
            ShowLine(txtB, b);
            txtMessage.Text = message;
        }

        private static void ShowLine(TextBlock line, string text)
        {
            if (text != null)
            {
                line.Text = text;
                line.Visibility = Visibility.Visible;
            }
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
