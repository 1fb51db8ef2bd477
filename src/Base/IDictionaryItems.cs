namespace GalviDex.Base
{
    /// <summary>
    /// T1 is contravariant, so an indexer over a base key type serves derived keys.
    /// </summary>
    public interface IDictionaryItems<in T1, T2>
    {
        //Bei Nutzung als Indexer für eine Klasse
        T2 this[T1 index] { get; set; }
    }
}
