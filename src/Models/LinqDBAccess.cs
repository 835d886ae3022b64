using System;
using System.Configuration;
using System.Data.Linq;

namespace DORDARIO.DzIMAGE.DzImageViewer.Models
{
    /// <summary>
    /// Runs cbfunc on a DataContext over the host program's connection string "Pictures".
    /// </summary>
    public class LinqDBAccess
    {
        public Func<DataContext, object> cbfunc;

        public object DoAccess()
        {
            string connection = ConfigurationManager.ConnectionStrings["Pictures"].ConnectionString;
            using (DataContext ctx = new DataContext(connection))
            {
                return cbfunc(ctx);
            }
        }
    }
}
