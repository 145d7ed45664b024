namespace TMS.Scan
{
    /// <summary>
    /// This class has no members and is referenced nowhere in these files.
    /// </summary>
    public class Class1
    {
    }
}
