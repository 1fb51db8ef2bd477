using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using GalviDex.Base.CC;
using GalviDex.Base.CC.Databases;
using GalviDex.Base.RuntimeStorage;
using GalviDex.Base.UI.Search;
using static GalviDex.Base.WTResult;
using static GalviDex.Base.WTException;
using static GalviDex.Base.WTDebug;


namespace GalviDex.Base
{
	/// <summary>
	/// Starts the data provider and language services in parallel; the data provider depends on the
	/// LanriNor provider, so Initialize must run before awaiting WTDPTask.
	/// </summary>
	public class Startup
	{
		protected WTDataProvider WTDP;

		public static WTDataProvider LanriNorDP;
		/// <summary>
		/// Created only in Initialize; stays null until then, and the WTDPTask body blocks on it.
		/// </summary>
		public Task<WTXResult<WTDataProvider>> LanriNorDPTask;
		public Task<WTXResult<WTDataProvider>> WTDPTask;
		public Task<WTXResult<WTLanguage>> WTLangTask;

		protected Startup( string wtLangId )
		{
			// Cold tasks: they do nothing until Initialize starts them, so callers can hold them
			// before initialization begins.
			WTDPTask = new Task<WTXResult<WTDataProvider>>( wtdpInitializationFunc );
			WTLangTask = new Task<WTXResult<WTLanguage>>( () => InitializeWTLanguage( wtLangId ) );
		}

		private WTXResult<WTDataProvider> wtdpInitializationFunc( )
		{
			// Blocks this worker until the LanriNor task finishes; if Initialize never ran,
			// LanriNorDPTask is null and this throws.
			var wtdmdeInitResult = LanriNorDPTask.Result;
			if ( wtdmdeInitResult.Result != Success )
				return new WTXResult<WTDataProvider>( CriticalError, "LanriNorDataProvider hasn't been initialized properly", wtdmdeInitResult.Exception );

			return InitializeWTDataProvider( wtdmdeInitResult.Value );
		}

		public void Initialize( string mdePath )
		{
			log.Info( "Trying to initialize data provider with mdePath='{0}'", mdePath );
			LanriNorDPTask = Task.Run( () => InitializeLanriNorDataProvider( mdePath ) );

			log.Info( "Trying to initialize WTLanguage" );
			WTLangTask.Start();

			// Reading Result blocks the calling thread until the LanriNor provider is ready or has
			// failed.
			if ( LanriNorDPTask.Result.Result == Success ) {
				LanriNorDP = LanriNorDPTask.Result.Value;
				log.Info( $"Trying to initialize WTDataProvider from MDE: {LanriNorDP}" );
			} else {
				log.Error( $"Error when processing LanriNor.mde: {LanriNorDPTask.Result}" );
			}

			// Started even after a failure, so WTDPTask always completes, with CriticalError from
			// wtdpInitializationFunc in that case.
			WTDPTask.Start();
		}

		/// <summary>
		/// Never throws: every failure, including a missing file, comes back as CriticalError with
		/// its exception.
		/// </summary>
		public static WTXResult<WTDataProvider> InitializeLanriNorDataProvider( string dbPath )
		{
			try {
				if ( !File.Exists( dbPath ) )
					throw new FileNotFoundException( $"The database could not be found for the specified path or in the current directory: {dbPath}", dbPath );

				WaitForAccessLinksActualized( dbPath );
				WTDataProvider wtdp = WTDataProvider.GetInstance( dbPath, null, "", "", false );
				log.Debug( $"MDE exists, underlying datasource = '{wtdp.getLinkSource( "WTData" )}'" );

				return new WTXResult<WTDataProvider>( wtdp );
			} catch ( Exception e ) {
				WTDebug.Exception2Console( e );
				return new WTXResult<WTDataProvider>( CriticalError, exception: e );
			}
		}

		/// <summary>
		/// Waits until the table links of the database have had time to be actualized
		/// after the last change of the database file.
		/// </summary>
		public static void WaitForAccessLinksActualized( string dbPath )
		{
			FileInfo fi = new FileInfo( dbPath );
			// Ticks are 100 ns, so dividing by 10000 gives milliseconds since the last write; a
			// write 2 s ago gives 2000.
			long limit = ( DateTime.Now.Ticks - fi.LastWriteTime.Ticks ) / 10000L;
			log.Trace( $"Database file {dbPath}: last write time={fi.LastWriteTime}, {limit}ms has gone from the last db change" );
			// A write time in the future would give a negative delay; treat it as just written.
			if ( limit < 0L )
			{
				log.Debug( "Warning! Db file write timestamp is corrupted or datetime is incorrect on this workstation!" );
				limit = 0L;
			}
			// Ensures at least 6000 ms after the last write: with limit 2000 it sleeps 4000 ms,
			// and with 6000 or more it does not wait.
			if ( limit < 6000L )
			{
				log.Info( "Waiting {0}ms to actualize table links in '{1}'", 6000L - limit, dbPath );
				Thread.Sleep( (int)( 6000L - limit ) );
			}
		}

		/// <summary>
		/// A missing server comes back as Fail and any other error as CriticalError, so callers can
		/// tell them apart.
		/// </summary>
		public static WTXResult<WTDataProvider> InitializeWTDataProvider( WTDataProvider mde )
		{
			try {
				log.Info( $"Retrieving WTDataProvider from WTData table link of {mde}" );
				WTDataProvider wtdp = mde.GetInstanceForLink( "WTData", null );
				if ( !wtdp.ServerExists ) {
					throw new FileNotFoundException( "Database is not found", wtdp.ServerPath );
				}
				// Waits for the linked table before Version is read below.
				mde.WaitForDataFromLinkedTable( "WTData" );
				var ver = wtdp.Version;
				log.Debug( $"WTDataProvider initialized successfully: {wtdp}, v={ver}" );

				return new WTXResult<WTDataProvider>( wtdp );
			} catch ( FileNotFoundException e ) {
				WTDebug.Exception2Console( e );
				return new WTXResult<WTDataProvider>( Fail, exception: e );
			} catch ( Exception e ) {
				WTDebug.Exception2Console( e );
				return new WTXResult<WTDataProvider>( CriticalError, exception: e );
			}
		}

		public static WTXResult<WTLanguage> InitializeWTLanguage( string wtLangId )
		{
			try {
				WTLanguage lng = WTLanguage.GetInstance( wtLangId );

				return new WTXResult<WTLanguage>( lng );
			} catch ( Exception e ) {
				WTDebug.Exception2Console( e );
				return new WTXResult<WTLanguage>( CriticalError, exception: e );
			}
		}

		public static async Task<WTXResult> RunInParallelAsync( params Func<WTXResult>[] wtxResultTasks )
		{
			// Each function runs on the thread pool; all of them finish before the results are
			// combined, even when some fail.
			var wtxResults = await Task.WhenAll( wtxResultTasks.Select( Task.Run ) );

			return AggregateResults( wtxResults );
		}

		/// <summary>
		/// Result flags are OR-ed together, so any error flag in one result carries into the total;
		/// messages are joined one per line.
		/// </summary>
		public static WTXResult AggregateResults( params WTXResult[] wtxResults )
		{
			var exceptions = (
				from r in wtxResults
				select r.Exception
			).Where( ex => ex != null ).ToList();

			return new WTXResult(
				( from r in wtxResults select r.Result ).Aggregate(  ( r1, r2 ) => r1 | r2  ),
				string.Join( "\n", from r in wtxResults select r.Message ),
				exceptions.Any() ? new AggregateException( exceptions ) : null
			);
		}

		private static readonly Logger log = LogManager.GetLogger( MethodBase.GetCurrentMethod().DeclaringType );


		/// <summary>
		/// Checking that enums EntityContext and SearchContext
		/// have matching values names and values in integrity.
		/// Call it (once) in order to be warned about compatibility issues
		/// between application and its database.
		/// </summary>
		public static bool IsApplicationTypesSafetyOK()
		{
			log.Info( "Checking enum values integrity between EntityContext and SearchContext" );
			var broken = IsEnumsIntegrityOK<EntityContext, SearchContext>().ToList();
			var failCount = broken.Count();
			bool safetyOK = failCount == 0;
			if ( safetyOK )
				log.Info( $"    ...OK" );
			else
				log.Error( $"    ...FAIL! Found {failCount} unmatching value(s): {string.Join( ", ", broken )}" );

			return safetyOK;
		}

		/// <summary>
		/// Check similarity of enum values and exact their names.
		/// Returns the names of the values of the first enum whose value exists in the second enum under another name.
		/// </summary>
		public static IEnumerable<string> IsEnumsIntegrityOK<enumType1, enumType2>( ) where enumType1 : System.Enum where enumType2 : System.Enum
		{
			// Builds a value-to-name map; duplicate underlying values make ToDictionary throw, and
			// non-int enums fail the Cast.
			Dictionary<int, string> GetDict( Type enumType )
			{
				int valuesIndex = 0;
				var valueNames = Enum.GetNames( enumType );
				// valuesIndex relies on GetNames and GetValues returning entries in the same
				// order.
				return ( from value in Enum.GetValues( enumType ).Cast<int>() select value ).ToDictionary( value => value, value => valueNames[valuesIndex++] );
			};

			var enum1Values = GetDict( typeof( enumType1 ) );
			var enum2Values = GetDict( typeof( enumType2 ) );
			// Values missing from the second enum are not reported; only the same value under a
			// different name counts.
			var broken =
				from kv1 in enum1Values
				where enum2Values.TryGetValue( kv1.Key, out var enum2Name2 ) && enum2Name2 != kv1.Value
				select typeof( enumType1 ).Name + "." + kv1.Value;

			return broken.ToList();
		}
	}
}
