/*
 * Runs a two-phase check of logistics stock values on BackgroundWorker threads, with state kept in
 * _analysisState. Analyze fetches the part IDs, and a background scan finds the first corrupted
 * part; that part and every later ID are kept in _errorPartIdList. Fix must come after the
 * analysis completes. It rechecks and repairs each listed part in the background and leaves a
 * summary in ResultMessage. The DoWork methods are static and exchange data only through the
 * worker's Argument and Result, while the completion handlers and Done update the shared state.
 * Callers can follow PartsProcessed against PartCount or ErrorPartCount, and Cancel either stops
 * the running worker or ends a finished phase.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using GalviDex.Base;
using GalviDex.Platform.Business.BusinessService;
using GalviDex.Platform.WTEntities;
using GalviDex.Shared.Enums;

namespace GalviDex.Platform.Business.BusinessService
{
    public class LogisticsSetupAnalysisService : BaseBusinessService
    {
        public LogisticsSetupAnalysisService() { }

        private static readonly Logger _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Holds the worker of the phase that is running. Done clears it, so Cancel has nothing to
        /// stop once a phase has ended.
        /// </summary>
        private BackgroundWorker _backgroundWorker;
        /// <summary>
        /// Set from the analysis result. It stays null until an analysis completes without error or
        /// cancellation.
        /// </summary>
        private List<int> _errorPartIdList;
        private LogisticsSetupAnalysisState _analysisState;
        public LogisticsSetupAnalysisState AnalysisState
        {
            get { return _analysisState; }
        }
        /// <summary>
        /// Set only by Cancel while a worker runs. Done reads it to decide whether to reset to
        /// None, and then clears it.
        /// </summary>
        public bool Cancelling { get; private set; }
        public int PartsProcessed { get; private set; }
        public int PartCount { get; private set; }

        /// <summary>
        /// Returns 0 before an analysis has produced a list.
        /// </summary>
        public int ErrorPartCount
        {
            get
            {
                return _errorPartIdList == null
                    ? 0
                    : _errorPartIdList.Count();
            }
        }

        public string ResultMessage { get; private set; }

        /// <summary>
        /// For interrupting background operation.
        /// </summary>
        public void Cancel()
        {
            // Any other state, such as None, leaves nothing to cancel.
            switch (_analysisState)
            {
                default:
                    return;

                case LogisticsSetupAnalysisState.Analysis:
                case LogisticsSetupAnalysisState.Fixing:
                    if (_backgroundWorker != null)
                    {
                        Cancelling = true;
                        // The request only sets CancellationPending. The DoWork loop notices it
                        // before the next part, and the completion handler then calls Done.
                        _backgroundWorker.CancelAsync();
                    }
                    break;

                case LogisticsSetupAnalysisState.AnalysisDone:
                case LogisticsSetupAnalysisState.FixingDone:
                    // A finished phase is ended directly. Cancelling is false here, so Done moves
                    // the state to FixingDone and the list of errors is kept.
                    Done();
                    break;
            }
        }

        /// <summary>
        /// The first phase of the analyze procedure - checking
        /// </summary>
        /// <returns>Number of Parts to be processed.</returns>
        public int Analyze()
        {
            // A new analysis may start from None or from either finished state, but not while a
            // worker is running.
            if (_analysisState == LogisticsSetupAnalysisState.None
                || _analysisState == LogisticsSetupAnalysisState.AnalysisDone
                || _analysisState == LogisticsSetupAnalysisState.FixingDone)
            {
                _analysisState = LogisticsSetupAnalysisState.Analysis;
                ResultMessage = "";
                _log.Info("Starting logistics analyze procedure");
                _errorPartIdList = null;
                PartsProcessed = 0;

                _log.Info("Checking corrupted stock values");
                _log.Info("Retrieving ordered list of PartID of parts involved in Logistics");
                var partIdList = SitePart.GetPartIDs.ToList();
                PartCount = partIdList.Count;
                _log.Info($"                                            ... got {PartCount} items");
                // PartCount is set before the worker starts, so a caller can show PartsProcessed
                // out of PartCount from the start.
                _backgroundWorker = StartNewBackgroundWorker(Analysis, AnalysisDone, partIdList);
            }
            else
            {
                throw new Exception($"Wrong state. Should be 'None' or 'FixingDone', is '{_analysisState.ToString()}'.");
            }

            return PartCount;
        }

        private static void Analysis(object sender, DoWorkEventArgs args)
        {
            var backgroundWorker = (BackgroundWorker)sender;
            var lastPartID = 0;
            var partIDs = args.Argument as List<int>;
            _log.Info("Starting background process of checking stock values for provided partIDs");

            if (partIDs.Count > 0)
            {
                _log.Info($"Checking parts with IDs from {partIDs[0]} to {partIDs[partIDs.Count - 1]}");
            }
            else
            {
                _log.Info("No PartIDs provided, exiting check");
            }

            // The loop stops at the first corrupted part, so the analysis only finds where the
            // repairs must begin and does not list every bad part.
            foreach (var id in partIDs)
            {
                lastPartID = id;

                if (backgroundWorker.CancellationPending)
                {
                    args.Cancel = true;
                    break;
                }

                if (new Part(null, id).AreStockValuesCorrupted(out _))
                {
                    break;
                }

                // After a clean part, lastPartID moves past it. If every part is clean, it ends
                // one above the last ID and the filter below returns an empty list.
                lastPartID += 1;
                backgroundWorker.ReportProgress(0);
            }

            // With IDs ascending, the filter keeps the first corrupted part and every part after
            // it. For example, with IDs [3, 5, 9] and part 5 corrupted: part 3 is clean, so
            // lastPartID becomes 4; at part 5 the loop breaks with lastPartID 5, and the result is
            // [5, 9].
            args.Result = (from partID in partIDs
                           where partID >= lastPartID
                           select partID).ToList();
            _log.Info($"Returning {lastPartID} as last processed PartID (0 means empty array)");
        }

        private void AnalysisDone(object sender, RunWorkerCompletedEventArgs e)
        {
            // On failure the state is left to Done. Cancelling is false on this path, so the state
            // becomes FixingDone.
            if (e.Error != null)
            {
                ResultMessage = e.Error.Message;
                _log.Info($"Check has failed: {ResultMessage}");
                Done();
                return;
            }
            if (e.Cancelled)
            {
                _log.Info("Check has been interrupted by user, cancelling");
                Done();
                return;
            }
            // Worker errors are handled above, so Result holds the IDs still to be fixed.
            _errorPartIdList = e.Result as List<int>;
            _analysisState = LogisticsSetupAnalysisState.AnalysisDone;
        }

        /// <summary>
        /// The second phase of the analysis - fixing.
        /// </summary>
        /// <returns>Number of Parts to be processed.</returns>
        public int Fix()
        {
            if (_analysisState == LogisticsSetupAnalysisState.AnalysisDone)
            {
                PartsProcessed = 0;
                // PartsProcessed is reset before the branch. An empty or missing list skips the
                // worker, and Done moves the state straight to FixingDone.
                if (_errorPartIdList != null && _errorPartIdList.Any())
                {
                    _analysisState = LogisticsSetupAnalysisState.Fixing;
                    _log.Info("Found corrupted stock values, user approved fix, fixing");
                    // ToList gives the worker its own copy of the IDs.
                    _backgroundWorker = StartNewBackgroundWorker(Fix, FixDone, _errorPartIdList.ToList());
                }
                else
                {
                    Done();
                }
            }
            else
            {
                throw new Exception($"Wrong state. Should be 'AnalysisDone', is '{_analysisState.ToString()}'.");
            }

            // The count is read from _errorPartIdList, which Done keeps unless a cancellation
            // reset it.
            return ErrorPartCount;
        }

        private static void Fix(object sender, DoWorkEventArgs args)
        {
            var backgroundWorker = (BackgroundWorker)sender;
            var stockValuesWereFixed = 0;
            _log.Info("Starting background process of fixing stock values for provided partIDs");

            if (args.Argument is List<int> partIDs && partIDs.Any())
            {
                foreach (var id in partIDs)
                {
                    if (backgroundWorker.CancellationPending)
                    {
                        args.Cancel = true;
                        return;
                    }

                    _log.Debug($"Processing PartID={id}");

                    var part = new Part(null, id);
                    // Each part is checked again, so only parts that are still corrupted are
                    // fixed. The out value holds the stock figures rebuilt from history.
                    if (part.AreStockValuesCorrupted(out var realSitePartData))
                    {
                        _log.Debug($"        ...fixing stock values for PartID={id}, with following values from history: "
                            + string.Join(",", realSitePartData.Select(sp => $"({sp.SiteNr}:S={sp.Stock},A={sp.Available})").ToArray()));
                        _log.Debug($"                                                        ...whereas stored values are: "
                            + string.Join(",", part.SiteParts.Select(sp => $"({sp.SiteNr}:S={sp.Stock},A={sp.Available})").ToArray()));

                        part.FixStockValues(realSitePartData);

                        _log.Debug("        ...done");

                        stockValuesWereFixed += 1;
                    }

                    backgroundWorker.ReportProgress(0);
                }

                // The summary reads "fixed(listed)". For example, 2 fixes among 5 listed parts
                // gives "2(5)".
                args.Result = stockValuesWereFixed.ToString() + "(" + partIDs.Count.ToString() + ")";
            }
        }

        private void FixDone(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                // Messages 350 to 352 come from WTLang, and the given English text is the
                // fallback.
                ResultMessage = string.Format(DrabeRel.WTLang.GetMsgSafe(350, "An error has occurred when fixing stock values: {0}"), e.Error.Message);
            }
            else if (e.Cancelled)
            {
                ResultMessage = DrabeRel.WTLang.GetMsgSafe(351, "Fixing stock values has been interrupted by user");
            }
            else
            {
                ResultMessage = string.Format(DrabeRel.WTLang.GetMsgSafe(352, "Check finished, {0} stock values were fixed"), e.Result);
            }
            _log.Info(ResultMessage);
            Done();
        }

        private BackgroundWorker StartNewBackgroundWorker(DoWorkEventHandler workHandler, RunWorkerCompletedEventHandler completedHandler, object argument)
        {
            var backgroundWorker = new BackgroundWorker
            {
                WorkerReportsProgress = true,
                WorkerSupportsCancellation = true
            };
            // Progress is counted in this handler rather than in the static DoWork methods, which
            // cannot reach instance fields. ReportProgress(0) is used only as a signal that one
            // part is done.
            backgroundWorker.ProgressChanged += (s, a) => { PartsProcessed += 1; };
            backgroundWorker.RunWorkerCompleted += completedHandler;
            backgroundWorker.DoWork += workHandler;
            backgroundWorker.RunWorkerAsync(argument);

            return backgroundWorker;
        }

        /// <summary>
        /// Start over again the analysis procedure from the very beginning.
        /// </summary>
        private void Done()
        {
            // Once the worker is cleared, Cancel can no longer reach it. A cancellation resets to
            // None and drops the error list, while every other ending lands in FixingDone.
            _backgroundWorker = null;
            if (Cancelling)
            {
                _analysisState = LogisticsSetupAnalysisState.None;
                _errorPartIdList = null;
            }
            else
            {
                _analysisState = LogisticsSetupAnalysisState.FixingDone;
            }
            Cancelling = false;
        }
    }
}
