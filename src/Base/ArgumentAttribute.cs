using System;

namespace GalviDex.Base
{
    /// <summary>
    /// Marks a field of an arguments class (such as WTAppArguments) as a command-line argument;
    /// the field name is the long option name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ArgumentAttribute : Attribute
    {
        public ArgumentAttribute(ArgumentType type)
        {
            Type = type;
        }

        public ArgumentType Type { get; }
        public string ShortName { get; set; }
        public string HelpText { get; set; }
    }
}
