using System;
using System.Linq;
using System.Reflection;

namespace GalviDex.Base
{
    /// <summary>
    /// Fills the [Argument] fields of an arguments object (such as WTAppArguments) from the command
    /// line: "-name value", "-name:value", "/name:value", by the field name or its ShortName.
    /// </summary>
    public static class ArgumentParser
    {
        /// <summary>
        /// Returns null after writing the usage to the console when the arguments ask for help (-?).
        /// </summary>
        public static T Parse<T>(string[] args) where T : class, new()
        {
            var result = new T();
            var fields = typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance)
                .Select(f => new { Field = f, Attr = f.GetCustomAttribute<ArgumentAttribute>() })
                .Where(f => f.Attr != null).ToList();

            // Help is checked before anything else, so "-?" prints the usage even beside unknown
            // or incomplete arguments.
            if (args.Any(a => a == "-?" || a == "/?"))
            {
                foreach (var f in fields)
                    Console.WriteLine($"  -{f.Field.Name}{(f.Attr.ShortName != null ? $" (-{f.Attr.ShortName})" : "")}: {f.Attr.HelpText}");
                return null;
            }

            for (int i = 0; i < args.Length; i++)
            {
                string arg = args[i];
                if (arg.Length < 2 || (arg[0] != '-' && arg[0] != '/'))
                    throw new ArgumentException($"Unknown argument '{arg}'");

                string name = arg.Substring(1), value = null;
                // The first ':' or '=' splits name from value, so "-path:c:\x" keeps "c:\x" as the
                // value.
                int colon = name.IndexOfAny(new[] { ':', '=' });
                if (colon >= 0)
                {
                    value = name.Substring(colon + 1);
                    name = name.Substring(0, colon);
                }

                var target = fields.FirstOrDefault(f => f.Field.Name == name || f.Attr.ShortName == name)
                    ?? throw new ArgumentException($"Unknown argument '{arg}'");
                // With no inline value, the next argument is taken as the value, even when it
                // starts with '-' or '/'.
                if (value == null)
                {
                    if (++i >= args.Length)
                        throw new ArgumentException($"Argument '{arg}' needs a value");
                    value = args[i];
                }
                // A value that does not convert to the field type throws from Convert.ChangeType.
                target.Field.SetValue(result, Convert.ChangeType(value, target.Field.FieldType));
            }

            // Only a field still null counts as missing; a value-type field is boxed to a non-null
            // object here.
            var missing = fields.FirstOrDefault(f => f.Attr.Type.HasFlag(ArgumentType.Required) && f.Field.GetValue(result) == null);
            if (missing != null)
                throw new ArgumentException($"Argument '-{missing.Field.Name}' is required");
            return result;
        }
    }
}
