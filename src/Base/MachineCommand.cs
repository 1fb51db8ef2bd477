/*
 * Command names and command states for machine messages.
 */
namespace GalviDex.Base
{
    /// <summary>
    /// Members have implicit values counted from 0 in declaration order, so inserting or reordering
    /// shifts every later value; for example LOADPART is 1 and QUIT is 22.
    /// </summary>
    public enum MachineCommand
    {
        None,
        LOADPART,
        LOADPARTLATER,
        UNLOADPART,
        PARTLOADED,
        MOVECONVEYOR,
        DRILLPART,
        DRILLFINISHED,
        CHANGEDRILLHEAD,
        CLOSEDOOR,
        MOVEROTAIR,
        UPROTAIR,
        DOWNROTAIR,
        OPENDOOR,
        UPDWORKPIECE,
        WHERE_ARE_YOU,
        SETRPM,
        LOGIN,
        LOGOUT,
        DEVICESTATS,
        DEVICEINFO,
        ERRORINFO,
        QUIT,
        SETTIME,
        GOTONCPOINT,
        PLUGINLOADED,
        PLUGINDELETED,
        PLUGINERROR,
        PLUGINPROCESSING,
        PLUGINREADY,
        PLUGINERRORTEST,
        SETSPDONCP,
        SERVERINFO_STATE,
        SERVERINFO_PARTLOCATION,
        SERVERINFO_PROTOCOLADD,
        SERVERINFO_PROTOCOLRESET,
    }
    /// <summary>
    /// States also count up from None = 0, so SUCCESSFUL is 5.
    /// </summary>
    public enum MachineCommandState
    {
        None,
        READY,
        ACCEPTED,
        REJECTED,
        INPROCESS,
        SUCCESSFUL,
        TRANSITION,
    }
}
