/*
 * A LINQ to SQL table mapping with a database-generated integer primary key IPID and a string
 * column IPNo. Both values are stored in dependency properties so they can be bound.
 */
using System.Data.Linq.Mapping;
using System.Windows;

namespace IxtaDex.Models
{
    /// <summary>
    /// IPdatabase表映像
    /// </summary>
    [Table]
    public class IPTable : DependencyObject
    {

        // Define ID: public property and database column.
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public int IPID
        {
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
        /// The registered name and owner type must match the CLR property for bindings to resolve.
        /// The null metadata leaves the default at 0.
        /// </summary>
        public static readonly DependencyProperty IPIDProperty =
            DependencyProperty.Register("IPID", typeof(int), typeof(IPTable), null);

        // Define IPNO
        [Column]
        public string IPNo
        {
            get
            {
                return (string)GetValue(IPNoProperty);
            }
            set
            {
                SetValue(IPNoProperty, value);
            }
        }

        public static readonly DependencyProperty IPNoProperty =
            DependencyProperty.Register("IPNo", typeof(string), typeof(IPTable), null);

    }


}
