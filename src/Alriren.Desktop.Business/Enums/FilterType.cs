/*
 * Chooses filtering by LokTyp or by Skupina; LokTyp is the default.
 */
namespace Alriren.Desktop.Business.Enums
{
    public enum FilterType
    {
        LokTyp,
        Skupina
    }
}
