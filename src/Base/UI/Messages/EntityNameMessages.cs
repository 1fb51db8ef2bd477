/*
 * Holds fixed Message instances used as entity names, all created without a MessageType. Every key
 * comes from Msg.WT except the one for Groups, which comes from Msg.WTT.
 */
using GalviDex.Base.UI.Results;

namespace GalviDex.Base.UI.Messages;

/// <summary>
/// Reusable captions/titles for entity screens, headers and searches.
/// </summary>
public static class EntityNameMessages
{
    public static readonly Message Parts = new(Msg.WT.Components);
    /// <summary>
    /// Tools reads the ToolAssemblies key, and Parts reads the Components key.
    /// </summary>
    public static readonly Message Tools = new(Msg.WT.ToolAssemblies);
    public static readonly Message Machines = new(Msg.WT.Machines);
    public static readonly Message PartAddon = new(Msg.WT.PartAddon);
    public static readonly Message ToolAddon = new(Msg.WT.ToolAddon);
    public static readonly Message ToolListAddon = new(Msg.WT.ToollistAddon);
    public static readonly Message JobAddon = new(Msg.WT.JobAddon);
    public static readonly Message Groups = new(Msg.WTT.Groups);
}
