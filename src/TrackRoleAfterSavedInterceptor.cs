/*
 * After roles are saved, records one Create audit event under RoleService and the entity IdmRole,
 * with the caller's message and the comma-joined role ids.
 */
using GALREVAN.Framework.Business;
using GALREVAN.Framework.Logging;
using GALREVAN.Framework.Logging.Models.Enums;
using GALREVAN.Identity.Business.Services;

namespace GALREVAN.UserMng.Integrations.LogServiceTracking;

public class TrackRoleAfterSavedInterceptor : IRoleAfterSavedInterceptor
{
    public int Order { get; } = 99;
    private readonly ILoggingService _loggingService;

    public TrackRoleAfterSavedInterceptor(
        ILoggingService loggingService
    )
    {
        _loggingService = loggingService;
    }

    /// <summary>
    /// Each Guid is written in its default hyphenated form before joining, and the task from
    /// TrackEventAsync is handed back without being awaited here.
    /// </summary>
    public Task Intercept(System.Guid applicationId, IEnumerable<System.Guid> roleIds, string message, RequestUser actor)
    {
        return _loggingService.TrackEventAsync(applicationId, actor, nameof(RoleService), ActionEvent.Create, "IdmRole", string.Join(",", roleIds.Select(x => x.ToString())), message);
    }
}
