namespace GalviDex.Shared.Misc.x32Compat {
    /// <summary>
    /// A control of the renderer component that is data-bound through a property of its own
    /// choosing (see BindingFormat.GetDefaultCtrlPropertyName).
    /// </summary>
    public interface IWTCompControl {
        string BindingPropertyName { get; }
    }
}
