/*
 * Two LINQ to SQL contexts, each bound to its own database file in isolated storage. PeoDataDB
 * exposes HostoryTable and IPTable; PeoDataDB2 exposes the PeoData table.
 */
using System.Data.Linq;

namespace IxtaDex.Models
{
    public class PeoDataDB : DataContext
    {
        public PeoDataDB()
            : base("Data Source='isostore:/PeoDataDb.sdf'")
        {

        }
        public Table<HostoryTable> HostoryTable
        {
            get
            {
                // GetTable returns the context's table for the type, so repeated reads share one
                // table object.
                return this.GetTable<HostoryTable>();
            }

        }
        public Table<IPTable> IPTable
        {
            get
            {
                return this.GetTable<IPTable>();
            }

        }
    }

    public class PeoDataDB2 : DataContext
    {
        public PeoDataDB2()
            : base("Data Source='isostore:/PeoDataDb2.sdf'")
        {
        
        }
        public Table<PeoData> PeoDataTable
        {
            get
            {
                return this.GetTable<PeoData>();
            }

        }
    }
}
