/*
 * A page with a pivot and a list of two recommended apps. On each navigation it reads the "index"
 * query value to pick the pivot item, then rebuilds the list from image paths and resource
 * strings. Tapping an item logs an event through CommonHelper and opens that app's store detail
 * page. Two buttons rate or share the app.
 */
using System;
using System.Collections.Generic;
using Microsoft.Phone.Controls;
using System.Windows.Navigation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using IxtaDex.Resources;
namespace IxtaDex
{
    public partial class CommentAbout : PhoneApplicationPage
    {

        CommonHelper _CommonHelper = new CommonHelper();

        List<AppApply> AppRecList = new List<AppApply>();

        public CommentAbout()
        {
            InitializeComponent(); 
        }

        protected override  void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
           // Stays 0 when the "index" key is missing or not a number, because the conversion's
           // exception is swallowed.
           int selectedindex=0;//设置当前标识页
            try
            {
                selectedindex=Convert.ToInt32(NavigationContext.QueryString["index"]);

            }catch{ }
            // Only 0 and 2 change the pivot. A query value of 2 maps to pivot item 1, and any
            // other value, such as 1, leaves the current selection.
            if (selectedindex == 0)
            {
                piv1.SelectedIndex = selectedindex;
            }
            else if (selectedindex == 2)
            {
                piv1.SelectedIndex = 1;
            }
            BindAppRecommend();//绑定推荐应用
        }

        //推荐应用
        public void BindAppRecommend()
        {
             // OnNavigatedTo runs on every visit, so without clearing, the two entries would pile
             // up each time.
             AppRecList.Clear();
             AppRecList.Add(
               new AppApply()
               {
                   AppRecommendImg = new BitmapImage(new Uri("Images/72AppRecommend.png", UriKind.Relative)),
                   AppRecommendTitle = AppResources.RecommApp,
                   AppRecommendContent = AppResources.RecommAppDesci
               });

            AppRecList.Add(
              new AppApply()
              {
                  AppRecommendImg = new BitmapImage(new Uri("Images/xinfeng.png", UriKind.Relative)),
                  AppRecommendTitle = AppResources.RecommApp2,
                  AppRecommendContent = AppResources.RecommApp2Desci
              });
             AppRecommendListBox.ItemsSource = AppRecList;
        }

        private void AppRecommendListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int selected=AppRecommendListBox.SelectedIndex;
            // Resetting SelectedIndex to -1 at the end raises this handler again, and this return
            // ignores that second call.
            if(selected==-1)
            {
                return;
            }
            Microsoft.Phone.Tasks.MarketplaceDetailTask market = new Microsoft.Phone.Tasks.MarketplaceDetailTask();
            market.ContentType = Microsoft.Phone.Tasks.MarketplaceContentType.Applications;
            // Positions follow the order of BindAppRecommend: 0 is the first entry added and 1 the
            // second.
            switch(selected)
            {
                case 0:
                    _CommonHelper.AddUmengClass("106", "点击爱壁纸HD");
                    market.ContentIdentifier = "WALLPAPER_APP_ID";
                    break;
                case 1:
                    _CommonHelper.AddUmengClass("106", "点击爱应用");
                    market.ContentIdentifier = "APPS_APP_ID";
                    break;
            }
            market.Show();
            AppRecommendListBox.SelectedIndex=-1;
        }
        private void Good_too_Click(object sender, RoutedEventArgs e)
        {
            _CommonHelper.GoodApp();
        }

        private void share_Click(object sender, RoutedEventArgs e)
        {
            _CommonHelper.ShareYourApp("http://www.windowsphone.com/s?appid=THIS_APP_ID", "有款好软件", "贝塔号码归属地");
        }


    }
}
