namespace GalviDex.Shared
{
    /// <summary>
    /// Constants for SQL texts. MultiRule.CQ2.cs and WTDGVMultiQueryDataGridView.cs import its
    /// members with `using static`; none of them is used yet.
    /// </summary>
    public static class SQLConstants
    {
    }
}
