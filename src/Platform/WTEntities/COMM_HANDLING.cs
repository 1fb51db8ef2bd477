namespace GalviDex.Platform.WTEntities
{
    /// <summary>
    /// How an NC port hands over its files, as stored in NCPorts.CommHandling (a short). The code
    /// names no value; a stored number casts to an unnamed value.
    /// </summary>
    public enum COMM_HANDLING : short
    {
    }
}
