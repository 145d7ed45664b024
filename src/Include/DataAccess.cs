/*
 * Static DataRequest shared app-wide; PrintViewModel.Query sends its label lookup through it.
 */
using Common;

namespace TMS.Transport.Include
{
    public class DataAccess
    {
        public static DataRequest DataRequest { get; set; }
    }
}
