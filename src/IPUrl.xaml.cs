/*
 * A page that takes a prefix from the "IP" query value, shows it, and opens the phone number
 * chooser. The chosen number, after CommonHelper.RemoveStr86AndEmpty, is appended to the prefix
 * and dialed through SimMsgData.Call. Cancelling the chooser goes through OnBackKeyPress. Buttons
 * reopen the chooser, go to the main page or rate the app.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Net.NetworkInformation;
using Microsoft.Phone.Tasks;
using Microsoft.Phone.Shell;
using System.ComponentModel;
using IxtaDex.Models;
using IxtaDex.Resources;

namespace IxtaDex
{
    public partial class IPUrl : PhoneApplicationPage
    {
        private CommonHelper _CommonHelper = new CommonHelper();
        public IPUrl()
        {
            InitializeComponent();
            ApplicationAp1();
            Loaded += new RoutedEventHandler(IPUrl_Loaded);
        
        }

        private void ApplicationAp1()
        {
            // The button is fetched by position, so it must stay first in the page's
            // ApplicationBar.
            Good = ApplicationBar.Buttons[0] as ApplicationBarIconButton;
            Good.Text = AppResources.Ap1Review;
        }

        #region 文本栏及页面事件

        //加载界面
        private void IPUrl_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded is raised again when the chooser returns, so the chooser opens on the first
            // load only; the page's button opens it again.
            Loaded -= IPUrl_Loaded;
            CallMethod();
        }

        
        private void CallMethod()
        {
            try
            {
               // The indexer throws when "IP" is missing, and the catch then shows the message
               // instead of opening the chooser.
               string Ip = NavigationContext.QueryString["IP"];
                //显示IP
                txt2.Text = Ip;
                PhoneNumberChooserTask chooser = new PhoneNumberChooserTask();
                // The lambda captures Ip, so each chooser dials with the prefix read in the same
                // call.
                chooser.Completed += new EventHandler<PhoneNumberResult>((object s2, PhoneNumberResult e2) =>
                {
                    if (e2.TaskResult == TaskResult.OK)
                    {
                        SimMsgData.Call(e2.DisplayName, Ip + _CommonHelper.RemoveStr86AndEmpty(e2.PhoneNumber));
                    }
                    else
                    {
                        // There is no real key press here, so a fresh CancelEventArgs is passed,
                        // and the override below leaves its Cancel false.
                        CancelEventArgs ee = new CancelEventArgs();
                        OnBackKeyPress(ee);
                    }
                });
                chooser.Show();
            }catch(Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        protected override void OnBackKeyPress(System.ComponentModel.CancelEventArgs e)
        {
            base.OnBackKeyPress(e);
            // Set after the base call, so a back press is not cancelled from this page.
            e.Cancel = false;
        }


        private void Button_Tap_1(object sender, System.Windows.Input.GestureEventArgs e)
        {
            _CommonHelper.WaitAndShowTray("正在打来主程序，请稍候...", 0.6);
            this.NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
        }

        private void Button_Tap_2(object sender, System.Windows.Input.GestureEventArgs e)
        {
            CallMethod();
        }

        private void Good_Click(object sender, EventArgs e)
        {
            _CommonHelper.GoodApp();
        }

        #endregion


    }
}
