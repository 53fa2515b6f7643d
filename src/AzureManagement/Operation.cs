/*
 * Holds a tracked operation's id and status. RunningTime is measured from StartTime, which
 * defaults to the moment the object is created, in UTC. Merge copies only Status.
 */
using System;

namespace Daldevel.AzureManagement
{
    public class Operation
    {
        public string OperationTrackingId { get; set; }

        public string Status { get; set; }

        public DateTime StartTime { get; set; } = DateTime.UtcNow;

        public TimeSpan RunningTime => DateTime.UtcNow - this.StartTime;

        public void Merge(Operation status) => this.Status = status.Status;
    }
}
