/*
 * Checks through the DI container that each hook interface gets exactly one scoped tracker, and
 * that each tracker writes the expected audit entries. Every test gets a fresh provider and scope
 * from the constructor, resolves a tracker with Hook and calls Intercept. It then compares the
 * scope's in-memory log against entries built by Entry. The expectations fix the identifier
 * format: ids joined by commas without spaces, names for user deletes, and the Id for a single
 * user save.
 */
using GALREVAN.Framework.Business;
using GALREVAN.Framework.Logging;
using GALREVAN.Framework.Logging.Models.Enums;
using GALREVAN.Identity.Business.Services;
using GALREVAN.Identity.DB.Entities;
using GALREVAN.UserMng.Integrations.LogServiceTracking;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace GALREVAN.UserMng.Integrations.LogServiceTracking.Tests;

/// <summary>
/// Runs each tracker as the host does: registered by <see cref="ServiceCollectionExtensions.RegisterTrackUserActions"/>
/// and resolved in a scope, with an in-memory log service.
/// </summary>
public class TrackUserActionsTests
{
    /// <summary>
    /// These are static and shared by all tests. xUnit builds a new class instance per test, so
    /// only the provider and scope are fresh each time, and Log.Events starts empty.
    /// </summary>
    private static readonly Guid AppId = Guid.NewGuid();
    private static readonly RequestUser Actor = new();
    private static readonly Guid First = Guid.NewGuid();
    private static readonly Guid Second = Guid.NewGuid();
    /// <summary>
    /// Dave and Erin use First and Second as their Ids, so the expected user identifiers can be
    /// written from those Guids.
    /// </summary>
    private static readonly IdmUser Dave = new() { Id = First, Name = "dave" };
    private static readonly IdmUser Erin = new() { Id = Second, Name = "erin" };

    private readonly ServiceProvider _provider;
    private readonly IServiceScope _scope;

    public TrackUserActionsTests()
    {
        var services = new ServiceCollection();
        // Registered as scoped, so Log reads the one LoggingService of _scope, where the entries
        // of trackers resolved from that scope are expected to land.
        services.AddScoped<ILoggingService, LoggingService>();
        services.RegisterTrackUserActions();
        _provider = services.BuildServiceProvider();
        _scope = _provider.CreateScope();
    }

    // The log service of the scope that the trackers were resolved in.
    private LoggingService Log => (LoggingService)_scope.ServiceProvider.GetRequiredService<ILoggingService>();

    /// <summary>
    /// Resolves from _scope, not from the root provider, so a tracker and Log belong to the same
    /// scope.
    /// </summary>
    private T Hook<T>() => _scope.ServiceProvider.GetRequiredService<T>();

    /// <summary>
    /// AppId and Actor are fixed. RequestUser has no Equals of its own, so record equality compares
    /// Actor by reference, and the very same Actor must be passed to Intercept.
    /// </summary>
    private static TrackedEvent Entry(string service, ActionEvent action, string entity, string identifier, string message) =>
        new(AppId, Actor, service, action, entity, identifier, message);

    [Theory]
    [InlineData(typeof(IRoleAfterSavedInterceptor), typeof(TrackRoleAfterSavedInterceptor))]
    [InlineData(typeof(IRoleAfterDeletedInterceptor), typeof(TrackRoleAfterDeletedInterceptor))]
    [InlineData(typeof(IUserAfterSavedInterceptor), typeof(TrackUserAfterSavedInterceptor))]
    [InlineData(typeof(IUserAfterDeletedInterceptor), typeof(TrackUserAfterDeletedInterceptor))]
    [InlineData(typeof(IUserRoleAfterSavedInterceptor), typeof(TrackUserRoleAfterSavedInterceptor))]
    [InlineData(typeof(IUserRoleAfterDeletedInterceptor), typeof(TrackUserRoleAfterDeletedInterceptor))]
    [InlineData(typeof(IUserManageAppAfterSavedInterceptor), typeof(TrackUserManageAppAfterSavedInterceptor))]
    [InlineData(typeof(IUserManageAppAfterDeletedInterceptor), typeof(TrackUserManageAppAfterDeletedInterceptor))]
    [InlineData(typeof(IRightMapRoleAfterSavedInterceptor), typeof(TrackRightMapRoleAfterSavedInterceptor))]
    [InlineData(typeof(IRightMapRoleAfterDeletedInterceptor), typeof(TrackRightMapRoleAfterDeletedInterceptor))]
    public void Registers_one_scoped_tracker_per_hook(Type hook, Type tracker)
    {
        // Single fails if the hook has zero registrations or several.
        var tracked = Assert.Single(_scope.ServiceProvider.GetServices(hook));
        Assert.IsType(tracker, tracked);
        // Getting the same instance twice within one scope rules out a transient lifetime.
        Assert.Same(tracked, _scope.ServiceProvider.GetService(hook));
        // Getting a different instance in a new scope rules out a singleton, which leaves scoped.
        Assert.NotSame(tracked, _provider.CreateScope().ServiceProvider.GetService(hook));
    }

    [Fact]
    public async Task Audits_role_saves_and_deletes()
    {
        await Hook<IRoleAfterSavedInterceptor>().Intercept(AppId, new[] { First, Second }, "SaveRoles", Actor);
        await Hook<IRoleAfterDeletedInterceptor>().Intercept(AppId, new[] { First }, "DeleteRoles", Actor);

        // Order matters here: xUnit compares Log.Events element by element using record value
        // equality. Two ids give "{First},{Second}", with no space after the comma.
        Assert.Equal(new[]
        {
            Entry("RoleService", ActionEvent.Create, "IdmRole", $"{First},{Second}", "SaveRoles"),
            Entry("RoleService", ActionEvent.Delete, "IdmRole", $"{First}", "DeleteRoles"),
        }, Log.Events);
    }

    [Fact]
    public async Task Audits_user_saves_and_deletes()
    {
        await Hook<IUserAfterSavedInterceptor>().Intercept(AppId, Dave, "SaveUser", Actor);
        await Hook<IUserAfterDeletedInterceptor>().Intercept(AppId, Erin, Actor);
        await Hook<IUserAfterDeletedInterceptor>().Intercept(AppId, new[] { Dave, Erin }, Actor);

        // User deletes are identified by Name, not by Id. The message is "DeleteUsers" because
        // neither delete overload takes a message. Each call gives one entry, so the names dave
        // and erin give "dave,erin".
        Assert.Equal(new[]
        {
            Entry("UserService", ActionEvent.Create, "IdmUser", $"{First}", "SaveUser"),
            Entry("UserService", ActionEvent.Delete, "IdmUser", "erin", "DeleteUsers"),
            Entry("UserService", ActionEvent.Delete, "IdmUser", "dave,erin", "DeleteUsers"),
        }, Log.Events);
    }

    [Fact]
    public async Task User_saved_with_null_message_is_tracked_with_empty_message()
    {
        // The cast selects the string overload; a bare null would be ambiguous with the IdmUser
        // overload.
        await Hook<IUserAfterSavedInterceptor>().Intercept(AppId, Dave, (string)null, Actor);

        // A null message is expected to become "", not null.
        Assert.Equal("", Assert.Single(Log.Events).Message);
    }

    [Fact]
    public async Task User_saved_with_old_and_new_user_tracks_nothing()
    {
        // The overload that takes the old and the new user is expected to write nothing.
        await Hook<IUserAfterSavedInterceptor>().Intercept(AppId, Dave, Erin, Actor);

        Assert.Empty(Log.Events);
    }

    [Fact]
    public async Task Audits_user_role_saves_and_deletes()
    {
        await Hook<IUserRoleAfterSavedInterceptor>().Intercept(AppId, new[] { First, Second }, "AddUsersToRole", Actor);
        await Hook<IUserRoleAfterDeletedInterceptor>().Intercept(AppId, new[] { Second }, "RemoveUsersFromRole", Actor);

        Assert.Equal(new[]
        {
            Entry("UserMapRoleService", ActionEvent.Create, "IdmUserMapRole", $"{First},{Second}", "AddUsersToRole"),
            Entry("UserMapRoleService", ActionEvent.Delete, "IdmUserMapRole", $"{Second}", "RemoveUsersFromRole"),
        }, Log.Events);
    }

    [Fact]
    public async Task Audits_app_management_right_saves_and_deletes()
    {
        await Hook<IUserManageAppAfterSavedInterceptor>().Intercept(AppId, new[] { First, Second }, "GrantManageApp", Actor);
        await Hook<IUserManageAppAfterDeletedInterceptor>().Intercept(AppId, new[] { First }, "RevokeManageApp", Actor);

        // App management rights are expected under the same service and entity names as user-role
        // mappings, so only the message tells them apart.
        Assert.Equal(new[]
        {
            Entry("UserMapRoleService", ActionEvent.Create, "IdmUserMapRole", $"{First},{Second}", "GrantManageApp"),
            Entry("UserMapRoleService", ActionEvent.Delete, "IdmUserMapRole", $"{First}", "RevokeManageApp"),
        }, Log.Events);
    }

    [Fact]
    public async Task Audits_right_role_mapping_saves_and_deletes()
    {
        await Hook<IRightMapRoleAfterSavedInterceptor>().Intercept(AppId, new long[] { 5, 8, 13 }, "MapRights", Actor);
        await Hook<IRightMapRoleAfterDeletedInterceptor>().Intercept(AppId, new long[] { 3, 7, 12 }, "UnmapRights", Actor);

        // The long ids are joined in the given order: 5, 8, 13 gives "5,8,13".
        Assert.Equal(new[]
        {
            Entry("RightMapRoleService", ActionEvent.Create, "IdmRightMapRole", "5,8,13", "MapRights"),
            Entry("RightMapRoleService", ActionEvent.Delete, "IdmRightMapRole", "3,7,12", "UnmapRights"),
        }, Log.Events);
    }

    [Fact]
    public async Task Empty_id_list_still_gives_one_entry_with_empty_identifier()
    {
        await Hook<IRightMapRoleAfterDeletedInterceptor>().Intercept(AppId, Array.Empty<long>(), "UnmapRights", Actor);

        // An empty list still yields one entry, not none, with "" as its identifier.
        Assert.Equal("", Assert.Single(Log.Events).Identifier);
    }
}
