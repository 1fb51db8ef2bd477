namespace GalviDex.Platform.Miniframework
{
    /// <summary>
    /// Frame of the form manager. Group.cs imports the members of its nested FormNavTabSet with
    /// `using static`; none of them is used yet.
    /// </summary>
    public class FormManagerFrame
    {
        public static class FormNavTabSet
        {
        }
    }
}
