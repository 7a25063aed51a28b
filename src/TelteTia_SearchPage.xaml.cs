/*
 * Shows the details of one phone number and binds them to the page as a SearchData DataContext.
 * The Loaded handler picks the source from the tyInd query value: either a JSON lookup over the
 * network, or the record already held in SimMsgData.pData. For new results it also adds a
 * HostoryTable row to the local database, and to the front of SimMsgData.historyList, when no row
 * has the same number. Loading sets peoName and peoNums, which feed the call, message and add
 * buttons, while share rebuilds its text from the DataContext.
 */
using System;
using System.Linq;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using System.Text;
using IxtaDex.Resources;
using System.Net.NetworkInformation;
using System.Windows.Media.Imaging;
using IxtaDex.Models;
using System.Windows.Resources;
using System.Runtime.Serialization.Json;

namespace IxtaDex
{
    public partial class TelteTia_SearchPage : PhoneApplicationPage
    {
       private CommonHelper _CommonHelper=new CommonHelper();
        /// <summary>
        /// Name and number passed to the call, message and add handlers; they stay empty until
        /// Loaded fills them.
        /// </summary>
        string peoName = string.Empty;
        string peoNums = string.Empty;
        // 构造函数
        public TelteTia_SearchPage()
        {
            InitializeComponent();
            // Runs after InitializeComponent because the application bar buttons must exist before
            // they are labelled.
            ApplicationAp1();
            Loaded += new RoutedEventHandler(TelteTia_SearchPage_Loaded);
        }
        /// <summary>
        /// Takes the first four application bar buttons by position and gives them localized
        /// labels; the bar must have at least four icon buttons in this order, or this throws.
        /// </summary>
        private void ApplicationAp1() {
            Call=ApplicationBar.Buttons[0] as ApplicationBarIconButton;
            Message=ApplicationBar.Buttons[1] as ApplicationBarIconButton;
            Add=ApplicationBar.Buttons[2] as ApplicationBarIconButton;
            Share=ApplicationBar.Buttons[3] as ApplicationBarIconButton;

            Call.Text=AppResources.CallNum;
            Message.Text=AppResources.SendMessage;
            Add.Text=AppResources.Add;
            Share.Text=AppResources.Share;
        }

        void TelteTia_SearchPage_Loaded(object sender, RoutedEventArgs e)
        {
            // tyInd 0 starts a network lookup, any other value uses SimMsgData.pData, and only 1
            // also records history; a missing or non-numeric value makes this throw.
            var tyInd=Convert.ToInt32(NavigationContext.QueryString["tyInd"]);
            //如果是新的Ip号码，则请求网络
            if (tyInd == 0)
            {
                // The cleaned number is used for the request, the display and the history row, so
                // all three share one form.
                string str = _CommonHelper.RemoveStr86AndEmpty(NavigationContext.QueryString["nums"]);
                
                _CommonHelper.WaitAndShowTray(AppResources.PleaseHoldOn, 0.6);

                // A network lookup has no contact name, so the call handler gets the placeholder
                // "TA".
                peoName = "TA";
                peoNums = str;
                WebClient client = new WebClient();
                client.OpenReadAsync(new Uri("http://haoma.lovebizhi.com/api.php?number=" + str));
                client.OpenReadCompleted += (s1, e1) =>
                {
                    // When the transfer succeeds, the reply is parsed as JSON into num, and any
                    // exception while parsing, binding or saving lands in the catch.
                    if (e1.Error == null)
                    {
                        try
                        {
                            DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(num));
                            var temp = ser.ReadObject(e1.Result) as num;
                            num.Data data = temp.data;
                            data.CityService = data.city + data.service;
                            sd = new SearchData();
                            sd.PImg = new BitmapImage(new Uri("Images/head_common.png", UriKind.Relative));
                            sd.PName = str;
                            sd.PNo = str;
                            // PDuan keeps at most the first seven characters, e.g. "13812345678"
                            // gives "1381234"; shorter numbers pass unchanged.
                            sd.PDuan = str.Length > 7 ? str.Substring(0, 7) : str;
                            sd.PLocal = data.province + " " + data.city;
                            // Every occurrence of "中国" is removed from the service text, e.g.
                            // "中国X" becomes "X".
                            sd.PWho = data.service.Replace("中国", "");
                            sd.PostCode = data.postcode;
                            sd.TelCode = data.telecode;
                            DataContext = sd;
                            txtRes.Visibility = Visibility.Visible;
                            using (PeoDataDB db = new PeoDataDB())
                            {
                                HostoryTable ht = new HostoryTable();
                                ht.PeoNums = str;
                                ht.PeoNumLocal = sd.PLocal;
                                ht.TeleCode = sd.TelCode;
                                ht.PostCode = sd.PostCode;
                                // No name comes back from the lookup, so "-" is stored in its
                                // place.
                                ht.PeoName = "-";

                                // A row is added only when no stored row has the same number, so
                                // repeated lookups do not duplicate history; inserting at index 0
                                // puts the newest entry first in the in-memory list.
                                var query = db.HostoryTable.Where(s => s.PeoNums == ht.PeoNums).FirstOrDefault();
                                if (query == null)
                                {
                                    db.HostoryTable.InsertOnSubmit(ht);
                                    db.SubmitChanges();

                                    SimMsgData.historyList.Insert(0, ht);
                                }
                            }
                        }
                        catch (Exception)
                        {
                            txtRes.Visibility = Visibility.Visible;
                            // sd may already hold a partly filled result; either way PNo is
                            // overwritten with the error marker that share checks for.
                            if (sd == null)
                                sd = new SearchData();
                            sd.PNo = AppResources.ErrorPhoneNum;
                            DataContext = sd;

                        }
                        finally
                        {
                            // Runs after both success and failure, closing the response stream and
                            // hiding the wait tray shown before the request.
                            e1.Result.Close();
                            _CommonHelper.Cancel();
                        }
                    }
                    else
                    {
                        // A failed transfer still dismisses the tray before the no-network message
                        // is shown.
                        _CommonHelper.Cancel();
                        _CommonHelper.ShowMsg(AppResources.NotNetWork);
                    }
                };

            }
            else {
                sd = new SearchData();

                // Fields are copied straight from SimMsgData.pData, and PWho takes the location
                // text too.
                sd.PeoBytes = SimMsgData.pData.PeoBytes;
                sd.PName = SimMsgData.pData.PeoName;
                sd.PNo = SimMsgData.pData.PeoNums;
                // Same seven-character rule as the network path: "13812345678" becomes "1381234".
                sd.PDuan = sd.PNo.Length <= 7?sd.PNo:sd.PNo.Substring(0,7);
                sd.PLocal = SimMsgData.pData.PeoNumLocal;
                sd.PWho = SimMsgData.pData.PeoNumLocal;
                sd.PostCode = SimMsgData.pData.PostCode;
                sd.TelCode = SimMsgData.pData.TeleCode;
                DataContext = sd;
                txtRes.Visibility = Visibility.Visible;
                peoName = sd.PName;
                peoNums = sd.PNo;
                // Only tyInd 1 saves to history; the number is cleaned before the duplicate check
                // while sd.PNo keeps its original form for display.
                if (tyInd == 1)
                {
                    using (PeoDataDB db = new PeoDataDB())
                    {
                        HostoryTable ht = new HostoryTable();
                        ht.PeoName = sd.PName;
                        ht.PeoNums = _CommonHelper.RemoveStr86AndEmpty(sd.PNo);
                        ht.PeoNumLocal = sd.PLocal;
                        ht.TeleCode = sd.TelCode;
                        ht.PostCode = sd.PostCode;
                        ht.PeoBytes = sd.PeoBytes;
                        var query = db.HostoryTable.Where(s => s.PeoNums == ht.PeoNums).FirstOrDefault();
                        if (query == null)
                        {
                            db.HostoryTable.InsertOnSubmit(ht);
                            db.SubmitChanges();

                            SimMsgData.historyList.Insert(0, ht);
                        }
                    }
                }
            }
           
        }
        /// <summary>
        /// The result currently shown; both Loaded paths assign it, and the catch block reuses it
        /// when set.
        /// </summary>
        SearchData sd;

        //打电话
        private void call(object sender, EventArgs e)
        {
            // Records an event id and label through the helper, then dials with the name and
            // number set during loading.
            _CommonHelper.AddUmengClass("106","拨打电话");
            SimMsgData.Call(peoName, peoNums);
        }
        //发短信
        private void message(object sender, EventArgs e)
        {
            _CommonHelper.AddUmengClass("104", "短信分享查询结果");

            SimMsgData.Message(peoNums);
        }
        //添加联系人
        private void add(object sender, EventArgs e)
        {
            _CommonHelper.AddUmengClass("107", "保存联系人");

            SimMsgData.AddContact(peoNums);
        }
        //分享查询结果
        private void share(object sender, EventArgs e)
        {
            // Share reads from the DataContext rather than sd, and does nothing when there is no
            // result or the result carries the error marker.
            var temp = this.DataContext as SearchData;
            if (temp == null)
                return;

            if (temp.PNo == AppResources.ErrorPhoneNum)
                return;

            // Each line pairs a localized label with one field; a blank line and the closing tip
            // follow.
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(AppResources.PhoneName + temp.PName);
            sb.AppendLine(AppResources.PhoneNumDuan + temp.PDuan);
            sb.AppendLine(AppResources.PhoneNumLocal + temp.PLocal);
            sb.AppendLine(AppResources.PhoneNumWho + temp.PWho);
            sb.AppendLine(AppResources.PhoneServiceCode + temp.TelCode);
            sb.AppendLine(AppResources.PhoneNumYouCode + temp.PostCode);
            sb.AppendLine();
            sb.Append(AppResources.ShareTips);
            SimMsgData.ShareApp(sb.ToString ());
        }
    }
}
