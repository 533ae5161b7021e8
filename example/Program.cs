// A short host program that plays the identity host's part, which can't be had here. It registers
// the trackers, calls every hook once as the host would after a save or delete, and prints what was
// tracked.
using GALREVAN.Framework.Business;
using GALREVAN.Framework.Logging;
using GALREVAN.Identity.Business.Services;
using GALREVAN.Identity.DB.Entities;
using GALREVAN.UserMng.Integrations.LogServiceTracking;
using Microsoft.Extensions.DependencyInjection;

// The same instance is registered as a singleton below, so the loop at the end reads every event
// the trackers wrote through ILoggingService.
var log = new LoggingService();
var services = new ServiceCollection();
services.AddSingleton<ILoggingService>(log);
// Adds one tracker per hook interface. The tests expect these trackers to be scoped, which is why
// they are resolved from a scope below.
services.RegisterTrackUserActions();

using var provider = services.BuildServiceProvider();
using var scope = provider.CreateScope();

var applicationId = Guid.NewGuid();
var actor = new RequestUser();
Guid[] roleIds = { Guid.NewGuid(), Guid.NewGuid() };
Guid[] userIds = { Guid.NewGuid(), Guid.NewGuid() };
long[] rightMapRoleIds = { 3, 7, 12 };
var dave = new IdmUser { Id = Guid.NewGuid(), Name = "dave" };
var erin = new IdmUser { Id = Guid.NewGuid(), Name = "erin" };
// Keeps dave's Id under a new name, for the overload that gets both the old and the new user. The
// tests expect that overload to write no entry.
var renamedDave = new IdmUser { Id = dave.Id, Name = "david" };

// Calls all implementations of one hook in their Order, as the host does.
async Task Run<T>(Func<T, int> order, Func<T, Task> intercept)
{
    // GetServices returns every registered implementation of T. OrderBy is stable, so hooks with
    // equal Order keep their registration order.
    foreach (var hook in scope.ServiceProvider.GetServices<T>().OrderBy(order))
        await intercept(hook);
}

// Each Run awaits all its hooks before the next Run starts, so events are logged in the order of
// these calls.
await Run<IRoleAfterSavedInterceptor>(x => x.Order, x => x.Intercept(applicationId, roleIds, "SaveRoles", actor));
await Run<IRoleAfterDeletedInterceptor>(x => x.Order, x => x.Intercept(applicationId, roleIds, "DeleteRoles", actor));
await Run<IUserAfterSavedInterceptor>(x => x.Order, async x =>
{
    await x.Intercept(applicationId, dave, "SaveUser", actor);
    await x.Intercept(applicationId, dave, renamedDave, actor);
});
await Run<IUserAfterDeletedInterceptor>(x => x.Order, async x =>
{
    await x.Intercept(applicationId, dave, actor);
    await x.Intercept(applicationId, new[] { dave, erin }, actor);
});
await Run<IUserRoleAfterSavedInterceptor>(x => x.Order, x => x.Intercept(applicationId, userIds, "AddUsersToRole", actor));
await Run<IUserRoleAfterDeletedInterceptor>(x => x.Order, x => x.Intercept(applicationId, userIds, "RemoveUsersFromRole", actor));
await Run<IUserManageAppAfterSavedInterceptor>(x => x.Order, x => x.Intercept(applicationId, userIds, "GrantManageApp", actor));
await Run<IUserManageAppAfterDeletedInterceptor>(x => x.Order, x => x.Intercept(applicationId, userIds, "RevokeManageApp", actor));
await Run<IRightMapRoleAfterSavedInterceptor>(x => x.Order, x => x.Intercept(applicationId, rightMapRoleIds, "MapRightsToRole", actor));
await Run<IRightMapRoleAfterDeletedInterceptor>(x => x.Order, x => x.Intercept(applicationId, rightMapRoleIds, "UnmapRightsFromRole", actor));

// Events holds the entries in the order TrackEventAsync was called.
foreach (var e in log.Events)
    Console.WriteLine($"{e.ServiceName} {e.Action} {e.EntityName} [{e.Identifier}] {e.Message}");
