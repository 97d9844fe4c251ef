namespace Alriren.Modules.Map.Cache;

/// <summary>
/// Data, která se zakládají do datové cache
/// </summary>
public class CacheData
{
    /// <summary>
    /// Data, která jsou uložena v cache
    /// </summary>
    public byte[] Data { get; set; }

    /// <summary>
    /// Timestamp uložení - určuje platnost dat
    /// </summary>
    public long TimeStamp { get; set; }
}
