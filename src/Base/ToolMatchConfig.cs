/*
 * Holds a shared, mutable set of tool-matching criteria: an optional machine, a first-match flag,
 * a direction flag, one M criterion with mode and size, and three C criteria, each with a mode and
 * a min/max range. GetInstance lazily creates the shared instance; Reset restores the criteria but
 * leaves ToolMachineMatch, ToolDirectionC and ToolMatchCheckEnabled unchanged.
 */
using System;
using System.Diagnostics;

namespace GalviDex.Base
{
	[DebuggerDisplay("{ToolMachineMatch},{ToolMatchFirst},{ToolDirectionC},{ToolMatchM1},{ToolMatchMMode1},{ToolMatchSize1},{ToolMatchC1},{ToolMatchCMode1},{ToolMatchCMin1},{ToolMatchCMax1},{ToolMatchC2},{ToolMatchCMode2},{ToolMatchCMin2},{ToolMatchCMax2},{ToolMatchC3},{ToolMatchCMode3},{ToolMatchCMin3},{ToolMatchCMax3}")]
	public class ToolMatchConfig
	{
		public long? ToolMachineMatch;
		public bool ToolMatchFirst;
		public bool ToolDirectionC;
		public int? ToolMatchM1;
		public short ToolMatchMMode1;
		public float ToolMatchSize1;
		public int? ToolMatchC1;
		public short ToolMatchCMode1;
		public float ToolMatchCMin1;
		public float ToolMatchCMax1;
		public int? ToolMatchC2;
		public short ToolMatchCMode2;
		public float ToolMatchCMin2;
		public float ToolMatchCMax2;
		public int? ToolMatchC3;
		public short ToolMatchCMode3;
		public float ToolMatchCMin3;
		public float ToolMatchCMax3;
		public bool ToolMatchCheckEnabled = true;

		/// <summary>
		/// Lazy&lt;T&gt; without a factory calls the public parameterless constructor on first
		/// access and is thread-safe by default, so concurrent first callers get the same object.
		/// </summary>
		static readonly Lazy<ToolMatchConfig> Instance = new Lazy<ToolMatchConfig>();

		public static ToolMatchConfig GetInstance()
		{
			return Instance.Value;
		}

		/// <summary>
		/// True only when at least one of M1, C1, C2 or C3 is set and checking is enabled; right
		/// after Reset it is false, because all four are null.
		/// </summary>
		public bool IsMatchCheckAllowed => (ToolMatchC1.HasValue || ToolMatchC2.HasValue || ToolMatchC3.HasValue || ToolMatchM1.HasValue) && ToolMatchCheckEnabled;

		public void Reset()
		{
			// Reset sets ToolMatchFirst to true and the modes to 1, unlike a new instance, whose
			// fields start as false and 0.
			ToolMatchFirst = true;
			ToolMatchM1 = null;
			ToolMatchMMode1 = 1;
			ToolMatchSize1 = 0;
			ToolMatchC1 = null;
			ToolMatchCMode1 = 1;
			ToolMatchCMin1 = 0;
			ToolMatchCMax1 = 0;
			ToolMatchC2 = null;
			ToolMatchCMode2 = 1;
			ToolMatchCMin2 = 0;
			ToolMatchCMax2 = 0;
			ToolMatchC3 = null;
			ToolMatchCMode3 = 1;
			ToolMatchCMin3 = 0;
			ToolMatchCMax3 = 0;
		}

		public override string ToString()
		{
			return $"{GetType().Name}: ToolMachineMatch={ToolMachineMatch}, ToolMatchFirst={ToolMatchFirst}, ToolDirectionC={ToolDirectionC}, ToolMatchM1={ToolMatchM1}, "
				+ $"ToolMatchMMode1={ToolMatchMMode1}, ToolMatchSize1={ToolMatchSize1}, ToolMatchC1={ToolMatchC1}, ToolMatchCMode1={ToolMatchCMode1}, "
				+ $"ToolMatchCMin1={ToolMatchCMin1}, ToolMatchCMax1={ToolMatchCMax1}, ToolMatchC2={ToolMatchC2}, ToolMatchCMode2={ToolMatchCMode2}, "
				+ $"ToolMatchCMin2={ToolMatchCMin2}, ToolMatchCMax2={ToolMatchCMax2}, ToolMatchC3={ToolMatchC3}, ToolMatchCMode3={ToolMatchCMode3}, "
				+ $"ToolMatchCMin3={ToolMatchCMin3}, ToolMatchCMax3={ToolMatchCMax3}";
		}
	}
}
