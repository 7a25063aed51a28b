// Stand-in for the pick dialog of the outside Phone.Controls library, which is not part of this
// repository. It has only what CommonHelper uses: a full-screen Popup over the current page that
// shows Title and the items of ItemSource in a list. Tapping an item sets SelectedIndex and
// SelectedItem, closes the dialog and raises Closed; the Back key closes it with nothing picked
// (SelectedIndex -1), raises Closed and keeps the page.
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Microsoft.Phone.Controls;

namespace Phone.Controls
{
    public class PickerBoxDialog
    {
        private Popup popup;
        private PhoneApplicationPage page;

        public IEnumerable ItemSource { get; set; }

        public string Title { get; set; }

        public int SelectedIndex { get; set; }

        public object SelectedItem { get; set; }

        public event EventHandler Closed;

        public void Show()
        {
            page = (Application.Current.RootVisual as PhoneApplicationFrame).Content as PhoneApplicationPage;

            TextBlock title = new TextBlock();
            title.Text = Title;
            title.Style = Application.Current.Resources["PhoneTextTitle2Style"] as Style;
            title.Margin = new Thickness(24, 32, 24, 24);

            ListBox list = new ListBox();
            list.ItemsSource = ItemSource;
            list.FontSize = (double)Application.Current.Resources["PhoneFontSizeExtraLarge"];
            list.Margin = new Thickness(24, 0, 24, 0);
            list.SelectionChanged += new SelectionChangedEventHandler(list_SelectionChanged);
            Grid.SetRow(list, 1);

            Grid root = new Grid();
            root.Width = Application.Current.Host.Content.ActualWidth;
            root.Height = Application.Current.Host.Content.ActualHeight;
            root.Background = Application.Current.Resources["PhoneChromeBrush"] as Brush;
            root.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            root.RowDefinitions.Add(new RowDefinition());
            root.Children.Add(title);
            root.Children.Add(list);

            popup = new Popup();
            popup.Child = root;
            page.BackKeyPress += new EventHandler<CancelEventArgs>(page_BackKeyPress);
            popup.IsOpen = true;
        }

        private void list_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ListBox list = sender as ListBox;
            if (list.SelectedIndex == -1)
            {
                return;
            }
            SelectedIndex = list.SelectedIndex;
            SelectedItem = list.SelectedItem;
            Close();
        }

        private void page_BackKeyPress(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
            SelectedIndex = -1;
            SelectedItem = null;
            Close();
        }

        private void Close()
        {
            page.BackKeyPress -= new EventHandler<CancelEventArgs>(page_BackKeyPress);
            popup.IsOpen = false;
            if (Closed != null)
            {
                Closed(this, EventArgs.Empty);
            }
        }
    }
}
