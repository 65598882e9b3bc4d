/*
 * Contracts for read-only connection settings and for a named item whose string value is writable.
 */
namespace Telsadex.BelvalixCore
{
    internal interface IComInfo
    {
        BelvalixComType ComType { get; }
        string DevicePath { get; }
        int TimeoutRead { get; }
    }

    internal interface IBelvalixHeadBaseItem
    {
        string Name { get; }
        string Value { get; set; }
    }
}
