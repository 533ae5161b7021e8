// Replacement for the host's log service, which can't be had here: it keeps each event in memory
// instead of sending it on, so the example and the tests can read what was tracked.
using GALREVAN.Framework.Business;
using GALREVAN.Framework.Logging.Models.Enums;

namespace GALREVAN.Framework.Logging;

/// <summary>
/// One audit entry, with all the values it was tracked with.
/// </summary>
public record TrackedEvent(Guid ApplicationId, RequestUser Actor, string ServiceName, ActionEvent Action, string EntityName, string Identifier, string Message);

/// <summary>
/// Keeps every tracked event in <see cref="Events"/>, in arrival order.
/// </summary>
public class LoggingService : ILoggingService
{
    public List<TrackedEvent> Events { get; } = new();

    public Task TrackEventAsync(Guid applicationId, RequestUser actor, string serviceName, ActionEvent action, string entityName, string identifier, string message)
    {
        Events.Add(new TrackedEvent(applicationId, actor, serviceName, action, entityName, identifier, message));
        return Task.CompletedTask;
    }
}
