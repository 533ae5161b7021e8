/*
 * After user-role links are saved, records one Create audit event under UserMapRoleService and
 * IdmUserMapRole, listing the affected user ids.
 */
using GALREVAN.Framework.Business;
using GALREVAN.Framework.Logging;
using GALREVAN.Framework.Logging.Models.Enums;
using GALREVAN.Identity.Business.Services;

namespace GALREVAN.UserMng.Integrations.LogServiceTracking;

public class TrackUserRoleAfterSavedInterceptor : IUserRoleAfterSavedInterceptor
{
    public int Order { get; } = 99;
    private readonly ILoggingService _loggingService;

    public TrackUserRoleAfterSavedInterceptor(
        ILoggingService loggingService
    )
    {
        _loggingService = loggingService;
    }

    public virtual async Task Intercept(System.Guid applicationId, IEnumerable<System.Guid> userIds, string message, RequestUser actor)
    {
        // The message is passed on as given; unlike the user-saved tracker, this one does not
        // replace a null message with an empty string.
        await _loggingService.TrackEventAsync(applicationId, actor, nameof(UserMapRoleService), ActionEvent.Create, "IdmUserMapRole", string.Join(",", userIds.Select(x => x.ToString())), message);
    }
}
