using System.Windows;

namespace IxtaDex
{
    
    //xml解析num类
    public class num
    {
    
        //数据类
        public class Data : DependencyObject
        {
            public string city { get; set; }
            public string postcode { get; set; }
            public string province { get; set; }
            public string telecode { get; set; }
            public string service { get; set; }

            public string CityService
            {
                get { return (string)GetValue(CityServiceProperty); }
                set { SetValue(CityServiceProperty, value); }
            }

            // Using a DependencyProperty as the backing store for CityService.  This enables animation, styling, binding, etc...
            public static readonly DependencyProperty CityServiceProperty =
                DependencyProperty.Register("CityService", typeof(string), typeof(Data), null);
        }

        //listxml类
        public Data data { get; set; }



    }
}
