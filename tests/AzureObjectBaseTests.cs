using System;
using System.Collections.Generic;
using System.Threading;
using Daldevel.AzureManagement;
using Daldevel.AzureManagement.Stubs;
using Xunit;

namespace Daldevel.Tests
{
    public class AzureObjectBaseTests
    {
        private readonly ServiceManagementStub proxy = new ServiceManagementStub();
        private readonly AzureObjectBase azureObject = new AzureObjectBase();
        private readonly List<string> progress = new List<string>();
        private readonly ManualResetEventSlim completed = new ManualResetEventSlim();
        private Operation completedOperation;

        public AzureObjectBaseTests()
        {
            this.azureObject.OperationProgress += o => this.progress.Add(o.Status);
            this.azureObject.OperationComplete += o =>
                {
                    this.completedOperation = o;
                    this.completed.Set();
                };
        }

        [Fact]
        public void PollsThroughTheProxyUntilTheOperationIsDone()
        {
            var operation = this.proxy.StartOperation(2, "Failed");

            Assert.Same(operation, this.azureObject.AddOperation(this.proxy, "subscription", operation));
            Assert.True(this.completed.Wait(10000));
            Assert.Equal(new[] { "InProgress", "InProgress" }, this.progress);
            Assert.Same(operation, this.completedOperation);
            Assert.Equal("Failed", operation.Status);
        }

        [Fact]
        public void RejectsAnOperationWithoutTrackingId()
        {
            Assert.Null(this.azureObject.AddOperation(this.proxy, "subscription", new Operation { Status = "InProgress" }));
            Assert.Empty(this.azureObject.Operations);
        }

        [Fact]
        public void TimesOutAnOperationRunningOverFiveMinutesWithoutAskingTheProxy()
        {
            // The stub would answer "Succeeded" at the first query.
            var operation = this.proxy.StartOperation(0, "Succeeded");
            operation.StartTime = DateTime.UtcNow.AddMinutes(-6);

            this.azureObject.AddOperation(this.proxy, "subscription", operation);

            Assert.True(this.completed.Wait(10000));
            Assert.Equal("TimedOut", this.completedOperation.Status);
            Assert.Empty(this.progress);
        }
    }
}
