// Stand-in for the Azure service management proxy, which calls a server that commands other
// machines and is not rebuilt here. An operation started on it answers "InProgress" to each status
// query until it has been asked the number of times it was started with, then its final status.
using System;
using System.Collections.Generic;

namespace Daldevel.AzureManagement.Stubs
{
    public class ServiceManagementStub : IServiceManagement
    {
        private readonly Dictionary<string, int> queriesLeft = new Dictionary<string, int>();
        private readonly Dictionary<string, string> finalStatuses = new Dictionary<string, string>();

        public Operation StartOperation(int queries, string finalStatus)
        {
            var operation = new Operation { OperationTrackingId = Guid.NewGuid().ToString(), Status = "InProgress" };
            lock (this.queriesLeft)
            {
                this.queriesLeft[operation.OperationTrackingId] = queries;
                this.finalStatuses[operation.OperationTrackingId] = finalStatus;
            }

            return operation;
        }

        public Operation GetOperationStatus(string subscriptionId, string operationTrackingId)
        {
            lock (this.queriesLeft)
            {
                var left = this.queriesLeft[operationTrackingId]--;
                var status = left > 0 ? "InProgress" : this.finalStatuses[operationTrackingId];
                return new Operation { OperationTrackingId = operationTrackingId, Status = status };
            }
        }
    }
}
