/*
 * Wraps Windows Phone shell tasks and small UI builders: it opens the marketplace review page,
 * shares a link, shows a toast, pins a secondary tile, and builds panels for a help screen. The
 * input prompt and the picker dialog report back through the _Change and _PickChange events, so
 * callers subscribe before calling ShowAddIPInput or ShowPickBox. The status-bar progress pair
 * shares the static pi field. WaitAndShowTray creates the indicator and Cancel hides it, so Cancel
 * only has an effect after WaitAndShowTray has run. Umeng analytics calls are passed straight
 * through, with two static hooks for app launch and activation.
 */
using System;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Resources;
using Coding4Fun.Phone.Controls;
using Microsoft.Phone.Shell;
using Microsoft.Phone.Tasks;
using Phone.Controls;
using System.Windows.Controls;
using System.Windows.Input;
using UmengSDK;

namespace IxtaDex
{
    /// <summary>
    /// Signature for _Change handlers, which receive the non-empty text the user confirmed in the
    /// input prompt.
    /// </summary>
    public delegate void InputCompute(string result);
    /// <summary>
    /// Signature for _PickChange handlers, which receive the ToString() text of the item picked in
    /// the dialog.
    /// </summary>
    public delegate void PickBoxChange(string result);
    public class CommonHelper
    {
        /// <summary>
        /// 评价消息处理发这里(Input)
        /// </summary>
        public event InputCompute _Change;

        /// <summary>
        /// Raised from dialog_Closed only when the picker closes with a selection; it is invoked
        /// without a null check, so subscribe before calling ShowPickBox.
        /// </summary>
        public event PickBoxChange _PickChange;

        /// <summary>
        /// 评价程序
        /// </summary>
        public void GoodApp()
        {
            // Any failure to launch the review task is swallowed, so the caller gets no result
            // either way.
            try
            {
                MarketplaceReviewTask reviewTask = new MarketplaceReviewTask();
                reviewTask.Show();
            }
            catch { }
        }

        /// <summary>
        /// 分享应用程序
        /// </summary>
        public void ShareYourApp(string appPath, string title, string message)
        {
            try
            {
                ShareLinkTask shareLinkTask = new ShareLinkTask();
                // appPath must be an absolute URI; a relative or malformed string throws here, the
                // catch swallows it, and nothing is shared.
                shareLinkTask.LinkUri = new Uri(appPath, UriKind.Absolute);
                shareLinkTask.Title = title;
                shareLinkTask.Message = message;
                shareLinkTask.Show();
            }
            catch { }
        }

        /// <summary>
        /// 消息提示框(Coding4Fun组件)
        /// </summary>
        public void ShowMsg(string msg)
        {
            try
            {
                // The message goes in Title, which is the text the toast displays over the current
                // page.
                ToastPrompt toast = new ToastPrompt();
                toast.Title = msg;
                toast.Show();
            }
            catch { }
        }

        #region 顶部进度条
        /// <summary>
        /// 进度条显示(状态栏)
        /// </summary>
        /// <param name="trayMsg">提示信息</param>
        /// <param name="opacity">进度条透明度</param>
        public void WaitAndShowTray(string trayMsg, double opacity)
        {
            try
            {
                // The tray has to be visible for the progress indicator attached to it to appear.
                SystemTray.IsVisible = true;
                //设置系统托盘背景透明度 
                SystemTray.Opacity = opacity;
                //创建一个新的进度指示，并创建一个文本消息显示在上面
                pi = new ProgressIndicator();
                // Each call replaces any earlier indicator, and the static pi keeps the new one so
                // that Cancel can hide it later.
                SystemTray.ProgressIndicator = pi;
                pi.Text = trayMsg;
                // Indeterminate mode shows an animation instead of a percentage, since no progress
                // value is tracked.
                pi.IsIndeterminate = true;
                pi.IsVisible = true;
            }
            catch { }
        }
        /// <summary>
        /// 取消状态栏加载动画
        /// </summary>
        public void Cancel()
        {
            try
            {
                // If WaitAndShowTray has not run, pi is null, the exception is caught here, and
                // the tray is left unchanged.
                pi.IsVisible = false;
                SystemTray.IsVisible = false;
                //系统托盘恢复默认状态 
                SystemTray.Opacity = 0;
            }
            catch { }
        }
        /// <summary>
        /// 进度条
        /// </summary>
        public static ProgressIndicator pi;
        #endregion
        /// <summary>
        /// 将当前应用Pin到开始菜单
        /// </summary>
        /// <param name="imgPath"></param>
        /// <param name="title"></param>
        /// <param name="NaviUrl"></param>
        /// <returns></returns>
        public bool PinYourApp(string imgPath, string title, string NaviUrl)
        {
            try
            {
                // The tile background is a relative path to an image in the app package.
                StandardTileData secondaryTile = new StandardTileData();
                secondaryTile.BackgroundImage = new Uri(imgPath, UriKind.Relative);//"Background.png"
                secondaryTile.Title = title;

                try
                {
                    // NaviUrl is the relative page URI the tile opens; ShellTile.Create throws if
                    // a tile with that URI already exists, and that case returns false.
                    ShellTile.Create(new Uri(NaviUrl, UriKind.Relative), secondaryTile);
                    return true;
                }
                catch { return false; }
            }
            catch { return false; }
        }
        /// <summary>
        /// 用户输入IP
        /// </summary>
        /// <param name="title"></param>
        public void ShowAddIPInput(string title)
        {
            InputPrompt popUp = new InputPrompt();
            InputScope scope = new InputScope();
            InputScopeName name = new InputScopeName();
            // The TelephoneNumber input scope brings up a digit-oriented keyboard for the IP
            // number entry.
            name.NameValue = InputScopeNameValue.TelephoneNumber;
            scope.Names.Add(name);
            popUp.InputScope = scope;
            popUp.Title = title;
            popUp.Completed += (s1, e1) =>
            {
                if (e1.PopUpResult == PopUpResult.Ok)
                {
                    // Empty confirmations are dropped, so _Change only ever receives a non-empty
                    // string.
                    if (String.IsNullOrEmpty(e1.Result))
                        return;

                    // Invoked without a null check; _Change must have a subscriber before the
                    // prompt is shown.
                    _Change(e1.Result);
                }
            };
            popUp.Show();
        }
        /// <summary>
        /// 将开头的86和号码中的"(" ")" "-" " "替换为空
        /// </summary>
        /// <param name="phoneNum"></param>
        public string RemoveStr86AndEmpty(string phoneNum)
        {
            string phNum = string.Empty;
            // The test runs on the untrimmed input, so " 86..." with a leading space takes the
            // else branch instead.
            if (phoneNum.StartsWith("86"))
            {
                // Example: "86 138-0000" is stripped to "861380000", and Substring(2) gives
                // "1380000"; the input "86" alone gives an empty string.
                phNum = phoneNum.Trim().Replace("(", "").Replace(")", "").Replace("-", "").Replace(" ", "").Substring(2);
            }
            else
            {
                // Example: "+86 (138) 0000" becomes "+861380000" and then "1380000"; Replace
                // removes "+86" anywhere in the string, not only at the start.
                phNum = phoneNum.Trim().Replace("(", "").Replace(")", "").Replace("-", "").Replace(" ", "").Replace("+86", "");
            }
            return phNum;
        }
        /// <summary>
        /// IP说明界面 添加加号
        /// </summary>
        /// <param name="title"></param>
        /// <returns></returns>
        public StackPanel AddIpImg(string title)
        {
            StackPanel stp = new StackPanel();
            stp.Orientation = System.Windows.Controls.Orientation.Horizontal;
            // A fixed 60x60 plus icon loaded from the packaged Images/Add.png, placed left of the
            // caption.
            Image img = new Image() { Width = 60, Height = 60, HorizontalAlignment = System.Windows.HorizontalAlignment.Left, Source = new BitmapImage(new Uri("Images/Add.png", UriKind.Relative)) };
            TextBlock txtOpe = new TextBlock() { Foreground = new SolidColorBrush(Colors.White), FontSize = 36, Height = 53, Text = title };
            stp.Children.Add(img);
            stp.Children.Add(txtOpe);
            return stp;
        }
        /// <summary>
        /// IP说明界面 添加文字
        /// </summary>
        /// <param name="txtHelper"></param>
        /// <param name="one"></param>
        /// <param name="two"></param>
        /// <param name="three"></param>
        /// <returns></returns>
        public Grid AddGridInIP(string txtHelper, string one, string two, string three)
        {
            // A fixed 400x140 card; the children added later sit on top, so the faint background
            // goes in first.
            Grid mainG = new Grid() { Width = 400, Height = 140, Margin = new Thickness(10, 40, 40, 0), HorizontalAlignment = System.Windows.HorizontalAlignment.Center };
            // Black at 0.1 opacity gives a slightly darker panel behind the text.
            Grid bd = new Grid() { Opacity = 0.1, Background = new SolidColorBrush(Colors.Black) };
            StackPanel stp = new StackPanel() { VerticalAlignment = System.Windows.VerticalAlignment.Center, Margin = new Thickness(40, 0, 0, 0) };
            TextBlock txt1 = new TextBlock(); txt1.Foreground = new SolidColorBrush(Colors.White); txt1.FontSize = 22; txt1.Text = txtHelper;
            TextBlock txt2 = new TextBlock(); txt2.Foreground = new SolidColorBrush(Colors.White); txt2.FontSize = 22; txt2.Text = one;
            TextBlock txt3 = new TextBlock(); txt3.Foreground = new SolidColorBrush(Colors.White); txt3.FontSize = 22; txt3.Text = two;
            TextBlock txt4 = new TextBlock(); txt4.Foreground = new SolidColorBrush(Colors.White); txt4.FontSize = 22; txt4.Text = three;
            stp.Children.Add(txt1);
            stp.Children.Add(txt2);
            stp.Children.Add(txt3);
            stp.Children.Add(txt4);
            // Adding the background before the text stack keeps the text drawn above it.
            mainG.Children.Add(bd);
            mainG.Children.Add(stp);
            return mainG;
        }

        /// <summary>
        /// 弹出选择框
        /// </summary>
        /// <param name="list"></param>
        /// <param name="title"></param>
        public void ShowPickBox(List<string> list, string title)
        {
            // A new dialog is created on each call, and the field keeps it so that dialog_Closed
            // can read its selection.
            dialog = new PickerBoxDialog();
            dialog.ItemSource = list;
            dialog.Title = title;
            dialog.Closed += new EventHandler(dialog_Closed);
            // Starting at -1 means no item is preselected, so closing without choosing leaves -1
            // and dialog_Closed returns early.
            dialog.SelectedIndex = -1;
            dialog.Show();
        }
        PickerBoxDialog dialog;
        void dialog_Closed(object sender, EventArgs e)
        {
            int show = dialog.SelectedIndex;
            if (show == -1)
            {
                return;
            }
            // SelectedItem is one of the strings from the list passed to ShowPickBox, so
            // ToString() returns that string.
            _PickChange(dialog.SelectedItem.ToString());
        }
        /// <summary>
        /// 添加友盟数据统计
        /// </summary>
        /// <param name="id"></param>
        /// <param name="key"></param>
        public void AddUmengClass(string id, string key)
        {
            // Records a custom analytics event with the given id and key.
            UmengAnalytics.onEvent(id, key);
        }
        /// <summary>
        /// Intended for app launch; it turns off Umeng debug mode before recording the launch.
        /// </summary>
        public static void OnLaunching()
        {
            UmengAnalytics.setDebug(false);
            UmengAnalytics.onLaunching("UMENG_APP_KEY", new string[0]);
        }
        /// <summary>
        /// Activation counterpart of OnLaunching; it uses the same key string and does not change
        /// the debug setting.
        /// </summary>
        public static void OnActivated()
        {
            UmengAnalytics.onActivated("UMENG_APP_KEY", new string[0]);
        }
    }
}
