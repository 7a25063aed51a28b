using System.Windows;
using System.Data.Linq.Mapping;


namespace IxtaDex.Models
{
    #region xml解析
    //xml解析
    [Table]
    public class PeoData : DependencyObject
    {
        public string city { get; set; }
        public string postcode { get; set; }
        public string province { get; set; }
        public string telecode { get; set; }
        public string service { get; set; }
    }
    #endregion

   

    #region 数据库部分
    /// <summary>
    /// 历史表映像
    /// </summary>
    [Table]
    public class HostoryTable : DependencyObject
    {
        // Define ID: public property and database column.
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public int HostID
        {
            // The database generates this value on insert, so it stays 0 until SubmitChanges.
            get
            {
                return (int)GetValue(IPIDProperty);
            }
            set
            {
                SetValue(IPIDProperty, value);
            }
        }

        /// <summary>
        /// Registered under the name HostID. This is the backing store for HostID, even though the
        /// field is called IPIDProperty.
        /// </summary>
        public static readonly DependencyProperty IPIDProperty =
            DependencyProperty.Register("HostID", typeof(int), typeof(HostoryTable), null);

        // Define IP addersss
        [Column]
        public string IPaddress
        {
            get
            {
                // Backed by PeopleProperty, which is registered as "IPaddress".
                return (string)GetValue(PeopleProperty);
            }
            set
            {
                SetValue(PeopleProperty, value);
            }
        }

        public static readonly DependencyProperty PeopleProperty =
            DependencyProperty.Register("IPaddress", typeof(string), typeof(HostoryTable), null);


        // Define locations
        [Column]
        public string Locations
        {
            get
            {
                // The property is registered without metadata, so an unset string column reads as
                // null.
                return (string)GetValue(LocationsProperty);
            }
            set
            {
                SetValue(LocationsProperty, value);
            }
        }
        // Using a DependencyProperty as the backing store for Locations.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty LocationsProperty =
            DependencyProperty.Register("Locations", typeof(string), typeof(HostoryTable), null);
      
        // Define Postcode.
        [Column]
        public string Postcode
        {
            get
            {
                return (string)GetValue(PostcodeProperty);
            }
            set
            {
                SetValue(PostcodeProperty, value);
            }
        }
        // Using a DependencyProperty as the backing store for Postcode.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty PostcodeProperty =
            DependencyProperty.Register("Postcode", typeof(string), typeof(HostoryTable), null);


        
        // Defin Numbertext
        [Column]
        public string Numbertext
        {
            get
            {
                return (string)GetValue(NumbertextProperty);
            }
            set
            {
                SetValue(NumbertextProperty, value);
            }
        }
        // Using a DependencyProperty as the backing store for Numbertext.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty NumbertextProperty =
            DependencyProperty.Register("Numbertext", typeof(string), typeof(HostoryTable), null);

        // Definie bindtype
        [Column]
        public int bindType
        {
            get
            {
                if (GetValue(bindTypeProperty) as string == "Telecom")
                {
                    SetValue(bindTypeProperty, 0);
                }
                else if (GetValue(bindTypeProperty) as string == "Unicom")
                {
                    SetValue(bindTypeProperty, 1);
                }
                else if (GetValue(bindTypeProperty) as string == "Mobile")
                {
                    SetValue(bindTypeProperty, 2);
                }
                return (int)GetValue(bindTypeProperty);

            }
            set
            {
                SetValue(bindTypeProperty, value);
            }
        }
        // Using a DependencyProperty as the backing store for bindType.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty bindTypeProperty =
            DependencyProperty.Register("bindType", typeof(int), typeof(HostoryTable), null);


        // Define servic
        [Column]
        public string Service
        {
            get
            {
                return (string)GetValue(ServiceProperty);
            }
            set
            {
                SetValue(ServiceProperty, value);
            }
        }
        // Using a DependencyProperty as the backing store for Service.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty ServiceProperty =
            DependencyProperty.Register("Service", typeof(string), typeof(HostoryTable), null);


      

    }
    #endregion
}
