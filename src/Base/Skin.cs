using System;
using System.Drawing;
using GalviDex.Base.CC.Databases;
using GalviDex.Base.UI.Interfaces;
using GalviDex.Shared.UIConstants;
using GalviDex.Shared.UIConstants.Colors;
using static GalviDex.Shared.UIConstants.SkinIds;

namespace GalviDex.Base
{
	/// <summary>
	/// Bunch of something like styles for the skin container, mostly coloring it's header. 
	/// </summary>
	public class Skin
	{
		/// <summary>
		/// Id of the skin
		/// </summary>
		public SkinIds SkinId { get; private set; }

		/// <summary>
		/// Base color of the container ( skin ) where it's sub-items will be placed
		/// </summary>
		public Color BaseColor;

		/// <summary>
		/// Title foreground ( text ) color in active ( front ) container
		/// </summary>
		public Color ActiveHeaderForeColor;
		
		/// <summary>
		/// Title foreground ( text ) color in inactive ( back ) container
		/// </summary>
		public Color InactiveHeaderForeColor;

		/// <summary>
		/// Title background color in active ( front ) container
		/// </summary>
		public Color ActiveHeaderBackColor;

		/// <summary>
		/// Title background color in inactive ( back ) container
		/// </summary>
		public Color InactiveHeaderBackColor;

		// Header font ( size, family )
		public Font HeaderFont = new Font( "Microsoft Sans Serif", 8.25F, FontStyle.Regular );

		// ================================================ Static stuff:

		private static Color GetBaseColor( SkinIds skinId )
		{
			// Unknown skin ids fall back to the General colours.
			switch ( skinId )
			{
				case Tooling: return DefaultSkinColors.Tooling;
				case CNC: return DefaultSkinColors.CNC;
				case Processes: return DefaultSkinColors.Processes;
				case Logistics: return DefaultSkinColors.Logistics;
				default: return DefaultSkinColors.General;
			}
		}

		private static Color GetActiveHeaderForeColor( SkinIds skinId )
		{
			return Fonts.ActiveHeaderColor;
		}

		private static Color GetInactiveHeaderForeColor( SkinIds skinId ) =>
			skinId == Tooling ? Fonts.InactiveHeaderColor : Fonts.DefaultLabelColor;

		private static Color GetActiveHeaderBackColor( SkinIds skinId )
		{
			// The active header shares the base colour, so the front container's header blends
			// into its body.
			return GetBaseColor( skinId );
		}

		private static Color GetInactiveHeaderBackColor( SkinIds skinId )
		{
			switch ( skinId ) {
				case Tooling: return DefaultSkinColors.ToolingInactive;
				case CNC: return DefaultSkinColors.CNCInactive;
				case Processes: return DefaultSkinColors.ProcessesInactive;
				case Logistics: return DefaultSkinColors.LogisticsInactive;
				default: return DefaultSkinColors.GeneralInactive;
			}
		}

		/// <summary>
		/// Returns a Skin containing bunch of color styles
		/// </summary>
		public static Skin GetSkin( SkinIds skinId )
		{
			// A new Skin is created on every call, each with its own HeaderFont.
			return new Skin
			{
				SkinId = skinId,
				BaseColor = GetBaseColor( skinId ),
				ActiveHeaderForeColor = GetActiveHeaderForeColor( skinId ),
				InactiveHeaderForeColor = GetInactiveHeaderForeColor( skinId ),
				ActiveHeaderBackColor = GetActiveHeaderBackColor( skinId ),
				InactiveHeaderBackColor = GetInactiveHeaderBackColor( skinId )
			};
		}

		public override string ToString( ) => $"Skin({SkinId})";
	}

	/// <summary>
	/// Provides a key for the type being assigned with the attribute
	/// </summary>
	[AttributeUsage( AttributeTargets.Class, AllowMultiple = false, Inherited = true )]
	public class SkinInfo : Attribute
	{
		public readonly SkinIds SkinId;
		/// <summary>
		/// Inherited = true lets derived classes take the base class's skin unless they set their
		/// own.
		/// </summary>
		public SkinInfo( SkinIds skinId ) => SkinId = skinId;
	}
}
