using System;

namespace Daldevel.AzureManagement
{
    public class Operation
    {
        public Operation()
        {
            this.StartTime = DateTime.UtcNow;
        }

        public string OperationTrackingId { get; set; }

        public string Status { get; set; }

        public DateTime StartTime { get; set; }

        public TimeSpan RunningTime
        {
            get { return DateTime.UtcNow - this.StartTime; }
        }

        public void Merge(Operation status)
        {
            this.Status = status.Status;
        }
    }
}
