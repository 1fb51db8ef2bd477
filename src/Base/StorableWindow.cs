/*
 * Persists a form's position, size and window state in AppUserSettings, keyed by the product title
 * and the window's StorablePosAndSizeID. Saving runs on background tasks chained into PendingSave,
 * and restoring runs synchronously. A restore applies size and state first, then position, then
 * moves top-level forms back onto the screen's working area. MDI-child positions are stored
 * separately from top-level ones.
 */
using System.Drawing;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace GalviDex.Base
{
	public static class StorableWindow
	{
		/// <summary>
		/// Saved sizes below these minimums fall back to the form's current size, then to the
		/// default size.
		/// </summary>
		public const int MIN_WIDTH = 50;
		public const int MIN_HEIGHT = 50;
		public const int DEFAULT_WIDTH = 640;
		public const int DEFAULT_HEIGHT = 480;

		/// <summary>
		/// Done once every save that SaveWindow has started is done.
		/// </summary>
		public static Task PendingSave { get; private set; } = Task.CompletedTask;

		/// <summary>
		/// True saves and false, the default, restores; nothing happens in design mode or without a
		/// form.
		/// </summary>
		public static void SaveRestoreWindow( this IStorableWindow w, bool saveOrRestore = false, bool enforceMdiPos = false )
		{
			if ( WTForms.IsDesignMode || w.StorableForm == null )
				return;

			if ( saveOrRestore )
				SaveWindow( w );
			else
				RestoreWindow( w, enforceMdiPos );
		}

		public static void SaveWindow( IStorableWindow w )
		{
			// Minimized forms are not saved, so the last normal or maximized values remain.
			if ( w.StorableForm == null || w.StorableForm.WindowState == FormWindowState.Minimized )
				return;

			// Each save is joined with the previous PendingSave, so awaiting PendingSave waits for
			// every save started so far, though separate saves may run at the same time.
			PendingSave = Task.WhenAll( PendingSave, Task.Run( ( ) =>
			{
				// Skipped to mirror RestoreWindow, which does not restore a position for such
				// forms.
				if ( w.StorableForm.Modal && w.StorableForm.StartPosition != FormStartPosition.Manual )
					log.Trace( w.StorableForm.Name + ": saving form's position is skipped for modal form with FormStartPosition != Manual" );
				else
					SaveWindowPos( ApplicationProperties.ProductTitle, w );

				// Size and maximized state are stored only for resizable forms.
				if ( w.IsFormResizable )
				{
					SaveWindowSize( ApplicationProperties.ProductTitle, w );
					SaveMaxWindowState( ApplicationProperties.ProductTitle, w );
				}
			} ) );
		}

		public static void RestoreWindow( IStorableWindow w, bool enforceMdiPos = false )
		{
			// Captured for use by the nested RestoreWindowPos.
			Form form = w.StorableForm;

			//  An local nested function
			void RestoreWindowPos( )
			{
				// Without a saved position, the form is centered on its owner.
				if ( TryGetSavedWindowPos( ApplicationProperties.ProductTitle, w, enforceMdiPos, out Point prevPos ) )
					form.Location = prevPos;
				else
				{
					log.Trace( w.StorableForm.Name + ": saved location is not found, setting it to owner's center" );
					WTForms.CenterByOwner( form );
				}
			}

			if ( form == null )
				return;

			if ( w.IsFormResizable )
			{
				Size prevSize = GetSavedWindowSize( ApplicationProperties.ProductTitle, w );
				log.Trace( $"{form.Name}: restoring saved size: {prevSize}" );
				// Example: a saved size of 30x400 on a 40x300 form. Width 30 is under 50, so it
				// takes the form width 40, still under 50, so it becomes 640. The height of 400
				// stays, giving 640x400.
				if ( prevSize.Width < MIN_WIDTH )
					prevSize.Width = form.Width;
				if ( prevSize.Width < MIN_WIDTH )
					prevSize.Width = DEFAULT_WIDTH;
				if ( prevSize.Height < MIN_HEIGHT )
					prevSize.Height = form.Height;
				if ( prevSize.Height < MIN_HEIGHT )
					prevSize.Height = DEFAULT_HEIGHT;

				form.Size = prevSize;
				// A saved Minimized state comes back as Normal, see GetSavedMaxWindowState.
				form.WindowState = GetSavedMaxWindowState( ApplicationProperties.ProductTitle, w );
			}

			// The size has already been restored; only the position restore is skipped.
			if ( form.Modal && form.StartPosition != FormStartPosition.Manual )
			{
				log.Debug( "{0}: restoring of the position is not supported for modal forms with StartPosition != Manual", form.Name );
				return;
			}

			RestoreWindowPos( );

			// Final correction of position
			if ( form.MdiParent != null )
				return;

			// Only top-level forms are corrected; MDI children keep their restored position.
			Rectangle fValidArea = Screen.GetWorkingArea( form );
			// Example: a working area from 0 to 1040 and Top 1020; since 1020 is greater than
			// 1010, Top becomes 0. A top edge above the area is also reset.
			if ( form.Top > fValidArea.Bottom - 30 || form.Top < fValidArea.Top )
				form.Top = fValidArea.Top;

			// The form is moved when fewer than 30 pixels of it would be visible at either
			// horizontal edge.
			if ( ( form.Left > fValidArea.Right - 30 ) || ( ( form.Right ) < ( fValidArea.Left + 30 ) ) )
				form.Left = fValidArea.Left;
		}

		/// <summary>
		/// Saves window position in the application user settings.
		/// MDI child windows are saved separately from top-level windows.
		/// </summary>
		private static void SaveWindowPos( string app, IStorableWindow frm )
		{
			// This prefix only labels the log entry.
			string mdiPrefix = frm.StorableForm.MdiParent == null ? string.Empty : "mdi";
			// For a maximized form, RestoreBounds gives the normal-state location, so the stored
			// position is the unmaximized one.
			int winX = frm.StorableForm.WindowState == FormWindowState.Normal ? frm.StorableForm.Location.X : frm.StorableForm.RestoreBounds.X;
			int winY = frm.StorableForm.WindowState == FormWindowState.Normal ? frm.StorableForm.Location.Y : frm.StorableForm.RestoreBounds.Y;
			log.Trace( $"{frm.StorableForm.Name}: saving position({mdiPrefix + "X"}={winX}, {mdiPrefix + "Y"}={winY})" );
			if ( frm.StorableForm.MdiParent == null )
				AUS.SetWindowPos( app, frm.StorablePosAndSizeID, winX, winY );
			else
				AUS.SetMdiWindowPos( app, frm.StorablePosAndSizeID, winX, winY );
		}

		private static void SaveWindowSize( string app, IStorableWindow frm )
		{
			// For a maximized form, the stored size is the normal-state size, for the same reason.
			Size saveSize = frm.StorableForm.WindowState == FormWindowState.Normal ? frm.StorableForm.Size : frm.StorableForm.RestoreBounds.Size;
			log.Trace( $"{frm.StorableForm.Name}: saving size(W={saveSize.Width}, H={saveSize.Height})" );
			AUS.SetWindowSize( app, frm.StorablePosAndSizeID, saveSize.Width, saveSize.Height );
		}

		/// <summary>
		/// Stored as the enum's integer value.
		/// </summary>
		private static void SaveMaxWindowState( string app, IStorableWindow frm ) => AUS.SetMaxWindowState( app, frm.StorablePosAndSizeID, ( int )frm.StorableForm.WindowState );

		/// <summary>
		/// Tries to restore the last previously saved window ( given by UI container base class ) position
		/// </summary>
		/// <param name="enforceMdiPos">if true then always restores MDI child position disrespect that the form is or not a MDI child at this moment </param>
		private static bool TryGetSavedWindowPos( string app, IStorableWindow frm, bool enforceMdiPos, out Point windowPos )
		{
			// enforceMdiPos reads the MDI slot even if the form is not yet an MDI child.
			bool mdiSaveMode = enforceMdiPos || frm.StorableForm.IsMdiChild;
			bool found = mdiSaveMode ? AUS.TryGetMdiWindowPos( app, frm.StorablePosAndSizeID, out var pos ) : AUS.TryGetWindowPos( app, frm.StorablePosAndSizeID, out pos );
			string mdiPrefix = mdiSaveMode ? "mdi" : string.Empty;
			log.Trace( $"{frm.StorableForm.Name}: retrieved saved location({mdiPrefix + "X"}={pos.Item1}, {mdiPrefix + "Y"}={pos.Item2})" );

			// The position is filled in even when nothing was found; the caller uses it only when
			// true is returned.
			windowPos = new Point( pos.Item1, pos.Item2 );
			return found;
		}

		/// <summary>
		/// Without a saved size, the form's current size is returned, and RestoreWindow's minimum
		/// checks still apply.
		/// </summary>
		private static Size GetSavedWindowSize( string app, IStorableWindow frm ) =>
			AUS.TryGetWindowSize( app, frm.StorablePosAndSizeID, out var size ) ? new Size( size.Item1, size.Item2 ) : new Size( frm.StorableForm.Size.Width, frm.StorableForm.Size.Height );

		private static FormWindowState GetSavedMaxWindowState( string app, IStorableWindow frm )
		{
			// With no saved state, Normal is used.
			var ws = AUS.TryGetMaxWindowState( app, frm.StorablePosAndSizeID, out int maxmimized ) ? ( FormWindowState )maxmimized : FormWindowState.Normal;
			return ws == FormWindowState.Minimized ? FormWindowState.Normal : ws;
		}

		private static readonly Logger log = LogManager.GetLogger( MethodBase.GetCurrentMethod().DeclaringType );

		private static readonly AppUserSettings AUS = AppUserSettings.GetInstance();
	}
}
