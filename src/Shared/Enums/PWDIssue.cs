namespace GalviDex.Shared.Enums
{
    /// <summary>
    /// Outcome of a password change: None when it succeeded, otherwise which entry was wrong.
    /// </summary>
    public enum PWDIssue
    {
        None = 0,
        /// <summary>
        /// The old password does not match the stored hash.
        /// </summary>
        OldPwd = 1,
        /// <summary>
        /// The new password and its repetition differ.
        /// </summary>
        NewPwd = 2
    }
}
