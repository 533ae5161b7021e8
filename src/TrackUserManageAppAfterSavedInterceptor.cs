/*
 * After user-app links are saved, records one Create audit event under UserMapRoleService and the
 * entity IdmUserMapRole, with the caller's message.
 */
using GALREVAN.Framework.Business;
using GALREVAN.Framework.Logging;
using GALREVAN.Framework.Logging.Models.Enums;
using GALREVAN.Identity.Business.Services;

namespace GALREVAN.UserMng.Integrations.LogServiceTracking;

public class TrackUserManageAppAfterSavedInterceptor : IUserManageAppAfterSavedInterceptor
{
    public int Order { get; } = 99;
    private readonly ILoggingService _loggingService;

    public TrackUserManageAppAfterSavedInterceptor(
        ILoggingService loggingService
    )
    {
        _loggingService = loggingService;
    }

    public virtual async Task Intercept(System.Guid applicationId, IEnumerable<System.Guid> userIds, string message, RequestUser actor)
    {
        // The user ids, not link ids, form the logged subject, comma-joined in the order the
        // sequence yields them.
        await _loggingService.TrackEventAsync(applicationId, actor, nameof(UserMapRoleService), ActionEvent.Create, "IdmUserMapRole", string.Join(",", userIds.Select(x => x.ToString())), message);
    }
}
