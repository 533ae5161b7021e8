/*
 * After a user is saved, the overload that takes a message records one Create audit event under
 * UserService, keyed by the user's Id. The overload that also receives the earlier user state logs
 * nothing and completes at once.
 */
using GALREVAN.Framework.Business;
using GALREVAN.Framework.Logging;
using GALREVAN.Framework.Logging.Models.Enums;
using GALREVAN.Identity.Business.Services;
using GALREVAN.Identity.DB.Entities;

namespace GALREVAN.UserMng.Integrations.LogServiceTracking;

public class TrackUserAfterSavedInterceptor : IUserAfterSavedInterceptor
{
    public int Order { get; } = 99;
    private readonly ILoggingService _loggingService;

    public TrackUserAfterSavedInterceptor(
        ILoggingService loggingService
    )
    {
        _loggingService = loggingService;
    }

    public virtual async Task Intercept(System.Guid applicationId, IdmUser updatedUser, string message, RequestUser actor)
    {
        // A null message is replaced by an empty string before it reaches the logging service.
        await _loggingService.TrackEventAsync(applicationId, actor, nameof(UserService), ActionEvent.Create, "IdmUser", updatedUser.Id.ToString(), message ?? "");

    }
    public Task Intercept(System.Guid applicationId, IdmUser oldUser, IdmUser updatedUser, RequestUser actor)
    {
        return Task.CompletedTask;
    }
}
