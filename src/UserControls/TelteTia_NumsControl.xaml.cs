/*
 * A keypad control that builds its buttons in code on first load and reports each press through
 * the _SelBtnText event with the button's Tag. Rows 0 to 2 hold digits 1 to 9. Row 3 holds a
 * message button, 0 and a call button, and row 4 a single search button spanning three columns.
 * Digit tags are the numbers, and the others use resource strings.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using IxtaDex.Resources;

namespace IxtaDex.UserControls
{
    /// <summary>
    /// Receives the pressed button's Tag as text: a digit, or the SendMessage, CallNum or Search
    /// resource string.
    /// </summary>
    public delegate void SelBtnText(string thisContent);

    public partial class TelteTia_NumsControl : UserControl
    {
       public event SelBtnText _SelBtnText;//提供所按按钮的标识
        /// <summary>
        /// Loaded fires each time the control enters the visual tree, so this flag keeps the keypad
        /// from being built twice.
        /// </summary>
        private bool isFirstLoad = true;
        /// <summary>
        /// Row 4 needs one wide button, but the column loop reaches it three times. This flag lets
        /// only the first pass, col 0, add it.
        /// </summary>
        private bool addSearchBtn=true;
        public TelteTia_NumsControl()
        {
            InitializeComponent();
            Loaded +=new RoutedEventHandler(TelteTia_NumsControl_Loaded);
        }

        private void TelteTia_NumsControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (isFirstLoad)
            {
                LoadNums();
                isFirstLoad = false;
            }
        }


        //生成键盘
        private void LoadNums()
        {
            for (int row = 0; row < 5; row++)
            {
                for (int col = 0; col < 3; col++)
                {
                    switch (row)
                    {
                        case 0:
                        case 1:
                        case 2:
                            GetBtnInGrid(row, col, gridNums);
                            break;
                        case 3:
                            GetBtnSet3Row(row, col, gridNums);
                            break;
                        case 4:
                            if (addSearchBtn)
                            {
                                GetBtnSet4Row(row, col, gridNums);
                                addSearchBtn = false;
                            }
                            break;
                        default:
                            break;
                    }

                }
            }
        }

        //设置列表内按钮
        private void GetBtnInGrid(int row, int col, Grid setGrid)
        {
            Button btn = new Button();
            // Digits count across, then down: row 1, col 2 gives 2 + 3 + 1 = 6.
            btn.Content = col + (row * 3) + 1;
            // Tag holds the boxed int, and btn_Click turns it back into text with ToString.
            btn.Tag = btn.Content;
            btn.Style = this.LayoutRoot.Resources["ButtonStyle1"] as Style;
            btn.FontSize = 40;
            btn.Click+=new RoutedEventHandler(btn_Click);
            gridNums.Children.Add(btn);
            Grid.SetRow(btn, row);
            Grid.SetColumn(btn, col);
        }
        //3行
        private void GetBtnSet3Row(int row, int col, Grid setGrid)
        {
            Button btn = new Button();
            switch (col)
            {
                case 0:
                    // The message and call buttons get no Content; their look comes entirely from
                    // these styles.
                    btn.Style = this.LayoutRoot.Resources["ButtonStyleMess"] as Style;
                    btn.Tag = AppResources.SendMessage;
                    break;
                case 1:
                    btn.Style = this.LayoutRoot.Resources["ButtonStyle1"] as Style;
                    btn.Content = 0;
                    btn.Tag = btn.Content;
                    break;
                case 2:
                    btn.Style = this.LayoutRoot.Resources["ButtonStyleCall"] as Style;
                    btn.Tag = AppResources.CallNum;
                    break;
            }
            btn.FontSize = 40;
            btn.Click +=new RoutedEventHandler(btn_Click);
            gridNums.Children.Add(btn);
            Grid.SetRow(btn, row);
            Grid.SetColumn(btn, col);
        }
        //4行
        private void GetBtnSet4Row(int row, int col, Grid setGrid)
        {
            Button btn = new Button();
            btn.Style = this.LayoutRoot.Resources["ButtonStyleFind"] as Style;
            btn.Tag = AppResources.Search;
            btn.FontSize = 40;
            btn.Click +=new RoutedEventHandler(btn_Click);
            gridNums.Children.Add(btn);
            Grid.SetRow(btn, row);
            Grid.SetColumn(btn, col);
            Grid.SetColumnSpan(btn, 3);//按钮布局
        }

        private void btn_Click(object sender, RoutedEventArgs e)
        {
            string btnContent = (sender as Button).Tag.ToString();
            // Raising the event with no subscriber throws, so the hosting page must attach a
            // handler to _SelBtnText.
            _SelBtnText(btnContent);
        }



  

    }
}
