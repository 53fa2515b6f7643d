/*
 * Runs two operations against an in-memory service and prints each progress and completion event.
 * StartOperation(2, "Succeeded") answers InProgress to two status queries, then Succeeded;
 * StartOperation(3, "Failed") answers InProgress three times, then Failed. A third operation has
 * no tracking id, and a message is printed if AddOperation returns null for it.
 */
using System;
using System.Threading;
using Daldevel.AzureManagement.Stubs;

namespace Daldevel.AzureManagement.Examples
{
    public static class Program
    {
        public static void Main()
        {
            var proxy = new ServiceManagementStub();
            var azureObject = new AzureObjectBase();
            // Each OperationComplete handler call signals once, so the Wait at the end returns
            // after two completion events.
            var completed = new CountdownEvent(2);
            azureObject.OperationProgress += o => Console.WriteLine("Progress {0}: {1}", o.OperationTrackingId, o.Status);
            azureObject.OperationComplete += o =>
                {
                    Console.WriteLine("Complete {0}: {1}", o.OperationTrackingId, o.Status);
                    completed.Signal();
                };

            azureObject.AddOperation(proxy, "subscription", proxy.StartOperation(2, "Succeeded"));
            azureObject.AddOperation(proxy, "subscription", proxy.StartOperation(3, "Failed"));
            if (azureObject.AddOperation(proxy, "subscription", new Operation()) == null)
                Console.WriteLine("AddOperation rejected an operation with no tracking id");

            completed.Wait();
        }
    }
}
