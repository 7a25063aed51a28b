/*
 * Keeps an observable list of recommended apps and fills it from an ApiRecommend object passed to
 * a private callback, which the constructor wraps in a delegate field.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace IxtaDex
{
    //work数据类
    public class AppData : NotifyBaseClass
    {
        delegate void ComplateRequestDelegate(object obj);
        ComplateRequestDelegate ComplateRequestDele = null;

        //ListView范型类
        public ObservableCollection<AppRecommend> listApp { set; get; }

        //数据构造函数
        public AppData()
        {
            listApp = new ObservableCollection<AppRecommend>();
            ComplateRequestDele = new ComplateRequestDelegate(ComplateRequest);
        }
      

        //为ListView数据源赋值
        void ComplateRequest(Object obj)
        {
            ApiRecommend data = obj as ApiRecommend;
            // Items are appended, never replaced, so running this twice with the same data adds
            // every entry again.
            foreach (AppRecommend appdata in data.data)
            {
                listApp.Add(appdata);
            }
        }

    }
}
