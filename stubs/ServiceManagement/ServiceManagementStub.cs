// Stand-in for the Azure service management proxy.
using System;
using System.Collections.Generic;

namespace Daldevel.AzureManagement.Stubs
{
    public class ServiceManagementStub : IServiceManagement
    {
        private readonly Dictionary<string, Func<string>> statuses = new Dictionary<string, Func<string>>();

        public Operation StartOperation(int queries, string finalStatus)
        {
            var id = Guid.NewGuid().ToString();
            lock (this.statuses)
                this.statuses[id] = () => queries-- > 0 ? "InProgress" : finalStatus;

            return new Operation { OperationTrackingId = id, Status = "InProgress" };
        }

        /// <summary>
        /// subscriptionId is ignored here, while the Azure service looks operations up per
        /// subscription.
        /// </summary>
        public Operation GetOperationStatus(string subscriptionId, string operationTrackingId)
        {
            lock (this.statuses)
                return new Operation { Status = this.statuses[operationTrackingId]() };
        }
    }
}
