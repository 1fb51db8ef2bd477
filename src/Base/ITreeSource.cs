/*
 * Generic tree source: a root plus the children of each node, enough to walk the tree from the
 * top.
 */
using System.Collections.Generic;

namespace GalviDex.Base
{
	public interface ITreeSource<T>
	{
		T GetRoot();
		IEnumerable<T> GetChildren(T treeValue);
	}
}
