/*
 * Watches one integer registry value through WMI and raises an event when it changes. A subclass
 * supplies hive, key path and value name; StartWatching subscribes a RegistryValueChangeEvent
 * query only if the value already exists, and each event re-reads the value before raising
 * RegistryValueChanged. WindowReqWatcher creates the value as 0, NotifyEntityUpdated writes an id
 * under a target name, and ReloadForm acts on a nonzero id and then writes 0 back while the
 * watcher is stopped.
 */
using System;
using System.Management;
using System.Reflection;
using Microsoft.Win32;

namespace GalviDex.Base
{
    public abstract class WTRegistryValueWatcher : IDisposable
    {
        private static readonly Logger log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #region organization registry values

        protected abstract string RegistryRoot { get; }

        protected abstract string KeyPath { get; }

        /// <summary>
        /// Null until StartWatching gets past its check; StopWatching, ResetWatchedValue and
        /// Dispose all tolerate that.
        /// </summary>
        private ManagementEventWatcher Watcher = null;

        protected string WatchedValueName;

        public event EventHandler<ValueEventArgs<int>> RegistryValueChanged;

        protected void OnRegistryValueChanged(ValueEventArgs<int> e)
        {
            log.Debug($"{GetType().Name}: Caught value change for: {WatchedValueName}={e.Value}");
            RegistryValueChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Writes only when the value is absent, so an id already stored survives construction.
        /// </summary>
        protected void CreateMissingRegValue(int defaultValue)
        {
            if (!WatchedRegValue.HasValue)
            {
                SetOrCreateRegistryValue(defaultValue);
            }
        }

        /// <summary>
        /// WMI events carry no value, so the current one is read back; if it was deleted meanwhile,
        /// nothing is raised.
        /// </summary>
        private void WatchedValueChanged(object sender, EventArrivedEventArgs e)
        {
            if (WatchedRegValue.HasValue)
            {
                OnRegistryValueChanged(new ValueEventArgs<int>(WatchedRegValue.Value));
            }
        }

        /// <summary>
        /// Backslashes in the key path are doubled because WQL string literals treat backslash as
        /// an escape; e.g. Software\A becomes Software\\A.
        /// </summary>
        protected string WatcherQueryString => $@"SELECT * FROM RegistryValueChangeEvent WHERE Hive='{ RegistryRoot }' AND KeyPath='{ KeyPath.Replace(@"\", @"\\")}' AND ValueName = '{WatchedValueName}'";

        /// <summary>
        /// Null when the key or value is missing; a value stored as a non-integer type makes the
        /// cast throw.
        /// </summary>
        protected int? WatchedRegValue => (int?)Registry.GetValue($"{RegistryRoot}\\{KeyPath}", WatchedValueName, null);
        #endregion

        /// <summary>
        /// Stops first so the 0 is written while no query runs, then restarts the same watcher if
        /// one exists.
        /// </summary>
        protected void ResetWatchedValue()
        {
            StopWatching();
            SetOrCreateRegistryValue(0);
            Watcher?.Start();
        }

        private void SetOrCreateRegistryValue(object value)
        {
            Registry.SetValue($"{RegistryRoot}\\{KeyPath}", WatchedValueName, value);
        }

        /// <summary>
        /// Returns without a watcher when the value is missing, so CreateMissingRegValue has to run
        /// before this for watching to begin.
        /// </summary>
        public void StartWatching()
        {
            if (!WatchedRegValue.HasValue)
            {
                log.Debug($"Registry value '{ RegistryRoot}\\{KeyPath}\\{ WatchedValueName}' not found. Aborting start of watcher.");
                return;
            }
            log.Debug($"Starting watching for changes of the registry value for {WatchedValueName}, current value={WatchedRegValue}");

            var query = new WqlEventQuery(WatcherQueryString);
            // RegistryValueChangeEvent lives in the root\default WMI namespace, so the scope must
            // point there.
            var scope = new ManagementScope(@"ROOT\DEFAULT");
            Watcher = new ManagementEventWatcher(scope, query);
            Watcher.EventArrived += new EventArrivedEventHandler(WatchedValueChanged);
            Watcher.Start();
        }

        /// <summary>
        /// Errors from stopping are swallowed so Dispose and ResetWatchedValue continue past a
        /// failed stop.
        /// </summary>
        protected void StopWatching()
        {
            try
            {
                Watcher?.Stop();
            }
            catch (Exception)
            {
                // ignored
            }
        }

        public void Dispose()
        {
            StopWatching();
            Watcher?.Dispose();
        }
    }

    public class WindowReqWatcher : WTRegistryValueWatcher
    {
        private static readonly Logger log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private static readonly string REGISTRY_KEYPATH = WTConst.WindowReqWatcherUsersRegistryPath;

        private const string REGISTRY_ROOT = "HKEY_USERS";

        private readonly Action<int> activeEntitySetter;
        private readonly Action ShowAndLoadActiveEntity;

        protected override string RegistryRoot => REGISTRY_ROOT;

        protected override string KeyPath => REGISTRY_KEYPATH;

        /// <summary>
        /// NotifyEntityUpdated writes under target.ToString(), so that name must equal
        /// WindowReqValueName for a notification to reach this watcher.
        /// </summary>
        public WindowReqWatcher(string WindowReqValueName, Action FormLoadDelegate, Action<int> activeEntitySetter)
        {
            this.WatchedValueName = WindowReqValueName;
            this.ShowAndLoadActiveEntity = FormLoadDelegate;
            this.activeEntitySetter = activeEntitySetter;

            CreateMissingRegValue(0);
        }

        /// <summary>
        /// An id of 0 is the idle state and is ignored; otherwise the setter gets the id, the form
        /// is loaded, errors are logged but not rethrown, and the value goes back to 0 even when
        /// loading fails.
        /// </summary>
        public void ReloadForm(int id)
        {
            if (id != 0)
            {
                try
                {
                    log.Debug($"Invoking predefined action for {WatchedValueName} by registry value change (id={id})");
                    activeEntitySetter(id);
                    ShowAndLoadActiveEntity?.Invoke();
                }
                catch (Exception e)
                {
                    log.Error($"    ...error while loading {WatchedValueName}(id={id})", e);
                }
                finally
                {
                    ResetWatchedValue();
                }
            }
        }

        /// <summary>
        /// Static so a request can be posted without a watcher instance; e.g. target X with id 42
        /// sets value X=42 under the watched key, which a watcher named X then reports.
        /// </summary>
        public static void NotifyEntityUpdated(WindowReqWatcherTargets target, int id)
        {
            Registry.SetValue($@"{REGISTRY_ROOT}\{REGISTRY_KEYPATH}", $"{target.ToString()}", id);
        }

        /// <summary>
        /// Covers a request stored before watching began, for which no WMI event arrives: a nonzero
        /// current value raises the event once.
        /// </summary>
        public void FireRegistryValueChangedIfValueIsSet()
        {
            int? value = WatchedRegValue;
            if (value is int id && id != 0)
            {
                log.Debug($"Found window open request for: {WatchedValueName}({value}), firing ValueChanged event");
                OnRegistryValueChanged(new ValueEventArgs<int>(id));
            }
        }
    }
}
