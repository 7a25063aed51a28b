/*
 * Runs a dialer page with a keypad that shows a matching contact, a query history, a list of
 * dialing prefixes, and a grouped contact list enriched with region details fetched online. On a
 * new navigation it loads history, prefixes and saved contacts from two local databases into
 * SimMsgData and the page's collections. The first visit to the contacts section reads the phone's
 * contacts on a background worker and turns them into one row per number. A second worker copies
 * photos onto those rows. Then either a chain of web lookups starts (BindNumsResult and
 * wc_OpenReadCompleted), or saved lookup results are merged in and the database is rewritten. The
 * flags isFirst, isRefreshing, IsReadFromDB, updateState and ind, plus the "ind" isolated-storage
 * setting, coordinate the first load, refresh, cancelling with Back, and resuming after the user
 * leaves the page.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Runtime.Serialization.Json;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using System.Windows.Resources;
using System.Windows.Threading;
using System.Threading;
using System.IO;
using IxtaDex.Models;
using IxtaDex.GB2312;
using Microsoft.Phone.Tasks;
using Microsoft.Phone.UserData;
using System.IO.IsolatedStorage;
using System.Windows.Navigation;
using IxtaDex.Resources;
using System.Windows.Interop;


namespace IxtaDex
{
    public partial class MainPage : PhoneApplicationPage
    {
        /// <summary>
        /// A single helper instance, so handlers hooked to its _Change and _PickChange events are
        /// later unhooked from the same object they were added to.
        /// </summary>
        CommonHelper _CommonHelper = new CommonHelper();
        #region 变量值
        /// <summary>
        /// Rows shown in the contact list, filled first from the PeoDataDB2 table and later rebuilt
        /// from the phone's contacts. Lookups write their region, postcode and telecode into these
        /// rows, and the whole collection is what gets saved back to the table.
        /// </summary>
        private ObservableCollection<PeoData> list = new ObservableCollection<PeoData>();
        /// <summary>
        /// 下载bool
        /// </summary>
        private bool IsReadFromDB;

        /// <summary>
        /// Buffer filled by the contact worker's DoWork. RunWorkerCompleted copies each entry into
        /// list as a new PeoData.
        /// </summary>
        private ObservableCollection<PeoData2> list2 = new ObservableCollection<PeoData2>();
        /// <summary>
        /// Index in list of the row whose lookup is in progress. wc_OpenReadCompleted writes into
        /// list[ind] and then advances it, and OnNavigatedFrom stores it under "ind" so a later
        /// visit can resume there.
        /// </summary>
        int ind = 0;
        /// <summary>
        /// 获得的用户
        /// </summary>
        List<Microsoft.Phone.UserData.Contact> contactList = new List<Microsoft.Phone.UserData.Contact>();
        /// <summary>
        /// 获得图片
        /// </summary>
        WriteableBitmap bmp = new WriteableBitmap(80, 80);
        /// <summary>
        /// 后台工作
        /// </summary>
        BackgroundWorker contactWorker = new BackgroundWorker();
        /// <summary>
        /// 是否可以刷新
        /// </summary>
        private bool isRefreshing = false;

        /// <summary>
        /// Row where the next refresh resumes after Back cancels an update. OnBackKeyPress sets it
        /// to ind + 1, and sbGrid_Completed uses it once and puts it back to 0.
        /// </summary>
        private int refreshInd = 0;
        /// <summary>
        ///  判断第一次下载状态
        /// </summary>
        private bool isFirst = true;
        /// <summary>
        /// Set once the first load has been started.
        /// </summary>
        private bool isLoading = false;
        /// <summary>
        /// The request of the running lookup chain. A response to any other request is dropped.
        /// </summary>
        private WebClient chainWc;

        #endregion

        /// <summary>
        /// True while BindLikeData may rebuild the add-to-contacts placeholder. It is cleared once
        /// the placeholder is built, so further keys without a match keep the same likeData and
        /// whatever region was fetched for it. A match, Button_Hold, or a backspace below 7
        /// characters sets it again.
        /// </summary>
        private bool isSel = true;

        //// 构造函数
        public MainPage()
        {
            // Every keypad press, digits and the send, call and search keys alike, is routed to
            // numsControl__SelBtnText.
            InitializeComponent();
            this.numsControl._SelBtnText += new UserControls.SelBtnText(numsControl__SelBtnText);
        }

        #region 监听导航服务
        /// <summary>
        /// Lets the no-network message show only once per chain. The failure branch of
        /// wc_OpenReadCompleted clears it, and sbGrid_Completed sets it again before a refresh
        /// starts.
        /// </summary>
        private bool isNotNet = true;
        /// <summary>
        /// 用来控制是否弹出是否退出
        /// </summary>
        private string updateState = string.Empty;
        /// <summary>
        /// The New and Back navigation modes get separate handling; other modes do nothing beyond
        /// the base call.
        /// </summary>
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            switch (e.NavigationMode)
            {
                //当前导航是正向导航，即第一次进入主页面时执行
                case System.Windows.Navigation.NavigationMode.New:
                    // Removing every back entry means Back from this page leaves the app instead
                    // of returning to a previous page.
                    while (this.NavigationService.BackStack.Any())
                    {
                        ///清除后退堆栈，以阻止返回上次页面
                        this.NavigationService.RemoveBackEntry();
                    }
                    // The database load must run before BindIpList. BindIpList appends the add row
                    // and the helper row after the stored prefixes, and lbIP_SelectionChanged
                    // relies on those two being the last items.
                    BindDataFromDBToSimList();
                    /////下拉绑定
                    BindMoreItem();
                    ///订阅号码绑定
                    BindIpList();
                    /////绑定历史记录
                    BindHistory();
                    // Replaces the ap1 bar just set by BindHistory with the same bar, and also
                    // sets its first button's text.
                    ApplicationAp1();
                    break;
                //当前导航是从另一个页面返回时时执行
                case NavigationMode.Back:
                    ///让listbox选中为空
                    this.lbMore.SelectedIndex = -1;
                    // Clearing every selection lets the same entry be tapped again after returning
                    // from the page it opened.
                    this.lbIP.SelectedIndex = -1;
                    this.lbHost.SelectedIndex = -1;
                    this.TxtTips();
                    try
                    {
                        // "ind" is written by OnNavigatedFrom while a lookup chain runs. A missing
                        // key or an unconvertible value throws, and the empty catch then skips
                        // resuming. For example, a saved 5 restarts the chain at list[5].
                        int so = Convert.ToInt32(IsolatedStorageSettings.ApplicationSettings["ind"]);
                        // The value -1 is written when a chain finishes. Any other saved index
                        // restarts the chain at that row, and an index outside list throws inside
                        // the try, so nothing resumes.
                        if (so != -1 || so == list.Count - 1)
                        {
                            // Marks a chain as running, so that leaving the page again saves its
                            // progress.
                            this.isRefreshing = true;
                            this.ind = so;
                            this.BindNumsResult(this.list[so]);
                        }
                    }
                    catch
                    {
                    }
                    break;
                default: break;
            }
        }
        #endregion

        #region 查询历史记录
        /// <summary>
        /// 删除查询记录之前显示提示
        /// </summary>
        private void TxtTips()
        {
            // The tip text is shown only while the shared history list is empty. The callers run
            // this after each change to that list.
            if (SimMsgData.historyList.Count == 0)
            {
                this.txtTips.Visibility = Visibility.Visible;
            }
            else
            {
                this.txtTips.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// ///号码keppad控件点击事件
        /// </summary>
        /// <param name="btnNum"></param>
        void numsControl__SelBtnText(string btnNum)
        {
            // Send message, call and search act on the trimmed field text and return before the
            // digit path. Each of the three does nothing when the field is empty.
            string s = btnNum.Trim();
            string nums = this.txtNums.Text.Trim();
            if (s == AppResources.SendMessage)
            {
                if (string.IsNullOrEmpty(nums))
                {
                    return;
                }
                SimMsgData.Message(nums);
                return;
            }
            else if (s == AppResources.CallNum)
            {
                if (string.IsNullOrEmpty(nums))
                {
                    return;
                }
                SimMsgData.Call("TA", nums);
                return;
            }
            else if (s == AppResources.Search)
            {
                if (string.IsNullOrEmpty(nums))
                {
                    return;
                }
                // Records the search with code "100" through the helper before navigating.
                _CommonHelper.AddUmengClass("100", "查询");
                this.SearchNumsLocal();
                return;
            }
            // Any other key is treated as a character to append.
            SimMsgData.PlaySound();
            ///如果txtnums里面为空，则掉落出去，文字是空的情况下掉落进去
            if (string.IsNullOrEmpty(nums))
            {
                // sb1 runs only when the field was empty before this key, that is, for the first
                // character typed.
                sb1.Begin();
            }
            // The font drops to 30 when the text is exactly 13 characters long before this key is
            // added. Button_Hold and Button_Click restore 50.
            if (this.txtNums.Text.Length == 13)
            {
                txtNums.FontSize = 30;
            }
            // Keys are ignored once the text is longer than 41. With one-character keys, the field
            // stops at 42: a 41-character text still takes a key, and a 42-character one does not.
            if (this.txtNums.Text.Length > 41)
            {
                return;
            }
            // The match is searched with the full new text, so each key narrows or widens the
            // shown contact.
            this.txtNums.Text += btnNum;
            this.BindLikeData(this.txtNums.Text.Trim());
        }

        //绑定类似
        private void BindLikeData(string likeTxt)
        {
            // Picks the first row whose number contains the typed text anywhere, not only at its
            // start. For example, "0011" matches a stored "13800112222". This runs before the
            // empty check, but an empty text returns before the match is used.
            var match = list.FirstOrDefault(s => s.PeoNums.Contains(likeTxt));
            if (string.IsNullOrEmpty(likeTxt))
            {
                // Clearing the DataContext hides the suggestion when the field is empty.
                this.likeGrid.DataContext = null;
                return;
            }
            else if (match == null)
            {
                // Without a match, a placeholder entry offers to add the number as a contact. It
                // is built only while isSel is true.
                if (isSel)
                {
                    // Vertory "Center" marks the placeholder, and Grid_Tap turns a tap on it into
                    // an add-contact action instead of opening the search page.
                    likeData = new PeoData();
                    likeData.PeoName = AppResources.AddToContract;
                    likeData.PeoBytes = new byte[] { };
                    likeData.Vertory = "Center";
                    likeGrid.DataContext = null;
                    this.likeGrid.DataContext = likeData;
                    isSel = false;
                }
                // From 7 characters on, a lookup for the typed text is sent on each key press
                // until the placeholder has a region. An empty PeoNumLocal therefore means no
                // answer has arrived yet.
                if (txtNums.Text.Length >= 7 && string.IsNullOrEmpty(likeData.PeoNumLocal))
                {
                    WebClient wc = new WebClient();
                    wc.OpenReadAsync(new Uri("http://haoma.lovebizhi.com/api.php?number=" + this.txtNums.Text, UriKind.Absolute));
                    wc.OpenReadCompleted += (s1, e1) =>
                    {
                        if (e1.Error == null)
                        {
                            // An error or malformed body throws here and leaves the region empty.
                            try
                            {
                                DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(num));
                                // The response is JSON read into num. City and service are joined,
                                // and the listed country and network-type words are removed to
                                // give a short region text. Here the first word is replaced with a
                                // space, while wc_OpenReadCompleted removes it entirely.
                                num.Data n = (serializer.ReadObject(e1.Result) as num).data;
                                n.CityService = n.city + n.service;
                                likeData.PeoNumLocal = n.CityService == "" ? "" : n.CityService.Replace("中国", " ").Replace("GSM 网络", "")
                                    .Replace("TD-SCDMA 网络", "").Replace("CDMA2000 网络", "").Replace("WCDMA 网络", "").
                                    Replace("CDMA 网络", "");
                            }
                            catch { }
                        }
                    };
                }
            }
            else
            {
                // A copy of the matched row is shown, so the suggestion grid never holds the
                // list's own object.
                likeData = new PeoData();
                likeData.PeoBytes = match.PeoBytes;
                likeData.PeoName = match.PeoName;
                likeData.PeoNums = match.PeoNums;
                likeData.PeoNumLocal = match.PeoNumLocal;
                likeData.PostCode = match.PostCode;
                likeData.TeleCode = match.TeleCode;
                // Vertory "Top" distinguishes a real match from the placeholder when the grid is
                // tapped.
                likeData.Vertory = "Top";
                likeData.Vertory1 = "Bottom";
                likeGrid.DataContext = null;
                this.likeGrid.DataContext = likeData;
                // A later input without a match will build a fresh placeholder.
                isSel = true;
            }
        }

        /// <summary>
        /// Entry shown in likeGrid: either a copy of the matched row or the add-to-contacts
        /// placeholder. The lookup callback in BindLikeData writes the region into whichever object
        /// this field holds when the answer arrives.
        /// </summary>
        PeoData likeData;
        /// <summary>
        /// 相似号码点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Grid_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            // The tapped grid's Tag holds the bound entry. It is published to SimMsgData.pData
            // before the null check, so a null Tag leaves pData null.
            PeoData pd = (sender as Grid).Tag as PeoData;
            ///把人员数据传出去*/
            SimMsgData.pData = pd;
            if (pd == null)
            {
                return;
            }
            ///如果是最后一条则。是增加新的人员输入框
            if (pd.Vertory == "Center")
            {
                // The placeholder passes the typed number to SimMsgData.AddContact.
                SimMsgData.AddContact(this.txtNums.Text);
                return;
            }
            // A real match opens the search page with tyInd=1, and that page reads the contact
            // from SimMsgData.pData.
            this.NavigationService.Navigate(new Uri("/TelteTia_SearchPage.xaml?tyInd=1", UriKind.Relative));
        }

        /// <summary>
        /// Set by Button_Tap_1 when the call button in a contact row is tapped. StackPanel_Tap_1,
        /// which receives the same tap for the row, sees the flag, clears it and does not toggle
        /// the row.
        /// </summary>
        bool isCall = false;
        /// <summary>
        /// 查询本地中有没有此号码
        /// </summary>
        private void SearchNumsLocal()
        {
            // The trimmed number travels in the query string with tyInd=0.
            this.NavigationService.Navigate(new Uri("/TelteTia_SearchPage.xaml?tyInd=0&nums=" + this.txtNums.Text.Trim(), UriKind.Relative));
        }

        #endregion

        #region 绑定历史记录
        /// <summary>
        /// 显示查询历史记录
        /// </summary>
        private void BindHistory()
        {
            // This only hides the clean button. UpdateCleanButton, run when lbHost loads, shows it
            // again when there are items.
            if (SimMsgData.historyList.Count == 0)
            {
                this.clean.Visibility = Visibility.Collapsed;
            }
            this.lbHost.ItemsSource = SimMsgData.historyList;
            this.TxtTips();
            // The ap1 bar is set here and again by ApplicationAp1 right after, which also sets the
            // button text.
            this.ApplicationBar = (ApplicationBar)this.Resources["ap1"];
        }
        #endregion

        #region 绑定订阅号码
        /// <summary>
        /// 订阅号码绑定
        /// </summary>
        private void BindIpList()
        {
            ///绑定数据
            this.lbIP.ItemsSource = SimMsgData.ipList;
            // Two fixed rows are appended after the stored prefixes: the add-prefix row and a
            // helper row. _CommonHelper__Change inserts new prefixes at Count - 2, so these two
            // stay last.
            SimMsgData.ipList.Add(_CommonHelper.AddIpImg(AppResources.AddIPNums));
            SimMsgData.ipList.Add(_CommonHelper.AddGridInIP(AppResources.IpHelper, AppResources.CallIpNum1, AppResources.ChooseContract2, AppResources.IPCall3));
        }
        #endregion

        #region 绑定联系人
        /// <summary>
        /// 绑定联系人
        /// </summary>
        private void BindDataFromDBToSimList()
        {
            // PeoDataDB holds the history and prefix tables. It is created on first run, and any
            // read error is swallowed, leaving the shared lists with whatever was added before the
            // error.
            using (PeoDataDB db = new PeoDataDB())
            {
                if (!db.DatabaseExists())
                    db.CreateDatabase();
                try
                {
                    {
                        // History is shown newest first because rows are ordered by descending Id.
                        List<HostoryTable> ht = db.HostoryTable.OrderByDescending(h => h.Id).ToList();
                        ht.ForEach(h => { SimMsgData.historyList.Add(h); });
                    }
                    {
                        // An empty prefix table is seeded with two default entries, both in the
                        // shared list and in the table. Later runs load the stored rows instead.
                        int count = db.IPTable.ToList().Count;
                        if (count == 0)
                        {
                            IPTable ipp = new IPTable { IPNo = "12593" };
                            IPTable ipp2 = new IPTable { IPNo = "17951" };
                            SimMsgData.ipList.Add(ipp);
                            SimMsgData.ipList.Add(ipp2);
                            db.IPTable.InsertOnSubmit(ipp);
                            db.IPTable.InsertOnSubmit(ipp2);
                            db.SubmitChanges();
                        }
                        else
                        {
                            db.IPTable.ToList().ForEach(i => SimMsgData.ipList.Add(i));
                        }
                    }
                }
                catch (Exception)
                {

                }
            }
            // PeoDataDB2 holds the contact rows with their lookup results. They fill
            // SimMsgData.list, which the IsReadFromDB merge reads later, and the page's list.
            using (PeoDataDB2 db2 = new PeoDataDB2())
            {
                try
                {
                    if (!db2.DatabaseExists())
                        db2.CreateDatabase();
                    SimMsgData.list = db2.PeoDataTable.ToList();
                    SimMsgData.list.ForEach(a => list.Add(a));
                    // Lists of 500 or more rows record an event with code "120" through the
                    // helper.
                    if (list.Count >= 500)
                    {
                        _CommonHelper.AddUmengClass("120", "用户超过500的用户");
                    }
                }
                catch
                {
                }
            }

        }
        #endregion

        private void BindZIndex()
        {

        }

        /// <summary>
        /// 树答页面选择选中量的时候
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Panorama_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Each panorama section sets its own application bar. Sections 0, 2 and 3 share ap1.
            int selectPanorama = pam1.SelectedIndex;
            switch (selectPanorama)
            {
                //组件一选中时
                case 0:
                    ApplicationAp1();
                    break;
                //组件二选中时
                case 1:
                    // The bar stays hidden in the contacts section until a load or refresh brings
                    // it back.
                    base.ApplicationBar.IsVisible = false;
                    // isFirst stays true until BindContactsWithProgress finds saved rows or the
                    // contact worker finishes.
                    if (isFirst)
                    {
                        // The first load starts once; a later visit while it runs leaves it to
                        // finish.
                        if (isLoading)
                        {
                            return;
                        }
                        isLoading = true;
                        // A 400 ms delay passes before the contact load starts. The timer stops in
                        // its first tick, so each timer starts the load once.
                        DispatcherTimer timer = new DispatcherTimer();
                        timer.Interval = TimeSpan.FromMilliseconds(400);
                        timer.Tick += (s1, e1) =>
                        {
                            timer.Stop();
                            BindContactsWithProgress();
                        };
                        timer.Start();
                        return;
                    }
                    // With more than 46 rows the bar includes the group button (ap3); smaller
                    // lists get ap2.
                    if (list.Count > 46)
                    {
                        ApplicationAp3();
                    }
                    else
                    {
                        ApplicationAp2();
                    }
                    base.ApplicationBar.IsVisible = true;
                    break;
                //组件三选中时
                case 2:
                    ApplicationAp1();
                    break;
                //组件四选中时
                case 3:
                    ApplicationAp1();
                    break;
                default: break;
            }
        }

        #region AppBar定义
        /// <summary>
        /// 没有标题，有删除订阅号码选项
        /// </summary>
        private void ApplicationAp1()
        {
            // Button index 0 must match the button order in the ap1 resource.
            this.ApplicationBar = (ApplicationBar)Resources["ap1"];
            (this.ApplicationBar.Buttons[0] as ApplicationBarIconButton).Text = AppResources.Ap1Review;
            this.ApplicationBar.IsVisible = true;
        }

        /// <summary>
        /// 显示，读取，检查订阅
        /// </summary>
        private void ApplicationAp2()
        {
            // The ap2 resource is expected to have at least two buttons: review and update.
            this.ApplicationBar = (ApplicationBar)Resources["ap2"];
            (this.ApplicationBar.Buttons[0] as ApplicationBarIconButton).Text = AppResources.Ap1Review;
            (this.ApplicationBar.Buttons[1] as ApplicationBarIconButton).Text = AppResources.UpdateDB;
        }

        private void ApplicationAp3()
        {
            // The ap3 resource adds a third button, which opens the group view through Group.
            this.ApplicationBar = (ApplicationBar)Resources["ap3"];
            (this.ApplicationBar.Buttons[0] as ApplicationBarIconButton).Text = AppResources.Ap1Review;
            (this.ApplicationBar.Buttons[1] as ApplicationBarIconButton).Text = AppResources.UpdateDB;
            (this.ApplicationBar.Buttons[2] as ApplicationBarIconButton).Text = AppResources.GroupBtn;
        }
        /// <summary>
        /// 绑定Longlist
        /// </summary>
        private void BindToLongList()
        {
            // Splitting the key string gives 27 groups, "#" and A to Z, in display order. The
            // dictionary gives each row direct access to its group.
            List<ItemInGroup> appGroups = new List<ItemInGroup>();
            Dictionary<string, ItemInGroup> appGroupDic = new Dictionary<string, ItemInGroup>();
            string key = "#|A|B|C|D|E|F|G|H|I|J|K|L|M|N|O|P|Q|R|S|T|U|V|W|X|Y|Z";
            foreach (string item in key.Split('|'))
            {
                ItemInGroup pig = new ItemInGroup(item);
                appGroups.Add(pig);
                appGroupDic[item] = pig;
            }
            // A row whose FirstWord is not one of the keys goes to "#". For example, FirstWord "Z"
            // goes to the Z group, while an empty or digit FirstWord goes to "#".
            foreach (var peo in list)
            {
                if (appGroupDic.Keys.Contains(peo.FirstWord))
                {
                    appGroupDic[peo.FirstWord].Add(peo);
                }
                else
                {
                    appGroupDic["#"].Add(peo);
                }
            }
            // Group header and jump-list templates are set only for 46 or more rows. Shorter lists
            // keep the templates defined in the page markup.
            if (list.Count >= 46)
            {
                this.LongList.GroupHeaderTemplate = this.Resources["HeaderData"] as DataTemplate;
                this.LongList.GroupItemTemplate = this.Resources["ListHeaderData"] as DataTemplate;
            }
            this.LongList.ItemsSource = appGroups;
        }
        /// <summary>
        /// 绑定联系人到进度条中
        /// </summary>
        private void BindContactsWithProgress()
        {
            //是否自动锁屏，禁用
            PhoneApplicationService.Current.UserIdleDetectionMode = IdleDetectionMode.Disabled;
            // With saved rows, this run only re-reads the phone's contacts. isFirst turns false so
            // no percentages are reported, and IsReadFromDB selects the merge path later instead
            // of online lookups.
            if (list.Count != 0)
            {
                isFirst = false;
                IsReadFromDB = true;
                this.visGrid.Visibility = Visibility.Visible;
                this.txtVis.Text = AppResources.AppIsReadLocalDB;
                sbGrid.Begin();
            }
            ///检查数据是否有更新
            if (isFirst)
            {
                ///只有第一次的时候，才会显示下载进度条
                this.visGrid.Visibility = Visibility.Visible;
                // The overlay with its animation is shown for both a first load and a re-read;
                // only the text differs.
                sbGrid.Begin();
                this.txtVis.Text = AppResources.AppFirstIsLoading;
            }
            ///获取通讯录列表
            Contacts cons = new Contacts();
            // An empty filter on DisplayName searches all contacts. The last argument is only a
            // state object passed back to the handler.
            cons.SearchAsync(string.Empty, FilterKind.DisplayName, "Contacts Test");
            cons.SearchCompleted += (s2, e2) =>
            {
                // contactList keeps the results for the photo worker. Row positions computed there
                // assume it lists contacts in the same order DoWork walks e2.Results.
                this.contactList = e2.Results.ToList();
                // Progress reporting must be enabled before ReportProgress is called in DoWork.
                this.contactWorker.WorkerReportsProgress = true;
                ///获取进度之后
                this.contactWorker.DoWork += (s1, e1) =>
                {
                    // countcc counts contacts, not rows, so percentages track contacts processed.
                    int countcc = 0;
                    int countsum = e2.Results.Count();
                    foreach (var item in e2.Results)
                    {
                        if (isFirst)///只有第一次的时候，才会显示下载进度条
                        {
                            countcc++;
                            // For example, with 8 contacts, the third gives ProgressPercent(3, 8):
                            // 0.375 rounds to 0.38, which is 38.
                            contactWorker.ReportProgress(ProgressPercent(countcc, countsum));
                        }
                        // A contact without numbers still gets one full-size row, with "-" as its
                        // number.
                        if (item.PhoneNumbers.Count() == 0)
                        {
                            PeoData2 aData = new PeoData2();
                            aData.PeoName = item.DisplayName.Trim();
                            aData.Wid = 80;
                            aData.PeoNums = "-";
                            aData.Vertory = "Center";
                            aData.Heig = 80;
                            aData.brWid = 400;
                            aData.Opti = 1;
                            // FirstWord comes from the first character of the display name and
                            // decides the row's group in BindToLongList.
                            aData.FirstWord = FirstLetterHelper.GetCharSpellCode(item.DisplayName.Substring(0, 1));
                            list2.Add(aData);
                        }
                        else
                        {
                            // Each number becomes its own row. The first is a full-size "Center"
                            // row (height 80, width 400, Opti 1), and the rest are smaller "Top"
                            // rows (height 50, width 310, Opti 0) shown under it.
                            for (int n = 0; n < item.PhoneNumbers.Count(); n++)
                            {
                                PeoData2 aData = new PeoData2();
                                aData.PeoName = item.DisplayName.Trim();
                                aData.Wid = 80;
                                // The stored number goes through RemoveStr86AndEmpty, the same
                                // cleanup used before lookups and dialing.
                                aData.PeoNums = _CommonHelper.RemoveStr86AndEmpty(item.PhoneNumbers.ToList()[n].PhoneNumber);
                                if (n == 0)
                                {
                                    aData.Vertory = "Center";
                                    aData.Heig = 80;
                                    aData.brWid = 400;
                                    aData.Opti = 1;
                                }
                                else
                                {
                                    aData.Vertory = "Top";
                                    aData.Heig = 50;
                                    aData.brWid = 310;
                                    aData.Opti = 0;

                                }
                                aData.FirstWord = FirstLetterHelper.GetCharSpellCode(item.DisplayName.Substring(0, 1));
                                list2.Add(aData);

                            }
                        }

                    }
                    // Clearing isFirst here stops later visits to the contacts section from
                    // loading again.
                    isFirst = false;
                };
                ///进度表改变之后
                this.contactWorker.ProgressChanged += (s1, e1) =>
                {
                    // perviTxt is collapsed to height 0 by EndLoading, so every progress update
                    // makes it visible again.
                    perviTxt.Height = 27;
                    perviTxt.Text = AppResources.Completed + e1.ProgressPercentage + "%";

                };
                ///下载完成之后
                this.contactWorker.RunWorkerCompleted += (s1, e1) =>
                {
                    // Rows rebuilt from the phone's contacts carry no region, postcode or
                    // telecode. Those come back either from the merge with SimMsgData.list or from
                    // the lookup chain.
                    list.Clear();
                    foreach (var item in list2)
                    {
                        PeoData pd = new PeoData();
                        pd.PeoNums = item.PeoNums;
                        pd.PeoName = item.PeoName;
                        pd.FirstWord = item.FirstWord;
                        pd.Vertory = item.Vertory;
                        pd.Heig = item.Heig;
                        pd.brWid = item.brWid;
                        pd.Opti = item.Opti;
                        pd.Wid = item.Wid;
                        list.Add(pd);
                    }

                    //创建一个工作线程
                    BackgroundWorker photoWorker = new BackgroundWorker();

                    // Progress reporting is enabled, but the photo loop does not report any.
                    photoWorker.WorkerReportsProgress = true;
                    ///初始化工作线程
                    photoWorker.DoWork += (s3, e3) =>
                    {
                        ///记录组
                        int firstRow = 0;
                        // Each contact becomes one row per phone number, or a single row if it has
                        // none, so firstRow tracks which row in list the contact's first row is.
                        // For example, contacts with 0, 2 and 1 numbers start at rows 0, 1 and 3,
                        // and the photo goes onto that first row only.
                        AutoResetEvent photoDone = new AutoResetEvent(false);
                        // Rows are counted per contact so the photo lands on the contact's first
                        // row, the one that is bound as full size.
                        for (int i = 0; i < contactList.Count(); i++)
                        {

                            // GetPicture yields null for a contact without a photo. The using
                            // block then only advances firstRow.
                            using (Stream stream = contactList[i].GetPicture())
                            {

                                if (stream != null)
                                {
                                    // The one shared 80x80 bitmap is reused for every contact, so
                                    // each photo is encoded into its own byte array before the
                                    // next one is loaded. The bitmap belongs to the UI thread, so
                                    // the photo is encoded there while this worker waits.
                                    Dispatcher.BeginInvoke(() =>
                                    {
                                        try
                                        {
                                            // LoadJpeg reads the contact's stream. That stream
                                            // stays open because the worker is blocked in WaitOne
                                            // until this code has run.
                                            bmp.LoadJpeg(stream);
                                            using (MemoryStream s = new MemoryStream())
                                            {
                                                // Each photo is written out as JPEG at quality 80
                                                // with orientation 0, in the bitmap's 80x80 size.
                                                bmp.SaveJpeg(s, bmp.PixelWidth, bmp.PixelHeight, 0, 80);
                                                s.Seek(0, System.IO.SeekOrigin.Begin);
                                                // The closure reads firstRow when it runs. The
                                                // worker is blocked until then, so firstRow still
                                                // holds this contact's row.
                                                list[firstRow].PeoBytes = s.ToArray();
                                            }
                                        }
                                        finally
                                        {
                                            // Setting the event in finally ends the worker's wait
                                            // even when decoding throws.
                                            photoDone.Set();
                                        }
                                    });
                                    photoDone.WaitOne();
                                }
                                if (contactList[i].PhoneNumbers.Count() == 0)
                                {
                                    firstRow++;
                                }
                                else
                                {
                                    firstRow = firstRow + contactList[i].PhoneNumbers.Count();
                                }
                            }
                        }
                    };
                    ///订阅任务完成
                    photoWorker.RunWorkerCompleted += (s3, e3) =>
                    {
                        // A first load goes on to bind the list and start online lookups, starting
                        // at ind, which is 0 unless a previous chain moved it.
                        if (!IsReadFromDB)///如果不是从读写Model过来的话
                        {
                            if (list.Count >= 46)
                            {
                                ApplicationAp3();
                            }
                            else
                            {
                                ApplicationAp2();
                            }
                            // Binding happens after the photos are on the rows, so the grouped
                            // list shows them.
                            BindToLongList();
                            EndLoading();
                            // With no contacts there is no row to look up.
                            if (ind < list.Count)
                            {
                                // The chain runs after the overlay is hidden. Its progress still
                                // appears in perviTxt through ShowProgress.
                                this.BindNumsResult(list[ind]);
                            }
                        }
                        else//从本地读写的话
                        {
                            // Each row takes the region, postcode and telecode of the first saved
                            // row with the same number. For example, two rows sharing a number
                            // both get the same saved values, and a number not saved before stays
                            // empty.
                            for (int i = 0; i < list.Count; i++)
                            {
                                PeoData pd = SimMsgData.list.FirstOrDefault(s => s.PeoNums == list[i].PeoNums);
                                if (pd != null)
                                {
                                    list[i].PeoNumLocal = pd.PeoNumLocal;
                                    list[i].PostCode = pd.PostCode;
                                    list[i].TeleCode = pd.TeleCode;
                                }
                            }
                            // Deleting and recreating the database replaces all stored rows with
                            // the merged list. SimMsgData.list is then reloaded from the table.
                            using (PeoDataDB2 db = new PeoDataDB2())
                            {
                                db.DeleteDatabase();
                                db.CreateDatabase();
                                db.PeoDataTable.InsertAllOnSubmit<PeoData>(list);
                                db.SubmitChanges();
                                SimMsgData.list = db.PeoDataTable.ToList();
                            }
                            BindToLongList();
                            // When no refresh is running, an interrupted chain saved under "ind"
                            // continues from its row.
                            if (!isRefreshing)
                            {
                                EndLoading();
                                int so = Convert.ToInt32(IsolatedStorageSettings.ApplicationSettings["ind"]);
                                // The saved row is past the end when contacts were removed since.
                                if (so != -1 && so < list.Count)
                                {
                                    this.isRefreshing = true;
                                    this.ind = so;
                                    this.BindNumsResult(list[so]);
                                }
                            }
                        }
                    };
                    photoWorker.RunWorkerAsync();
                };
                contactWorker.RunWorkerAsync();
            };
        }

        /// <summary>
        /// 绑定本机信息到listbox的函数(wc_OpenReadCompleted)
        /// </summary>
        /// <param name="peo"></param>
        private void BindNumsResult(PeoData peo)
        {
            // Setting isRefreshing marks a chain as running, so OnNavigatedFrom saves ind and
            // sbGrid_Completed takes the lookup path.
            this.isRefreshing = true;
            string url = peo.PeoNums.Trim();
            url = _CommonHelper.RemoveStr86AndEmpty(url);
            WebClient wc = new WebClient();
            // Recording this request as the current one makes wc_OpenReadCompleted drop answers to
            // any earlier request.
            this.chainWc = wc;
            // The number is cleaned the same way the contact rows were, so the lookup gets the
            // same digits that are dialed.
            wc.OpenReadAsync(new Uri("http://haoma.lovebizhi.com/api.php?number=" + url, UriKind.Absolute));
            wc.OpenReadCompleted += wc_OpenReadCompleted;
        }

        /// <summary>
        /// 进度百分比处理方法
        /// </summary>
        /// <param name="n1">进度分子</param>
        /// <param name="n2">分母</param>
        private int ProgressPercent(int n1, int n2)
        {
            try
            {
                // Float division rounded to two places gives a whole percent. For example, 1 of 3
                // gives 0.33, which is 33. A zero denominator yields a non-finite float that
                // Convert.ToDecimal rejects, and the catch then returns 0.
                decimal d2 = Convert.ToDecimal((float)n1 / n2);
                return Convert.ToInt32(Math.Round(d2, 2) * 100);
            }
            catch
            {
            }
            return 0;
        }

        /// <summary>
        /// 进度百分比处理方法
        /// </summary> 
        /// <param name="n1">进度分子</param>
        /// <param name="n2">分母</param>
        private void ShowProgress(int n1, int n2)
        {
            try
            {
                // A zero denominator throws after the height is set but before the text changes,
                // so the old percentage stays.
                perviTxt.Height = 27;
                // Same calculation as ProgressPercent, but the result is written to the progress
                // text straight away instead of being returned.
                decimal d2 = Convert.ToDecimal((float)n1 / n2);
                int it = Convert.ToInt32(Math.Round(d2, 2) * 100);
                perviTxt.Text = AppResources.Completed + it + "%";
            }
            catch
            {
            }
        }

        /// <summary>
        /// ///进度表进度下载完成之后
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void wc_OpenReadCompleted(object sender, OpenReadCompletedEventArgs e)
        {
            // Lookups run one at a time. Each completed response fills list[ind], moves ind
            // forward, and only then starts the request for the next row. The whole chain
            // therefore stops at the first failed response. A response to a request of a cancelled
            // or replaced chain is dropped, so only one chain moves ind.
            if (sender != this.chainWc)
            {
                return;
            }
            // A response with no error continues the chain. A failed one stops it and shows the
            // no-network message at most once.
            if (e.Error == null)
            {
                try
                {
                    try
                    {
                        DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(num));
                        num.Data n = (serializer.ReadObject(e.Result) as num).data;
                        n.CityService = n.city + n.service;
                        // Region text is cleaned as in BindLikeData, except that the first word is
                        // removed here instead of replaced with a space.
                        list[ind].PeoNumLocal = n.CityService == "" ? "" : n.CityService.Replace("中国", "").Replace("GSM 网络", "")
                            .Replace("TD-SCDMA 网络", "").Replace("CDMA2000 网络", "").Replace("WCDMA 网络", "").
                            Replace("CDMA 网络", "");
                        list[ind].PostCode = n.postcode;
                        list[ind].TeleCode = n.telecode;
                    }
                    catch
                    {
                        // An unparsable answer, as for a contact without a number, leaves this
                        // row as it was, and the chain goes on with the next row.
                    }
                    // ind advances even when parsing failed, so one bad answer does not stall the
                    // chain.
                    ind++;
                    // For example, after the third of 12 rows, ShowProgress(3, 12) shows 25%.
                    ShowProgress(ind, list.Count);

                    if (ind < list.Count)
                    {
                        this.BindNumsResult(list[ind]);
                    }
                    else//绑定完成
                    {
                        // After the last row, the table is replaced with all rows and their lookup
                        // results, and SimMsgData.list gets a copy of the page's list.
                        this.txtVis.Text = AppResources.SaveContracting;
                        using (PeoDataDB2 db = new PeoDataDB2())
                        {
                            db.DeleteDatabase();
                            db.CreateDatabase();
                            db.PeoDataTable.InsertAllOnSubmit<PeoData>(list);
                            db.SubmitChanges();
                        }
                        SimMsgData.list = this.list.ToList();
                        // A one-second pause comes before sbGrid2 plays. Its completion handler
                        // then shows the success message, ends loading, and writes -1 to "ind" so
                        // nothing resumes on return.
                        DispatcherTimer dt = new DispatcherTimer();
                        dt.Interval = TimeSpan.FromMilliseconds(1000);
                        dt.Tick += (ss, ee) =>
                        {
                            sbGrid2.Begin();
                            // Each handler on the shared storyboard unhooks itself, so a later
                            // run of sbGrid2 does not repeat it.
                            EventHandler saved = null;
                            saved = (sb2, eb2) =>
                            {
                                sbGrid2.Completed -= saved;
                                _CommonHelper.ShowMsg(AppResources.SaveSuccess);
                                EndLoading();
                                isRefreshing = false;
                                IsolatedStorageSettings.ApplicationSettings["ind"] = -1;
                                this.updateState = string.Empty;
                            };
                            sbGrid2.Completed += saved;
                            // Stopping in the first tick makes the timer fire once.
                            dt.Stop();
                        };
                        dt.Start();
                    }
                }
                catch
                {
                }
            }
            ///显示没网
            else if (isNotNet)
            {
                // The failed row stays unfilled. ind still points at it, so leaving the page saves
                // this row as the place to resume.
                _CommonHelper.Cancel();
                this._CommonHelper.ShowMsg(AppResources.NotNetWork);
                isNotNet = false;
                sbGrid2.Begin();
                EventHandler failed = null;
                failed = (sb2, eb2) =>
                {
                    sbGrid2.Completed -= failed;
                    this.visGrid.Visibility = Visibility.Collapsed;
                    PhoneApplicationService.Current.UserIdleDetectionMode = IdleDetectionMode.Enabled;
                    this.ApplicationBar.IsVisible = true;
                };
                sbGrid2.Completed += failed;
                // isRefreshing stays true, so OnNavigatedFrom still saves ind and the list.
                // Clearing updateState lets Back leave without a confirmation.
                this.isRefreshing = true;
                this.updateState = string.Empty;
            }
        }

        /// <summary>
        /// 进度完成之后，下面代码必须定义的
        /// </summary>
        private void EndLoading()
        {
            // EndLoading is shared by finishing, failing, cancelling and leaving. It hides the
            // overlay, brings the bar back, re-enables idle detection (disabled in
            // BindContactsWithProgress) and collapses the progress text.
            this.visGrid.Visibility = Visibility.Collapsed;
            this.ApplicationBar.IsVisible = true;
            PhoneApplicationService.Current.UserIdleDetectionMode = IdleDetectionMode.Enabled;
            this.perviTxt.Height = 0;
        }
        #endregion

        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            // The menu item's Tag holds the history row. The table row is found by Id and deleted
            // before the shared list is changed.
            HostoryTable ht = (sender as Microsoft.Phone.Controls.MenuItem).Tag as HostoryTable;
            if (ht == null)
            {
                return;
            }
            try
            {
                using (PeoDataDB db2 = new PeoDataDB())
                {
                    HostoryTable ht2 = db2.HostoryTable.FirstOrDefault(s => s.Id == ht.Id);
                    db2.HostoryTable.DeleteOnSubmit(ht2);
                    db2.SubmitChanges();
                }
                // The shared list is updated only after the database commit succeeds, so a
                // swallowed error leaves the list and table in step.
                SimMsgData.historyList.Remove(ht);
                UpdateCleanButton();
                TxtTips();
            }
            catch { }
        }

        /// <summary>
        /// 显示清空按钮
        /// </summary>
        private void UpdateCleanButton()
        {
            // The item count comes from the bound list box, so this must run after the shared
            // history list changes.
            if (lbHost.Items.Count == 0)
            {
                this.clean.Visibility = Visibility.Collapsed;
            }
            else
            {
                this.clean.Visibility = Visibility.Visible;
            }
        }

        private void clean_Click(object sender, RoutedEventArgs e)
        {
            // Clearing needs OK in the confirmation box. Every table row and the shared list are
            // then emptied.
            if (MessageBox.Show(AppResources.IsTureClear, AppResources.ClearTips, MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                using (PeoDataDB db = new PeoDataDB())
                {
                    db.HostoryTable.DeleteAllOnSubmit(db.HostoryTable.ToList());
                    db.SubmitChanges();
                }
                SimMsgData.historyList.Clear();
                _CommonHelper.ShowMsg(AppResources.DeleteSuccess);
                UpdateCleanButton();
                TxtTips();
            }
        }

        /// <summary>
        /// 阻止号码按钮下面得冒泡事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StackPanel_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {

        }

        /// <summary>
        /// 按住对号码清楚
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Hold(object sender, System.Windows.Input.GestureEventArgs e)
        {
            // Holding the delete key clears the whole number, restores the normal font, and
            // removes the suggestion, since BindLikeData returns early on empty text.
            SimMsgData.PlaySound();
            this.txtNums.Text = "";
            this.txtNums.FontSize = 50;
            this.BindLikeData(this.txtNums.Text.Trim());
            //如果没号码字符串，则向下转
            if (string.IsNullOrEmpty(this.txtNums.Text.Trim()))
            {
                // The text is always empty at this point, so sb2 runs on every hold.
                sb2.Begin();
            }
            // A new number may again build the add-to-contacts placeholder.
            this.isSel = true;
        }
        /// <summary>
        /// 刷新之后的动画
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sbGrid_Completed(object sender, EventArgs e)
        {
            // After the loading animation, isRefreshing chooses between running online lookups and
            // only binding the list that is already loaded.
            if (isRefreshing && list.Count != 0)
            {
                // A refresh after a cancel resumes once at refreshInd, the row after the one that
                // was in progress, or at 0 when that is past the last row. Later refreshes start
                // at 0.
                this.ind = this.refreshInd < list.Count ? this.refreshInd : 0;
                // The resume point is used once; later refreshes start from row 0.
                this.refreshInd = 0;
                // Re-arms the one-time no-network message for the new chain.
                this.isNotNet = true;
                this.BindNumsResult(list[ind]);
                // Records the refresh with code "110" through the helper.
                _CommonHelper.AddUmengClass("110", "更新数据库");
            }
            else if (!isFirst)
            {
                // With no contacts a refresh has nothing to look up, so it ends here.
                this.updateState = string.Empty;
                // Rebinding shows the re-read list and restores the bar that fits its size.
                BindToLongList();
                EndLoading();
                if (list.Count >= 46)
                {
                    ApplicationAp3();
                }
                else
                {
                    ApplicationAp2();
                }
            }
        }

        protected override void OnBackKeyPress(System.ComponentModel.CancelEventArgs e)
        {
            // The base handler runs first, then e.Cancel is decided here.
            base.OnBackKeyPress(e);
            // updateState is non-empty only while an update is running. Back then asks for
            // confirmation instead of leaving.
            if (string.IsNullOrEmpty(updateState))
            {
                e.Cancel = false;
            }
            else if (MessageBox.Show(AppResources.CancelReflash, "", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                this.updateState = string.Empty;
                this.EndLoading();
                // Cancelling Back keeps the user on the page while EndLoading hides the update
                // overlay.
                e.Cancel = true;
                // Cancelling during an update stops the chain and skips past the row whose lookup
                // is in progress, so the next refresh starts at the following row.
                this.chainWc = null;
                this.refreshInd = ind + 1;
            }
            else
            {
                ///模拟半透明用来提示用户不能操作
                opiGrid.Opacity = 0.6;
                e.Cancel = true;
            }
        }

        /// <summary>
        /// 跟新方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Refalsh(object sender, EventArgs e)
        {
            // Any non-empty updateState makes Back ask before cancelling. Each path that ends the
            // update clears it.
            this.updateState = "更新";
            // With isRefreshing set, sbGrid_Completed takes the lookup path once the loading
            // animation ends.
            this.isRefreshing = true;
            this.ApplicationBar.IsVisible = false;
            this.visGrid.Visibility = Visibility.Visible;
            this.txtVis.Text = AppResources.IsUpdateLoading;
            sbGrid.Begin();
        }

        private void Button_Tap_1(object sender, System.Windows.Input.GestureEventArgs e)
        {
            // The flag is set before the null check, so the row's own tap is still ignored once
            // even when the Tag is missing.
            this.isCall = true;
            PeoData pData = (sender as Button).Tag as PeoData;
            if (pData == null)
            {
                return;
            }
            _CommonHelper.AddUmengClass("106", "拨打电话");
            // Calls go through SimMsgData.Call with the contact's name and stored number.
            SimMsgData.Call(pData.PeoName, pData.PeoNums);
        }

        private void lbHost_Loaded(object sender, RoutedEventArgs e)
        {
            this.UpdateCleanButton();
        }

        private void BindMoreItem()
        {
            // The order of these entries fixes the indexes handled in lbMore_SelectionChanged: 0
            // recommend, 1 rate, 2 about, 3 pin.
            List<MoreData> _list = new List<MoreData>();
            _list.Add(new MoreData { Img = GetImg("Images/gift.png"), Message = AppResources.AppRecommend });
            _list.Add(new MoreData { Img = GetImg("Images/good.png"), Message = AppResources.EvaluateToUs });
            _list.Add(new MoreData { Img = GetImg("Images/aboutus.png"), Message = AppResources.AboutUs });
            _list.Add(new MoreData { Img = GetImg("Images/pin.png"), Message = AppResources.CreateImgToDesck });
            this.lbMore.ItemsSource = _list;
        }

        /// <summary>
        /// 得到Image
        /// </summary>
        /// <param name="imgPath"></param>
        /// <returns></returns>
        private BitmapImage GetImg(string imgPath)
        {
            // A relative URI resolves the image from the app's own content.
            return new BitmapImage(new Uri(imgPath, UriKind.Relative));
        }
        private void lbIP_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The last item (the helper row) and a cleared selection do nothing. The
            // second-to-last item opens the add-prefix prompt.
            int index = this.lbIP.SelectedIndex;
            if (index == -1 || index == this.lbIP.Items.Count - 1)
            {
                return;
            }
            if (index == this.lbIP.Items.Count - 2)
            {
                _CommonHelper.AddUmengClass("109", "添加IP次数");
                this._CommonHelper.ShowAddIPInput(AppResources.ChooseIpNum);
                // _CommonHelper__Change removes the handler once a prefix is entered, but a
                // cancelled or empty prompt leaves it hooked. Unhooking it first keeps it hooked
                // once, so each add inserts only one row.
                this._CommonHelper._Change -= new InputCompute(_CommonHelper__Change);
                this._CommonHelper._Change += new InputCompute(_CommonHelper__Change);
                return;
            }
            // Any other item is a stored prefix. After the user picks a phone number, the prefix
            // and the cleaned number are joined and dialed. For example, prefix P and number
            // 13800000000 dial P13800000000.
            IPTable tb = this.lbIP.SelectedItem as IPTable;
            PhoneNumberChooserTask pch = new PhoneNumberChooserTask();
            pch.Completed += (s2, e2) =>
            {
                if (e2.TaskResult == TaskResult.OK)
                {
                    _CommonHelper.AddUmengClass("108", "IP拨号");
                    SimMsgData.Call(e2.DisplayName, tb.IPNo + _CommonHelper.RemoveStr86AndEmpty(e2.PhoneNumber));
                }
            };
            pch.Show();
        }

        private void lbMore_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int index = this.lbMore.SelectedIndex;
            if (index == -1)
            {
                return;
            }
            // Indexes 0 and 2 both open the same page, which receives the index in its query
            // string.
            switch (index)
            {
                case 0:
                case 2:
                    _CommonHelper.AddUmengClass("105", "进入关于");
                    this.NaviService("/CommentAbout.xaml?index=" + index);
                    break;
                case 1:
                    _CommonHelper.AddUmengClass("101", "关于中好评");
                    _CommonHelper.GoodApp();
                    break;
                case 3:
                    _CommonHelper.AddUmengClass("102", "固定到首页");
                    // PinYourApp returning false shows the already-pinned message. The selection
                    // is cleared only when pinning succeeds.
                    if (!_CommonHelper.PinYourApp("Background.png", AppResources.AppName, "/MainPage.xaml"))
                    {
                        _CommonHelper.ShowMsg(AppResources.HasPinToDescktop);
                    }
                    else
                    {
                        this.lbMore.SelectedIndex = -1;
                    }
                    
                    break;
                default:
                    break;
            }

        }
        /// <summary>
        /// 订阅事件
        /// </summary>
        /// <param name="result">返回订阅号</param>
        void _CommonHelper__Change(string result)
        {
            // The new prefix is inserted before the two fixed rows. For example, with 3 stored
            // prefixes the list has 5 items, and the new one goes to index 3.
            IPTable ipp = new IPTable(){ IPNo=result};
            SimMsgData.ipList.Insert(this.lbIP.Items.Count - 2, ipp);
            using (PeoDataDB db = new PeoDataDB())
            {
                // The new row is saved to the prefix table, the same table read on the next start.
                db.IPTable.InsertOnSubmit(ipp);
                db.SubmitChanges();
            }
            // Clearing the selection lets the add row be chosen again.
            this.lbIP.SelectedIndex = -1;
            // Unhooking after one use means a later prompt adds only the row it was opened for.
            _CommonHelper._Change -= new InputCompute(_CommonHelper__Change);
        }

        /// <summary>
        /// iP移除method
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuItem1_Click(object sender, RoutedEventArgs e)
        {
            // The prefix is matched in the table by IPID and removed from both the table and the
            // shared list. Any database error is swallowed, leaving the list unchanged.
            IPTable it = (sender as Microsoft.Phone.Controls.MenuItem).Tag as IPTable;
            if (it == null)
            {
                return;
            }
            try
            {
                using (PeoDataDB db2 = new PeoDataDB())
                {
                    IPTable it3 = db2.IPTable.FirstOrDefault(i => i.IPID == it.IPID);
                    db2.IPTable.DeleteOnSubmit(it3);
                    db2.SubmitChanges();
                }
                SimMsgData.ipList.Remove(it);
            }
            catch { }
        }

        /// <summary>
        /// The detail panel toggled most recently. Together with the height checks, it keeps at
        /// most one row's panel open at a time.
        /// </summary>
        private StackPanel openPanel;

        private void StackPanel_Tap_1(object sender, System.Windows.Input.GestureEventArgs e)
        {
            if (isCall)
            {
                isCall = false;
                this.LongList.SelectedItem = null;
                return;
            }
            // Each row's second child is its collapsible detail panel, and height 0 means it is
            // collapsed. sb1 with sb0 opens a panel; sb2 with sb3 closes it.
            StackPanel st = ((sender as StackPanel).Children[1]) as StackPanel;
            if (openPanel != st)
            {
                #region 当前的面板
                //如果当前的面板是空的话，则把当前的动画进行播放
                if (openPanel == null)
                {
                    //再判断是否是隐藏的状态
                    if (st.Height == 0)
                    {
                        SBoard(st, "sb1", "sb0");

                    }
                    else
                    {
                        SBoard(st, "sb2", "sb3");
                    }
                }//否则把存储动画stStatic进行隐藏，把全局的打开之后再赋值
                else
                {
                    // Tapping another row closes the previously toggled panel if it is open, then
                    // opens the tapped one.
                    if (openPanel.Height != 0)
                    {
                        SBoard(openPanel, "sb2", "sb3");
                    }
                    SBoard(st, "sb1", "sb0");
                }
                #endregion
            }
            else
            {
                // Tapping the same row again toggles its panel.
                if (st.Height == 0)
                {
                    SBoard(st, "sb1", "sb0");
                }
                else
                {
                    SBoard(st, "sb2", "sb3");
                }
            }
            this.openPanel = st;
            // Clearing the selection keeps the list from holding a selected row, so the same row
            // can be tapped again.
            this.LongList.SelectedItem = null;
        }
        /// <summary>
        /// 绑定动画
        /// </summary>
        /// <param name="st"></param>
        /// <param name="key1"></param>
        /// <param name="key2"></param>
        public void SBoard(StackPanel st, string key1, string key2)
        {
            // Both storyboards come from the panel's own resources, so the animations act on that
            // row only. key2 is started before key1.
            var sb1 = st.Resources[key1] as Storyboard;
            var sb2 = st.Resources[key2] as Storyboard;
            sb2.Begin();
            sb1.Begin();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // The trimmed text is used, so trailing spaces never count as the character to delete.
            string txtNums = this.txtNums.Text.Trim();
            //如果txt号码为空，则the text退去
            SimMsgData.PlaySound();
            if (string.IsNullOrEmpty(txtNums))
            {
                this.txtNums.FontSize = 50;
            }
            else
            {
                // Drops the last character of the trimmed text. For example, "13800" becomes
                // "1380".
                this.txtNums.Text = txtNums.Remove(txtNums.Length - 1);
                if (string.IsNullOrEmpty(this.txtNums.Text.Trim()))
                {
                    sb2.Begin();
                }
                // Below 7 characters, the placeholder may be rebuilt, and its region is fetched
                // again once the text reaches 7.
                if (this.txtNums.Text.Length < 7)
                {
                    this.isSel = true;
                }
                this.BindLikeData(this.txtNums.Text.Trim());
            }
        }

        private void Button_Tap_2(object sender, System.Windows.Input.GestureEventArgs e)
        {
            _CommonHelper.AddUmengClass("111", "创建IP拨号磁贴");
            // The button's Tag holds the prefix number, which becomes both the tile title and the
            // IP value in the tile's link.
            string iP = (sender as Button).Tag.ToString();
            if (!_CommonHelper.PinYourApp("Images/StyleImage/ipCall.png",
                iP, "/IPUrl.xaml?IP=" + iP))
            {
                // When PinYourApp returns false the message is shown and the selection is kept; it
                // is cleared only after a successful pin.
                _CommonHelper.ShowMsg(AppResources.HasPinToDescktop);
                return;
            }
            lbIP.SelectedIndex = -1;
        }

        /// <summary>
        /// Set by btnClick2 while the prefix pick box is open. The next OnNavigatedFrom clears it,
        /// unhooks _PickChange and skips saving progress.
        /// </summary>
        bool naviCom = false;

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
            if (this.naviCom)
            {
                this.naviCom = false;
                _CommonHelper._PickChange -=_CommonHelper__PickChange;
                return;
            }
            // Leaving while a chain runs saves ind and the rows so far, so a return through
            // OnNavigatedTo resumes at that row.
            if (isRefreshing)
            {
                IsolatedStorageSettings.ApplicationSettings["ind"] = ind;
                EndLoading();
                try
                {
                    using (PeoDataDB2 db = new PeoDataDB2())
                    {
                        db.DeleteDatabase();
                        db.CreateDatabase();
                        db.PeoDataTable.InsertAllOnSubmit<PeoData>(list);
                        db.SubmitChanges();
                    }
                }
                catch { }
            }
        }

        void _CommonHelper__PickChange(string result)
        {
            // Dials the contact stored in pd2 by btnClick2, with the chosen prefix joined to the
            // cleaned number.
            this.naviCom = false;
            _CommonHelper.AddUmengClass("108", "IP拨号");
            SimMsgData.Call(pd2.PeoName, result + _CommonHelper.RemoveStr86AndEmpty(pd2.PeoNums));
            _CommonHelper._PickChange -=_CommonHelper__PickChange;
        }

        public void NaviService(string path)
        {
            this.NavigationService.Navigate(new Uri(path, UriKind.Relative));
        }

        private void MenuItemPin_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The menu item's Tag is the prefix. The tile opens IPUrl.xaml with it in the
                // query.
                string iP = (sender as Microsoft.Phone.Controls.MenuItem).Tag.ToString();
                StandardTileData std = new StandardTileData
                {
                    BackgroundImage = new Uri("Images/StyleImage/ipCall.png", UriKind.Relative),
                    Title = iP
                };
                // ShellTile.Create throws when a tile with the same link already exists, and the
                // catch then shows the already-pinned message.
                ShellTile.Create(new Uri("/IPUrl.xaml?IP=" + iP, UriKind.Relative),
                   std);
            }
            catch
            {
                _CommonHelper.ShowMsg(AppResources.HasPinToDescktop);
                lbIP.SelectedIndex = -1;
            }
        }

        private void ApplicationBarIconButton_Click(object sender, EventArgs e)
        {
            // The rate-app button records code "101" and opens the rating flow.
            _CommonHelper.AddUmengClass("101", "查询");
            this._CommonHelper.GoodApp();
        }

        /// <summary>
        /// 分组事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Group(object sender, EventArgs e)
        {
            // Opens the list's group view, where the A to Z headers act as a jump list.
            this.LongList.DisplayGroupView();
        }

        private void btnClick1(object sender, RoutedEventArgs e)
        {
            PeoData pd2 = (sender as Button).Tag as PeoData;
            if (pd2 == null)
            {
                return;
            }
            // Sends a message to the row's stored number.
            SimMsgData.Message(pd2.PeoNums);
        }
       /// <summary>
       /// Contact row remembered by btnClick2 for _CommonHelper__PickChange, which dials it after a
       /// prefix is chosen.
       /// </summary>
       private PeoData pd2=new PeoData();
        private void btnClick2(object sender, RoutedEventArgs e)
        {
            pd2 = (sender as Button).Tag as PeoData;
            if (pd2 == null)
            {
                return;
            }
            List<string> _list = new List<string>();
            // Only IPTable items are offered, so the two fixed rows at the end of the list are
            // left out.
            for (int i = 0; i < SimMsgData.ipList.Count; i++)
            {
                IPTable iptb = SimMsgData.ipList[i] as IPTable;
                if (iptb != null)
                {
                    _list.Add(iptb.IPNo);
                }
            }
            this._CommonHelper.ShowPickBox(_list, AppResources.ChooseIpNum);
            // Removing the handler before adding it keeps it attached once, however often the box
            // is opened.
            _CommonHelper._PickChange -= new PickBoxChange(_CommonHelper__PickChange);
            _CommonHelper._PickChange += new PickBoxChange(_CommonHelper__PickChange);
            this.naviCom = true;
        }

        private void btnClick3(object sender, RoutedEventArgs e)
        {
            PeoData pd = (sender as Button).Tag as PeoData;
            if (pd == null)
            {
                return;
            }
            // The search page reads the row from SimMsgData.pData when opened with tyInd=1.
            SimMsgData.pData = pd;
            this.NavigationService.Navigate(new Uri("/TelteTia_SearchPage.xaml?tyInd=1&", UriKind.Relative));
        }

        private void lbHost_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            HostoryTable ht = this.lbHost.SelectedItem as HostoryTable;
            if (ht == null)
            {
                return;
            }
            // The history row is copied into a PeoData so the search page can read it through
            // SimMsgData.pData, with tyInd=2 marking it as coming from history.
            SimMsgData.pData = new PeoData
            {
                Id = ht.Id,
                PeoName = ht.PeoName,
                PeoNumLocal = ht.PeoNumLocal,
                PeoNums = ht.PeoNums,
                PostCode = ht.PostCode,
                TeleCode = ht.TeleCode,
                PeoBytes = ht.PeoBytes
            };
            this.NavigationService.Navigate(new Uri("/TelteTia_SearchPage.xaml?tyInd=2&", UriKind.Relative));
        }
    }
}
