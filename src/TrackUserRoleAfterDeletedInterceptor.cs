/*
 * After user-role links are deleted, records one Delete audit event under UserMapRoleService and
 * the entity IdmUserMapRole, keyed by the affected user ids.
 */
using GALREVAN.Framework.Business;
using GALREVAN.Framework.Logging;
using GALREVAN.Framework.Logging.Models.Enums;
using GALREVAN.Identity.Business.Services;

namespace GALREVAN.UserMng.Integrations.LogServiceTracking;

public class TrackUserRoleAfterDeletedInterceptor : IUserRoleAfterDeletedInterceptor
{
    public int Order { get; } = 99;
    private readonly ILoggingService _loggingService;

    public TrackUserRoleAfterDeletedInterceptor(
        ILoggingService loggingService
    )
    {
        _loggingService = loggingService;
    }

    /// <summary>
    /// Because the method is async, a null userIds shows up as a faulted task rather than a
    /// synchronous throw.
    /// </summary>
    public virtual async Task Intercept(System.Guid applicationId, IEnumerable<System.Guid> userIds, string message, RequestUser actor)
    {
        await _loggingService.TrackEventAsync(applicationId, actor, nameof(UserMapRoleService), ActionEvent.Delete, "IdmUserMapRole", string.Join(",", userIds.Select(x => x.ToString())), message);
    }
}
