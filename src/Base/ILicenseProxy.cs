/*
 * Read-only boolean license checks, one per module: tool library, CNC archive, logistics, process,
 * RC tool and presetting.
 */
namespace GalviDex.Base
{
	public interface ILicenseProxy
	{
		bool IsToolLibraryLicenseValid { get; }
		bool IsCNCArchiveLicenseValid { get; }
		bool IsLogisticsLicenseValid { get; }
		bool IsProcessLicenseValid { get; }
		bool IsRCToolLicenseValid { get; }
		bool IsPresettingLicenseValid { get; }
	}
}
