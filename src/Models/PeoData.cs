/*
 * Holds one parsed XML record's city, postcode, province, telecode and service as plain strings,
 * not as dependency properties.
 */
using System.Windows;
using System.Data.Linq.Mapping;


namespace IxtaDex.Models
{
    #region xml解析
    //xml解析
    public partial class PeoData : DependencyObject
    {
        public string city { get; set; }
        public string postcode { get; set; }
        public string province { get; set; }
        public string telecode { get; set; }
        public string service { get; set; }
    }
    #endregion

   

}
