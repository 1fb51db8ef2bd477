/*
 * Represents one row of the Masks table as a `MaskBase` with more than fifty extra nullable
 * comment-text columns, and provides typed lists for `MaskBase` and `Mask`. Loading a row runs in
 * a fixed order. `FillDataFromSource` lets the base load the key values first. It then calls
 * `ReplaceDataFromCatalog`, which lets the base copy its own columns and then reads each comment
 * column from the same `DataRow`. Every read value goes through its property setter and so through
 * `SetField`. `FillDataFromCatalog` and `GetWTDataBoundInstance` add a catalog entry point and a
 * way to create an instance bound to a given provider and number.
 */
using System;
using System.Data;
using System.Data.Common;

using GalviDex.Base;
using GalviDex.Base.Xml;

namespace GalviDex.Platform.WTEntities
{
	/// <summary>
	/// The attribute arguments give the table name, the key column "ID" and the key name "Nr";
	/// every column name read in `ReplaceDataFromCatalog` must exist in the row that is passed in.
	/// </summary>
	[DBTable("Masks", "ID", KeyName = "Nr")]
	public class Mask : MaskBase, IUpdatableFromCat, ITempSettingBound, ISettingBound
	{
		/// <summary>
		/// Each backing field holds the text of one comment column and starts as null until a row
		/// is loaded or a setter is called; null stays a valid stored value throughout.
		/// </summary>
		private string _AdaptCmt;
		private string _AdapterCmt;
		private string _AddOnCmt;
		private string _AdjArcCmt;
		private string _AdjDMCmt;
		private string _AdjZCmt;
		private string _ArcInfluenceCmt;
		private string _CArcCmt;
		private string _CFreeArcCmt;
		private string _CLengthCmt;
		private string _ClutchCmt;
		private string _CMainArcCmt;
		private string _CoolentCmt;
		private string _CRadiusCmt;
		private string _CutterCmt;
		private string _CWidthCmt;
		private string _DesignCmt;
		private string _DMCCmt;
		private string _DMChangeCmt;
		private string _DMConflictCmt;
		private string _DMMaxCmt;
		private string _DMMinCmt;
		private string _DMNoseCmt;
		private string _KeyWordCmt;
		private string _LengthCmt;
		private string _MatchCCmt;
		private string _MIDCmt;
		private string _MultiCCmt;
		private string _NameGivingCmt;
		private string _NeckDiaCmt;
		private string _SenseCmt;
		private string _SortCmt;
		private string _SpinArcCmt;
		private string _SpinDirCmt;
		private string _StandardCmt;
		private string _TeethCmt;
		private string _U1Cmt;
		private string _U2Cmt;
		private string _U3Cmt;
		private string _U4Cmt;
		private string _U5Cmt;
		private string _U6Cmt;
		private string _U7Cmt;
		private string _U8Cmt;
		private string _U9Cmt;
		private string _UseLengthCmt;
		private string _XInfluenceCmt;
		private string _ZConflictCmt;
		private string _ZInfluenceCmt;
		private string _ZMaxCmt;
		private string _ZMinCmt;
		private string _ZNoseCmt;

		/// <summary>
		/// Each comment property follows the same pattern: the getter returns the backing field,
		/// and the setter hands that field by reference to `SetField`. The expression `value !=
		/// null ? value : null` yields `value` in both branches, so the setter stores exactly what
		/// it is given, null included. Adding a column means adding a field, a property like this
		/// one, and a matching line in `ReplaceDataFromCatalog`.
		/// </summary>
		[DBFieldString()]
		public string AdaptCmt
		{
			get { return _AdaptCmt; }
			set { SetField(ref this._AdaptCmt, value != null ? value : null); }
		}

		[DBFieldString()]
		public string AdapterCmt
		{
			get { return _AdapterCmt; }
			set { SetField(ref this._AdapterCmt, value != null ? value : null); }
		}

		[DBFieldString()]
		public string AddOnCmt
		{
			get { return _AddOnCmt; }
			set { SetField(ref this._AddOnCmt, value != null ? value : null); }
		}

		[DBFieldString()]
		public string AdjArcCmt
		{
			get { return _AdjArcCmt; }
			set { SetField(ref this._AdjArcCmt, value != null ? value : null); }
		}

		[DBFieldString()]
		public string AdjDMCmt
		{
			get { return _AdjDMCmt; }
			set { SetField(ref this._AdjDMCmt, value != null ? value : null); }
		}

		[DBFieldString()]
		public string AdjZCmt
		{
			get { return _AdjZCmt; }
			set { SetField(ref this._AdjZCmt, value != null ? value : null); }
		}

		[DBFieldString()]
		public string ArcInfluenceCmt
		{
			get { return _ArcInfluenceCmt; }
			set { SetField(ref this._ArcInfluenceCmt, value != null ? value : null); }
		}

		[DBFieldString()]
		public string CArcCmt
		{
			get { return _CArcCmt; }
			set { SetField(ref this._CArcCmt, value != null ? value : null); }
		}

		[DBFieldString()]
		public string CFreeArcCmt
		{
			get { return _CFreeArcCmt; }
			set { SetField(ref this._CFreeArcCmt, value != null ? value : null); }
		}

		[DBFieldString()]
		public string CLengthCmt
		{
			get { return _CLengthCmt; }
			set { SetField(ref this._CLengthCmt, value != null ? value : null); }
		}

		[DBFieldString()]
		public string ClutchCmt
		{
			get { return _ClutchCmt; }
			set { SetField(ref this._ClutchCmt, value != null ? value : null); }
		}

		[DBFieldString()]
		public string CMainArcCmt
		{
			get { return _CMainArcCmt; }
			set { SetField(ref this._CMainArcCmt, value != null ? value : null); }
		}

		[DBFieldString()]
		public string CoolentCmt
		{
			get { return _CoolentCmt; }
			set { SetField(ref this._CoolentCmt, value != null ? value : null); }
		}

		[DBFieldString()]
		public string CRadiusCmt
		{
			get { return _CRadiusCmt; }
			set { SetField(ref this._CRadiusCmt, value != null ? value : null); }
		}

		[DBFieldString()]
		public string CutterCmt
		{
			get { return _CutterCmt; }
			set { SetField(ref this._CutterCmt, value != null ? value : null); }
		}

		[DBFieldString()]
		public string CWidthCmt
		{
			get { return _CWidthCmt; }
			set { SetField(ref this._CWidthCmt, value != null ? value : null); }
		}

		[DBFieldString()]
		public string DesignCmt
		{
			get { return _DesignCmt; }
			set { SetField(ref this._DesignCmt, value != null ? value : null); }
		}

		[DBFieldString()]
		public string DMCCmt
		{
			get { return _DMCCmt; }
			set { SetField(ref this._DMCCmt, value != null ? value : null); }
		}

		[DBFieldString()]
		public string DMChangeCmt
		{
			get { return _DMChangeCmt; }
			set { SetField(ref this._DMChangeCmt, value != null ? value : null); }
		}

		[DBFieldString()]
		public string DMConflictCmt
		{
			get { return _DMConflictCmt; }
			set { SetField(ref this._DMConflictCmt, value != null ? value : null); }
		}

		[DBFieldString()]
		public string DMMaxCmt
		{
			get { return _DMMaxCmt; }
			set { SetField(ref this._DMMaxCmt, value != null ? value : null); }
		}

		[DBFieldString()]
		public string DMMinCmt
		{
			get { return _DMMinCmt; }
			set { SetField(ref this._DMMinCmt, value != null ? value : null); }
		}

		[DBFieldString()]
		public string DMNoseCmt
		{
			get { return _DMNoseCmt; }
			set { SetField(ref this._DMNoseCmt, value != null ? value : null); }
		}

		[DBFieldString()]
		public string KeyWordCmt
		{
			get { return _KeyWordCmt; }
			set { SetField(ref this._KeyWordCmt, value != null ? value : null); }
		}

		[DBFieldString()]
		public string LengthCmt
		{
			get { return _LengthCmt; }
			set { SetField(ref this._LengthCmt, value != null ? value : null); }
		}

		[DBFieldString()]
		public string MatchCCmt
		{
			get { return _MatchCCmt; }
			set { SetField(ref this._MatchCCmt, value != null ? value : null); }
		}

		[DBFieldString()]
		public string MIDCmt
		{
			get { return _MIDCmt; }
			set { SetField(ref this._MIDCmt, value != null ? value : null); }
		}

		[DBFieldString()]
		public string MultiCCmt
		{
			get { return _MultiCCmt; }
			set { SetField(ref this._MultiCCmt, value != null ? value : null); }
		}

		[DBFieldString()]
		public string NameGivingCmt
		{
			get { return _NameGivingCmt; }
			set { SetField(ref this._NameGivingCmt, value != null ? value : null); }
		}

		[DBFieldString()]
		public string NeckDiaCmt
		{
			get { return _NeckDiaCmt; }
			set { SetField(ref this._NeckDiaCmt, value != null ? value : null); }
		}

		[DBFieldString()]
		public string SenseCmt
		{
			get { return _SenseCmt; }
			set { SetField(ref this._SenseCmt, value != null ? value : null); }
		}

		[DBFieldString()]
		public string SortCmt
		{
			get { return _SortCmt; }
			set { SetField(ref this._SortCmt, value != null ? value : null); }
		}

		[DBFieldString()]
		public string SpinArcCmt
		{
			get { return _SpinArcCmt; }
			set { SetField(ref this._SpinArcCmt, value != null ? value : null); }
		}

		[DBFieldString()]
		public string SpinDirCmt
		{
			get { return _SpinDirCmt; }
			set { SetField(ref this._SpinDirCmt, value != null ? value : null); }
		}

		[DBFieldString()]
		public string StandardCmt
		{
			get { return _StandardCmt; }
			set { SetField(ref this._StandardCmt, value != null ? value : null); }
		}

		[DBFieldString()]
		public string TeethCmt
		{
			get { return _TeethCmt; }
			set { SetField(ref this._TeethCmt, value != null ? value : null); }
		}

		/// <summary>
		/// The numbered comment columns U1Cmt through U9Cmt are read in the same way as the named
		/// ones, each by its own literal column name.
		/// </summary>
		[DBFieldString()]
		public string U1Cmt
		{
			get { return _U1Cmt; }
			set { SetField(ref this._U1Cmt, value != null ? value : null); }
		}

		[DBFieldString()]
		public string U2Cmt
		{
			get { return _U2Cmt; }
			set { SetField(ref this._U2Cmt, value != null ? value : null); }
		}

		[DBFieldString()]
		public string U3Cmt
		{
			get { return _U3Cmt; }
			set { SetField(ref this._U3Cmt, value != null ? value : null); }
		}

		[DBFieldString()]
		public string U4Cmt
		{
			get { return _U4Cmt; }
			set { SetField(ref this._U4Cmt, value != null ? value : null); }
		}

		[DBFieldString()]
		public string U5Cmt
		{
			get { return _U5Cmt; }
			set { SetField(ref this._U5Cmt, value != null ? value : null); }
		}

		[DBFieldString()]
		public string U6Cmt
		{
			get { return _U6Cmt; }
			set { SetField(ref this._U6Cmt, value != null ? value : null); }
		}

		[DBFieldString()]
		public string U7Cmt
		{
			get { return _U7Cmt; }
			set { SetField(ref this._U7Cmt, value != null ? value : null); }
		}

		[DBFieldString()]
		public string U8Cmt
		{
			get { return _U8Cmt; }
			set { SetField(ref this._U8Cmt, value != null ? value : null); }
		}

		[DBFieldString()]
		public string U9Cmt
		{
			get { return _U9Cmt; }
			set { SetField(ref this._U9Cmt, value != null ? value : null); }
		}

		[DBFieldString()]
		public string UseLengthCmt
		{
			get { return _UseLengthCmt; }
			set { SetField(ref this._UseLengthCmt, value != null ? value : null); }
		}

		[DBFieldString()]
		public string XInfluenceCmt
		{
			get { return _XInfluenceCmt; }
			set { SetField(ref this._XInfluenceCmt, value != null ? value : null); }
		}

		[DBFieldString()]
		public string ZConflictCmt
		{
			get { return _ZConflictCmt; }
			set { SetField(ref this._ZConflictCmt, value != null ? value : null); }
		}

		[DBFieldString()]
		public string ZInfluenceCmt
		{
			get { return _ZInfluenceCmt; }
			set { SetField(ref this._ZInfluenceCmt, value != null ? value : null); }
		}

		[DBFieldString()]
		public string ZMaxCmt
		{
			get { return _ZMaxCmt; }
			set { SetField(ref this._ZMaxCmt, value != null ? value : null); }
		}

		[DBFieldString()]
		public string ZMinCmt
		{
			get { return _ZMinCmt; }
			set { SetField(ref this._ZMinCmt, value != null ? value : null); }
		}

		[DBFieldString()]
		public string ZNoseCmt
		{
			get { return _ZNoseCmt; }
			set { SetField(ref this._ZNoseCmt, value != null ? value : null); }
		}

		/// <summary>
		/// Leaves all settings to the parameterless `MaskBase` constructor; no provider or active
		/// number is set here.
		/// </summary>
		public Mask() : base()
		{
		}


		/// <summary>
		/// Both arguments are optional, so `new Mask()` resolves to the parameterless overload
		/// above rather than to this one with null and 0. Explicit calls forward the provider and
		/// the active number unchanged to `MaskBase`.
		/// </summary>
		public Mask(WTDataProvider _wtdp = null, Int16 _activeNr = 0) : base(_wtdp, _activeNr) { }
		/// <summary>
		/// The base call must come first so the key values are in place before the catalog copy
		/// fills the columns. The replace step then writes every comment property from the same
		/// row. Any earlier value, including one set by hand, is overwritten with whatever the row
		/// holds for that column.
		/// </summary>
		public override void FillDataFromSource(DataRow dr)
		{
			// Key-Value laden
			base.FillDataFromSource(dr);

			// Von WT-Katalog update
			ReplaceDataFromCatalog(dr);
		}

		/// <summary>
		/// The new instance is bound to the wtdp argument. keyvalue
		/// is cast to short, so values outside the Int16 range wrap around silently.
		/// </summary>
		public WTDataBound GetWTDataBoundInstance(WTDataProvider wtdp, int keyvalue)
		{
			// The cast is unchecked by default, so large key values wrap instead of throwing. For
			// example, a keyvalue of 32768 becomes -32768, and 40000 becomes -25536.
			return new Mask(wtdp, (short)keyvalue);

		}

		/// <summary>
		/// Loading from the catalog is the same as loading from a source here. It reruns the base
		/// key loading and the full replace step, so it may be called on an instance that already
		/// has data.
		/// </summary>
		public void FillDataFromCatalog(DataRow dr)
		{
			this.FillDataFromSource(dr);
		}

		/// <summary>
		/// Overrides the base replace step and extends it; the caller decides whether the key
		/// values were loaded before this runs.
		/// </summary>
		public override void ReplaceDataFromCatalog(DataRow dr)
		{
			// The base columns are copied before the comment columns. If the base step throws,
			// none of this class's columns are touched for that row.
			base.ReplaceDataFromCatalog(dr);

			// Column names are passed as string literals that equal the property names. Renaming a
			// property does not update its column name here, so the two must be changed together.
			// Each result is assigned through the property, so it goes through `SetField` like any
			// other assignment.
			AdaptCmt = WTDataProvider.GetFieldValue<string>(dr, "AdaptCmt");
			AdapterCmt = WTDataProvider.GetFieldValue<string>(dr, "AdapterCmt");
			AddOnCmt = WTDataProvider.GetFieldValue<string>(dr, "AddOnCmt");
			AdjArcCmt = WTDataProvider.GetFieldValue<string>(dr, "AdjArcCmt");
			AdjDMCmt = WTDataProvider.GetFieldValue<string>(dr, "AdjDMCmt");
			AdjZCmt = WTDataProvider.GetFieldValue<string>(dr, "AdjZCmt");
			ArcInfluenceCmt = WTDataProvider.GetFieldValue<string>(dr, "ArcInfluenceCmt");
			CArcCmt = WTDataProvider.GetFieldValue<string>(dr, "CArcCmt");
			CFreeArcCmt = WTDataProvider.GetFieldValue<string>(dr, "CFreeArcCmt");
			CLengthCmt = WTDataProvider.GetFieldValue<string>(dr, "CLengthCmt");
			ClutchCmt = WTDataProvider.GetFieldValue<string>(dr, "ClutchCmt");
			CMainArcCmt = WTDataProvider.GetFieldValue<string>(dr, "CMainArcCmt");
			CoolentCmt = WTDataProvider.GetFieldValue<string>(dr, "CoolentCmt");
			CRadiusCmt = WTDataProvider.GetFieldValue<string>(dr, "CRadiusCmt");
			CutterCmt = WTDataProvider.GetFieldValue<string>(dr, "CutterCmt");
			CWidthCmt = WTDataProvider.GetFieldValue<string>(dr, "CWidthCmt");
			DesignCmt = WTDataProvider.GetFieldValue<string>(dr, "DesignCmt");
			DMCCmt = WTDataProvider.GetFieldValue<string>(dr, "DMCCmt");
			DMChangeCmt = WTDataProvider.GetFieldValue<string>(dr, "DMChangeCmt");
			DMConflictCmt = WTDataProvider.GetFieldValue<string>(dr, "DMConflictCmt");
			DMMaxCmt = WTDataProvider.GetFieldValue<string>(dr, "DMMaxCmt");
			DMMinCmt = WTDataProvider.GetFieldValue<string>(dr, "DMMinCmt");
			DMNoseCmt = WTDataProvider.GetFieldValue<string>(dr, "DMNoseCmt");
			KeyWordCmt = WTDataProvider.GetFieldValue<string>(dr, "KeyWordCmt");
			LengthCmt = WTDataProvider.GetFieldValue<string>(dr, "LengthCmt");
			MatchCCmt = WTDataProvider.GetFieldValue<string>(dr, "MatchCCmt");
			MIDCmt = WTDataProvider.GetFieldValue<string>(dr, "MIDCmt");
			MultiCCmt = WTDataProvider.GetFieldValue<string>(dr, "MultiCCmt");
			NameGivingCmt = WTDataProvider.GetFieldValue<string>(dr, "NameGivingCmt");
			NeckDiaCmt = WTDataProvider.GetFieldValue<string>(dr, "NeckDiaCmt");
			SenseCmt = WTDataProvider.GetFieldValue<string>(dr, "SenseCmt");
			SortCmt = WTDataProvider.GetFieldValue<string>(dr, "SortCmt");
			SpinArcCmt = WTDataProvider.GetFieldValue<string>(dr, "SpinArcCmt");
			SpinDirCmt = WTDataProvider.GetFieldValue<string>(dr, "SpinDirCmt");
			StandardCmt = WTDataProvider.GetFieldValue<string>(dr, "StandardCmt");
			TeethCmt = WTDataProvider.GetFieldValue<string>(dr, "TeethCmt");
			U1Cmt = WTDataProvider.GetFieldValue<string>(dr, "U1Cmt");
			U2Cmt = WTDataProvider.GetFieldValue<string>(dr, "U2Cmt");
			U3Cmt = WTDataProvider.GetFieldValue<string>(dr, "U3Cmt");
			U4Cmt = WTDataProvider.GetFieldValue<string>(dr, "U4Cmt");
			U5Cmt = WTDataProvider.GetFieldValue<string>(dr, "U5Cmt");
			U6Cmt = WTDataProvider.GetFieldValue<string>(dr, "U6Cmt");
			U7Cmt = WTDataProvider.GetFieldValue<string>(dr, "U7Cmt");
			U8Cmt = WTDataProvider.GetFieldValue<string>(dr, "U8Cmt");
			U9Cmt = WTDataProvider.GetFieldValue<string>(dr, "U9Cmt");
			UseLengthCmt = WTDataProvider.GetFieldValue<string>(dr, "UseLengthCmt");
			XInfluenceCmt = WTDataProvider.GetFieldValue<string>(dr, "XInfluenceCmt");
			ZConflictCmt = WTDataProvider.GetFieldValue<string>(dr, "ZConflictCmt");
			ZInfluenceCmt = WTDataProvider.GetFieldValue<string>(dr, "ZInfluenceCmt");
			ZMaxCmt = WTDataProvider.GetFieldValue<string>(dr, "ZMaxCmt");
			ZMinCmt = WTDataProvider.GetFieldValue<string>(dr, "ZMinCmt");
			// This is the last comment column; a new column added to the class needs its read
			// placed in this block, or its value is never filled from a row.
			ZNoseCmt = WTDataProvider.GetFieldValue<string>(dr, "ZNoseCmt");
		}

		/// <summary>
		/// `nameof` yields only the simple member name, so this returns the string "ActiveMaskNr"
		/// without the `TempSettings` prefix. Renaming that member changes the returned string at
		/// compile time.
		/// </summary>
		public string SettingName() => nameof(TempSettings.ActiveMaskNr);

		/// <summary>
		/// Reads the named property by reflection and passes its text form to the caller's
		/// predicate, which decides what counts as a match.
		/// </summary>
		public bool PropertyStringValueMatches(string propName, Func<string, bool> valueSelector)
		{
			// The null-conditional `ToString` means a property that holds null reaches the
			// selector as null, not as an empty string. For example, with `propName` "SortCmt" and
			// an unset `SortCmt`, the call is `valueSelector(null)`, so selectors must handle null
			// input.
			return valueSelector(GalviDex.Base.Reflection.GetPropertyValue(this, propName)?.ToString());
		}

	}

	/// <summary>
	/// A typed list of `MaskBase` entries. The provider is optional and defaults to null, which is
	/// forwarded to `WTDataBoundList` as is.
	/// </summary>
	public class MaskBaseList : WTDataBoundList<MaskBase>
	{
		public MaskBaseList(WTDataProvider wtdp = null) : base(wtdp)
		{
		}
	}

	/// <summary>
	/// A typed list of full `Mask` entities. Unlike `MaskBaseList`, the provider must be given
	/// explicitly by the caller.
	/// </summary>
	public class MaskList : WTDataBoundList<Mask>
	{
		public MaskList(WTDataProvider wtdp) : base(wtdp)
		{
		}
	}
}
