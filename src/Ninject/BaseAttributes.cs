using System;
using Ninject.Infrastructure;
using Ninject.Planning.Bindings;

namespace Ninject
{
    /// <summary>
    /// A constraint may be applied several times to one target; all of them are given to Matches.
    /// </summary>
    [AttributeUsage(
        AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter,
        AllowMultiple = true, Inherited = true)]
    public abstract class ConstraintAttribute : Attribute
    {
        /// <summary>
        ///     Determines whether the constraint is matched by the specified binding metadata.
        /// </summary>
        /// <param name="metadata">The binding metadata.</param>
        /// <returns><see langword="True" /> if the constraint is matched; otherwise <see langword="false" />.</returns>
        public abstract bool Matches(IBindingMetadata metadata);
    }

    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property | 
        AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public class InjectAttribute : Attribute { }

    public class NamedAttribute : ConstraintAttribute
    {
        public NamedAttribute(String name)
        {
            // An empty or null name is rejected when the attribute is constructed.
            Ensure.ArgumentNotNullOrEmpty(name, "name");
            this.Name = name;
        }

        /// <summary>
        ///     Gets the name of the binding to match.
        /// </summary>
        /// <value>The name of the binding to match.</value>
        public String Name { get; private set; }

        /// <summary>
        ///     Determines whether the constraint is matched by the specified binding metadata.
        /// </summary>
        /// <param name="metadata">The binding metadata.</param>
        /// <returns><see langword="True" /> if the constraint is matched; otherwise <see langword="false" />.</returns>
        public override Boolean Matches(IBindingMetadata metadata)
        {
            Ensure.ArgumentNotNull(metadata, "metadata");
            // Ordinal, case-sensitive comparison against the binding name.
            return metadata.Name == this.Name;
        }
    }

    [AttributeUsage(
        AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Parameter,
        AllowMultiple = false, Inherited = true)]
    public class OptionalAttribute : Attribute { }
}
