/*
 * Plain data classes. ApiRecommend wraps a list of AppRecommend entries, AppRecommend holds one
 * entry's string fields plus a float recommend value, and AppApply holds the image, title and text
 * shown for one recommended app in a list.
 */
using System.Collections.Generic;


namespace IxtaDex
{
    //推荐应用列表
    public class ApiRecommend 
    {
        //范型类对象
        public List<AppRecommend> data { get; set; }
    }


    /// <summary>
    /// 推荐软件类
    /// </summary>
    public class AppRecommend
    {
        public string name { get; set; }
        public string image { get; set; }
        public string mode { get; set; }
        public string callback { get; set; }
        public string description { get; set; }
        public string appsize { get; set; }
        public string download { get; set; }
        public float recommend { get; set; }
    }


    /// <summary>
    /// 推荐应用项
    /// </summary>
    public class AppApply 
    {
        public System.Windows.Media.Imaging.BitmapImage AppRecommendImg { get; set; }

        public string AppRecommendTitle { get; set; }

        public string AppRecommendContent { get; set; }
    }
}
