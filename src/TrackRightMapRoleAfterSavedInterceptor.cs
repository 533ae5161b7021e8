/*
 * After right-to-role mappings are saved, records one audit event tagged ActionEvent.Create under
 * RightMapRoleService and IdmRightMapRole. It matches the delete tracker except for the event
 * kind.
 */
using GALREVAN.Framework.Business;
using GALREVAN.Framework.Logging;
using GALREVAN.Framework.Logging.Models.Enums;
using GALREVAN.Identity.Business.Services;

namespace GALREVAN.UserMng.Integrations.LogServiceTracking;

public class TrackRightMapRoleAfterSavedInterceptor : IRightMapRoleAfterSavedInterceptor
{
    public int Order { get; } = 99;
    private readonly ILoggingService _loggingService;

    public TrackRightMapRoleAfterSavedInterceptor(
        ILoggingService loggingService
    )
    {
        _loggingService = loggingService;
    }

    public virtual async Task Intercept(System.Guid applicationId, IEnumerable<long> ids, string message, RequestUser actor)
    {
        // One event covers the whole batch, with the ids joined into a single comma-separated
        // string such as "3,17".
        await _loggingService.TrackEventAsync(applicationId, actor, nameof(RightMapRoleService), ActionEvent.Create, "IdmRightMapRole", string.Join(",", ids.Select(x => x.ToString())), message);
    }
}
