/*
 * After right-to-role mappings are deleted, records one Delete audit event under
 * RightMapRoleService and the entity IdmRightMapRole, and passes the caller's message through
 * unchanged.
 */
using GALREVAN.Framework.Business;
using GALREVAN.Framework.Logging;
using GALREVAN.Framework.Logging.Models.Enums;
using GALREVAN.Identity.Business.Services;

namespace GALREVAN.UserMng.Integrations.LogServiceTracking;

public class TrackRightMapRoleAfterDeletedInterceptor : IRightMapRoleAfterDeletedInterceptor
{
    public int Order { get; } = 99;
    private readonly ILoggingService _loggingService;

    public TrackRightMapRoleAfterDeletedInterceptor(
        ILoggingService loggingService
    )
    {
        _loggingService = loggingService;
    }

    public virtual async Task Intercept(System.Guid applicationId, IEnumerable<long> ids, string message, RequestUser actor)
    {
        // Ids are joined with commas and no spaces, so ids 3 and 17 become "3,17", and an empty
        // sequence gives an empty string.
        await _loggingService.TrackEventAsync(applicationId, actor, nameof(RightMapRoleService), ActionEvent.Delete, "IdmRightMapRole", string.Join(",", ids.Select(x => x.ToString())), message);
    }
}
