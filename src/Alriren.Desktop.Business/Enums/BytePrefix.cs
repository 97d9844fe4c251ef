/*
 * Four size prefixes, None, Kilo, Mega and Giga, declared in ascending order.
 */
namespace Alriren.Desktop.Business.Enums
{
    public enum BytePrefix
    {
        None,
        Kilo,
        Mega,
        Giga
    }
}
