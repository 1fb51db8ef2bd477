namespace GalviDex.Models
{
    /// <summary>
    /// A part on stock as the external stock program is told about it: its identifiers, its user
    /// fields U1..U4 and its place in the stock.
    /// </summary>
    public interface IStockPart
    {
        string MID { get; }
        string UID { get; }
        int? UNr { get; }
        string U1 { get; }
        string U2 { get; }
        string U3 { get; }
        string U4 { get; }
        string Place { get; }
    }
}
