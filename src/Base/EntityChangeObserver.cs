using System.Collections.Generic;
using NLog;

namespace GalviDex.Base
{
    /// <summary>
    /// Static state means every subscriber across the process shares one event and one block list.
    /// </summary>
    public static class EntityChangeObserver
    {
        // Event to publish changes to WTChangeHandler methods.
        public static event WTChangeHandler DataChanged;

        /// <summary>
        /// Observers are notified from the caller's thread. The HashSet is not synchronized, so
        /// calls from several threads can corrupt it.
        /// </summary>
        private static readonly Logger log = LogManager.GetLogger(typeof(EntityChangeObserver));

        /// <summary>
        /// Can we send change notification messages
        /// </summary>
        private static HashSet<EntityContext> DisallowedContexts = new HashSet<EntityContext>(30);

        /// <summary>
        /// Set if allowed
        /// </summary>
        /// <param name="entityContext"></param>
        /// <param name="isAllowed"></param>
        public static void SetAllowed(EntityContext entityContext, bool isAllowed)
        {
            // Blocking is not counted, so nested disallow calls are all undone by one allow call,
            // and adding a context twice has no extra effect.
            if (!isAllowed)
                DisallowedContexts.Add(entityContext);
            else
                DisallowedContexts.Remove(entityContext);
        }

        /// <summary>
        /// Returns true if context is allowed
        /// </summary>
        /// <param name="entityContext"></param>
        /// <returns></returns>
        private static bool IsAllowed(EntityContext entityContext)
        {
            return !DisallowedContexts.Contains(entityContext);
        }

        /// <summary>
        /// Notifies all subscribers of context, about data change.
        /// </summary>
        /// <param name="entityContext"></param>
        /// <param name="sender"></param>
        /// <param name="id"></param>
        /// <param name="updateMode"></param>
        /// <param name="entityState"></param>
        public static void NotifyDataChange(EntityContext entityContext, object sender, object id, UpdateMode updateMode = UpdateMode.ById, EntityState entityState = EntityState.Modified)
        {
            // The trace is written even for blocked contexts, so logs show changes whose notices
            // were suppressed.
            log.Trace($"DataChange: {entityContext}:{id}, {updateMode}, entityState={entityState} from {sender}");
            // A blocked notice is dropped, not queued, so subscribers never see it later.
            if (IsAllowed(entityContext))
                DataChanged?.Invoke(entityContext, sender, id, updateMode, entityState);
        }

        /// <summary>
        /// The handler takes the full change details rather than EventArgs, so subscribers can
        /// filter by context and id.
        /// </summary>
        public delegate void WTChangeHandler(EntityContext entityContext, object sender, object id, UpdateMode updateMode, EntityState entityState); //update machine || update all
    }
}
