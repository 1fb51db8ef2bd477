/*
 * Contract for entities carrying binary large objects: two description names, a size check per
 * BLOB name and filter, and display decisions for single DataRow entries.
 */
using System.Data;

namespace GalviDex.Base
{
	public interface IHasBLOBMember
	{
		//---------------------------------------------------------------------------
		string BLOBDescriptionName1 { get; }
		string BLOBDescriptionName2 { get; }

		bool IsBLOBSizeAcceptable(string BLOBName, string filter);
		bool DisplayingOfAllBLOBEntriesRequested();
		bool DisplayOneBLOBEntry(DataRow drow);
		//---------------------------------------------------------------------------
	}
}
