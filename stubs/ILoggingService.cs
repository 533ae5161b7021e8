// Stand-in for the host framework's log service interface: only the member that the trackers call.
using GALREVAN.Framework.Business;
using GALREVAN.Framework.Logging.Models.Enums;

namespace GALREVAN.Framework.Logging;

/// <summary>
/// Writes audit entries.
/// </summary>
public interface ILoggingService
{
    Task TrackEventAsync(Guid applicationId, RequestUser actor, string serviceName, ActionEvent action, string entityName, string identifier, string message);
}
