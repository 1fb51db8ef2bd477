namespace GalviDex.Platform.Miniframework
{
    /// <summary>
    /// Dispatcher of general messages. OperationTrace.cs imports its members with `using static`;
    /// none of them is used yet.
    /// </summary>
    public static class GeneralMessageDispatcher
    {
    }
}
