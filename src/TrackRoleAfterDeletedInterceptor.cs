/*
 * After roles are deleted, records one Delete audit event under RoleService and the entity
 * IdmRole, and lists the role ids as comma-joined Guid strings.
 */
using GALREVAN.Framework.Business;
using GALREVAN.Framework.Logging;
using GALREVAN.Framework.Logging.Models.Enums;
using GALREVAN.Identity.Business.Services;

namespace GALREVAN.UserMng.Integrations.LogServiceTracking;

public class TrackRoleAfterDeletedInterceptor : IRoleAfterDeletedInterceptor
{
    public int Order { get; } = 99;
    private readonly ILoggingService _loggingService;

    public TrackRoleAfterDeletedInterceptor(
        ILoggingService loggingService
    )
    {
        _loggingService = loggingService;
    }

    /// <summary>
    /// This method is not async and returns the logging task directly, so an exception while
    /// building the id string throws from Intercept itself instead of faulting the returned task.
    /// </summary>
    public Task Intercept(System.Guid applicationId, IEnumerable<System.Guid> roleIds, string message, RequestUser actor)
    {
        return _loggingService.TrackEventAsync(applicationId, actor, nameof(RoleService), ActionEvent.Delete, "IdmRole", string.Join(",", roleIds.Select(x => x.ToString())), message);
    }
}
