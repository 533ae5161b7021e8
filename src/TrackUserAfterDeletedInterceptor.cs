/*
 * After users are deleted, records Delete audit events under UserService and the entity IdmUser.
 * Users are identified by Name rather than Id, and the message is always the fixed text
 * "DeleteUsers". One overload serves a single deleted user and the other serves a batch.
 */
using GALREVAN.Framework.Business;
using GALREVAN.Framework.Logging;
using GALREVAN.Framework.Logging.Models.Enums;
using GALREVAN.Identity.Business.Services;
using GALREVAN.Identity.DB.Entities;

namespace GALREVAN.UserMng.Integrations.LogServiceTracking;

public class TrackUserAfterDeletedInterceptor : IUserAfterDeletedInterceptor
{
    public int Order { get; } = 99;
    private readonly ILoggingService _loggingService;

    public TrackUserAfterDeletedInterceptor(
        ILoggingService loggingService
    )
    {
        _loggingService = loggingService;
    }

    public virtual async Task Intercept(System.Guid applicationId, IdmUser deletedUser, RequestUser actor)
    {
        await _loggingService.TrackEventAsync(applicationId, actor, nameof(UserService), ActionEvent.Delete, "IdmUser", deletedUser.Name, "DeleteUsers");
    }

    /// <summary>
    /// A batch gives one event whose subject is the names joined by commas, so names "a" and "b"
    /// give "a,b", and a null name becomes an empty entry.
    /// </summary>
    public virtual async Task Intercept(System.Guid applicationId, IEnumerable<IdmUser> deletedUsers, RequestUser actor)
    {
        await _loggingService.TrackEventAsync(applicationId, actor, nameof(UserService), ActionEvent.Delete, "IdmUser", string.Join(",", deletedUsers.Select(x => x.Name)), "DeleteUsers");
    }
}
