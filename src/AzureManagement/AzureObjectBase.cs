/*
 * Polls long-running Azure operations on a BackgroundWorker until none is still "InProgress".
 * AddOperation stores an operation with the proxy and subscription id used for polling, then
 * starts the worker if it is idle. DoWork polls each in-progress operation once a second, marks
 * those running past five minutes as "TimedOut", and reports each result through ReportProgress.
 * ProgressChanged turns these reports into OperationProgress or OperationComplete events based on
 * the operation's status. When a run ends, RunWorkerCompleted calls StartWorker again, so
 * operations added while the worker was busy are still polled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;

namespace Daldevel.AzureManagement
{
    [DataContract]
    public class AzureObjectBase
    {
        private const int PollIntervalInMilliseconds = 1000;
        /// <summary>
        /// Operations whose RunningTime exceeds this are marked "TimedOut" instead of being polled
        /// again.
        /// </summary>
        private readonly TimeSpan fiveMinutes = new TimeSpan(0, 5, 0);
        private string internalSubscriptionId;
        /// <summary>
        /// Null until the first accepted AddOperation; the Operations getter returns an empty array
        /// in that case.
        /// </summary>
        private List<Operation> operations;
        private IServiceManagement serviceManagement;
        private BackgroundWorker worker;

        public delegate void OperationCompleteEventHandler(Operation operation);

        public delegate void OperationProgressEventHandler(Operation operation);

        public event OperationCompleteEventHandler OperationComplete;

        public event OperationProgressEventHandler OperationProgress;

        public AzureObjectBase()
        {
            this.CreateWorker();
        }

        /// <summary>
        /// Returns a copy of the list, so DoWork and StartWorker filter a snapshot rather than the
        /// stored list.
        /// </summary>
        public Operation[] Operations
        {
            get
            {
                if (operations == null)
                {
                    return new Operation[0];
                }

                return operations.ToArray();
            }
        }

        public Operation AddOperation(IServiceManagement proxy, string subscriptionId, Operation operation)
        {
            // An operation with no tracking id cannot be polled, so it is rejected with a null
            // result and not stored.
            if (operation == null || string.IsNullOrEmpty(operation.OperationTrackingId))
            {
                return null;
            }

            if (operations == null)
            {
                operations = new List<Operation>();
            }

            // These overwrite earlier values, so every tracked operation is polled with the most
            // recent proxy and subscription id.
            serviceManagement = proxy;
            internalSubscriptionId = subscriptionId;

            operations.Add(operation);

            this.StartWorker();
            return operation;
        }

        private void CreateWorker()
        {
            if (worker != null)
            {
                return;
            }

            this.worker = new BackgroundWorker();
            this.worker.WorkerReportsProgress = true;
            this.worker.ProgressChanged += this.ProgressChanged;
            this.worker.DoWork += this.DoWork;
            this.worker.RunWorkerCompleted += this.RunWorkerCompleted;
        }

        private void DoWork(object sender, DoWorkEventArgs e)
        {
            while (true)
            {
                // The filter is rerun on each pass, so finished or timed-out operations drop out,
                // and the loop ends once none is in progress.
                Operation[] ops = Operations.Where(o => o.Status == "InProgress").ToArray();

                if (ops.Length == 0)
                {
                    break;
                }

                ops.ForEach(o =>
                    {
                        if (o.RunningTime > fiveMinutes)
                        {
                            o.Status = "TimedOut";
                            worker.ReportProgress(100, o);
                            return;
                        }

                        try
                        {
                            var status = serviceManagement.GetOperationStatus(internalSubscriptionId, o.OperationTrackingId);
                            o.Merge(status);
                        }
                        catch (Exception)
                        {
                            // A failed status call sends no report on this pass; the operation
                            // keeps its status and is polled again after the sleep.
                            return;
                        }

                        // The percentage is only 0 or 100, but ProgressChanged picks the event
                        // from Status, not from this number.
                        worker.ReportProgress(o.Status == "InProgress" ? 0 : 100, o);
                    });

                Thread.Sleep(PollIntervalInMilliseconds);
            }
        }

        private void ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            var operation = e.UserState as Operation;
            if (operation == null)
            {
                return;
            }

            if (operation.Status == "InProgress")
            {
                // Progress
                if (OperationProgress != null)
                {
                    OperationProgress(operation);
                }
            }
            else
            {
                if (OperationComplete != null)
                {
                    OperationComplete(operation);
                }
            }
        }

        private void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // StartWorker returns early while the worker is busy, so operations added during a run
            // are picked up here once it ends.
            this.StartWorker();
        }

        private void StartWorker()
        {
            this.CreateWorker();
            if (worker.IsBusy)
            {
                return;
            }

            Operation[] ops = Operations.Where(o => o.Status == "InProgress").ToArray();

            if (ops.Length > 0 && !worker.IsBusy)
            {
                worker.RunWorkerAsync();
            }
        }
    }
}
