/*
 * Declares an empty public class with no members in the TMS.Scan namespace.
 */
namespace TMS.Scan
{
    public class Class1
    {
    }
}
