namespace GalviDex.Shared.UIConstants {
    /// <summary>
    /// The skins (colour schemes) of the program's departments; see GalviDex.Base.Skin.
    /// </summary>
    public enum SkinIds {
        General,
        Tooling,
        CNC,
        Processes,
        Logistics
    }
}
