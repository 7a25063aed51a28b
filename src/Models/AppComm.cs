/*
 * Plain data holder for one app entry: name, description, image and download values.
 */
using Microsoft.Phone.Shell;
using IxtaDex;

namespace IxtaDex.Models
{
    public class AppComm
    {
        public string description { get; set; }
        public string download { get; set; }
        public string image { get; set; }
        public string name { get; set; }
    }
}
