namespace GalviDex.Platform.WTEntities
{
    /// <summary>
    /// What was done with an entity; stored as a short in EntityLog.LogState.
    /// </summary>
    public enum LogStates
    {
        Add = 1,
        Modify = 2,
        Delete = 3,
        View = 4
    }
}
