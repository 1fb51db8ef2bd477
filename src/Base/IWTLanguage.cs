namespace GalviDex.Base
{
    /// <summary>
    /// Liefert einphasig die eigentliche Caption für einen TranslationEntry
    /// Wichtig! Die Abfrage enthält intern eine "Self-HELP" Funktionalität. Sie erkennt selbständig die aktuelle Sprache und liefert bei "Nicht vorhanden" ggf. ersatzweise die Ur-Beschriftung.
    /// </summary>
    public interface IWTLanguage
    {
        /// <summary>
        /// Unnamed arguments are empty, not null; defaultCaption is returned when no entry exists.
        /// </summary>
        string GetCaptionSafe(string application = null, string obj = "", string name = "", string defaultCaption = "");
    }
}
