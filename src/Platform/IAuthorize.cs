namespace GalviDex.Platform
{
    /// <summary>
    /// Someone whose rights can be asked by right name, such as the user who is logged on.
    /// </summary>
    public interface IAuthorize
    {
        bool GetRight(string rightName);
    }
}
