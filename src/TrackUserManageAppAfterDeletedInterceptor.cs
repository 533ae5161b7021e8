/*
 * After user-app links are deleted, records one Delete audit event. It uses the same service name,
 * UserMapRoleService, and entity, IdmUserMapRole, as the user-role delete tracker, so events from
 * the two cannot be told apart by those fields.
 */
using GALREVAN.Framework.Business;
using GALREVAN.Framework.Logging;
using GALREVAN.Framework.Logging.Models.Enums;
using GALREVAN.Identity.Business.Services;

namespace GALREVAN.UserMng.Integrations.LogServiceTracking;

public class TrackUserManageAppAfterDeletedInterceptor : IUserManageAppAfterDeletedInterceptor
{
    public int Order { get; } = 99;
    private readonly ILoggingService _loggingService;

    public TrackUserManageAppAfterDeletedInterceptor(
        ILoggingService loggingService
    )
    {
        _loggingService = loggingService;
    }

    public virtual async Task Intercept(System.Guid applicationId, IEnumerable<System.Guid> userIds, string message, RequestUser actor)
    {
        // The subject is the comma-joined user ids, so an empty list gives an empty subject
        // string.
        await _loggingService.TrackEventAsync(applicationId, actor, nameof(UserMapRoleService), ActionEvent.Delete, "IdmUserMapRole", string.Join(",", userIds.Select(x => x.ToString())), message);
    }
}
