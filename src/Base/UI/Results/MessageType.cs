/*
 * Message categories from Question to Default, numbered 0 to 6.
 */
namespace GalviDex.Base.UI.Results
{
    public enum MessageType
    {
        Question,

        InfoConfirmation,
        Confirmation,
        Error,
        Information,
        Warning,
        Default,
    }
}
