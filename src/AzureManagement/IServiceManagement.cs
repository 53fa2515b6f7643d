/*
 * Looks up an operation's current status by subscription and tracking id.
 */
namespace Daldevel.AzureManagement
{
    public interface IServiceManagement
    {
        Operation GetOperationStatus(string subscriptionId, string operationTrackingId);
    }
}
