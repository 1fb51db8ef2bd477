/*
 * Frame targets for window requests, numbered 0 to 4 from ToolFrame.
 */
namespace GalviDex.Base
{
	public enum WindowReqWatcherTargets
	{
		ToolFrame,
		ToolListFrame,
		PartFrame,
		NCFolderFrame,
		JobFrame,
	}
}
