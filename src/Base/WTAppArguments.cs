namespace GalviDex.Base
{
    /// <summary>
    /// <see cref="WTAppArguments"/> provides command line arguments as a structured class for usage 
    /// and maintainability. On usage run your app with -? to see help known to console.
    /// </summary>
    public class WTAppArguments
    {
        /// <summary>
        /// The field name is the long option name, and "u" is its short form. AtMostOnce lets the
        /// user be given once or left out, so the field stays null when it is absent.
        /// </summary>
        [Argument(ArgumentType.AtMostOnce, ShortName = "u", HelpText = "Optional parameter username.")]
        public string user;
    }
}
