/*
 * Checks the events AzureObjectBase raises while it follows operations on a ServiceManagementStub.
 * xUnit creates a new instance for each test, so the proxy, the object and the event queue start
 * fresh every time. The handlers push "Progress" or "Complete" plus the status into a blocking
 * queue. NextEvent waits up to ten seconds for each event and returns null if none arrives.
 */
using System;
using System.Collections.Concurrent;
using Daldevel.AzureManagement;
using Daldevel.AzureManagement.Stubs;
using Xunit;

namespace Daldevel.Tests
{
    public class AzureObjectBaseTests
    {
        private readonly ServiceManagementStub proxy = new ServiceManagementStub();
        private readonly AzureObjectBase azureObject = new AzureObjectBase();
        private readonly BlockingCollection<string> events = new BlockingCollection<string>();

        public AzureObjectBaseTests()
        {
            this.azureObject.OperationProgress += o => this.events.Add("Progress " + o.Status);
            this.azureObject.OperationComplete += o => this.events.Add("Complete " + o.Status);
        }

        private string NextEvent()
        {
            this.events.TryTake(out var next, 10000);
            return next;
        }

        [Fact]
        public void PollsAnOperationUntilDoneAndRejectsOneWithoutTrackingId()
        {
            // An operation without a tracking id must give null and leave Operations empty.
            Assert.Null(this.azureObject.AddOperation(this.proxy, "subscription", new Operation()));
            Assert.Empty(this.azureObject.Operations);
            // The stub has no entry for "lost", so querying it would throw KeyNotFoundException.
            // The assertions below expect only the next operation's events.
            this.azureObject.AddOperation(this.proxy, "subscription", new Operation { OperationTrackingId = "lost", Status = "InProgress", StartTime = DateTime.UtcNow.AddSeconds(-295) });
            // With queries set to 1, the stub answers InProgress once and then Failed, which gives
            // one progress event and then completion.
            this.azureObject.AddOperation(this.proxy, "subscription", this.proxy.StartOperation(1, "Failed"));
            Assert.Equal("Progress InProgress", this.NextEvent());
            Assert.Equal("Complete Failed", this.NextEvent());
        }

        [Fact]
        public void TimesOutAfterFiveMinutesWithoutAskingTheProxy()
        {
            var operation = this.proxy.StartOperation(0, "Succeeded");
            // Six minutes back is past five minutes. The stub would answer Succeeded to the first
            // query, so a TimedOut status cannot come from it.
            operation.StartTime = DateTime.UtcNow.AddMinutes(-6);
            this.azureObject.AddOperation(this.proxy, "subscription", operation);
            Assert.Equal("Complete TimedOut", this.NextEvent());
        }
    }
}
