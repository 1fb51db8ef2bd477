namespace GalviDex.Shared.Enums
{
    /// <summary>
    /// Steps of the stock value check and fix, in the order they are run.
    /// </summary>
    public enum LogisticsSetupAnalysisState
    {
        None = 0,
        Analysis,
        AnalysisDone,
        Fixing,
        FixingDone
    }
}
