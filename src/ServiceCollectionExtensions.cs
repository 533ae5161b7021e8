/*
 * Registers the audit-logging interceptors for roles, users, user-role links, user-app links and
 * right-to-role mappings, each against the interceptor interface it implements. One call to
 * RegisterTrackUserActions covers every tracker, and it returns the same collection so that
 * further registrations can be chained.
 */
using GALREVAN.Identity.Business.Services;
using Microsoft.Extensions.DependencyInjection;

namespace GALREVAN.UserMng.Integrations.LogServiceTracking;

public static class ServiceCollectionExtensions
{

    // Track User Actions
    public static IServiceCollection RegisterTrackUserActions(
        this IServiceCollection services)
    {
        // Scoped lifetime gives each request scope its own tracker instance, built with whatever
        // ILoggingService that scope resolves.
        services.AddScoped<IRoleAfterDeletedInterceptor, TrackRoleAfterDeletedInterceptor>();
        services.AddScoped<IRoleAfterSavedInterceptor, TrackRoleAfterSavedInterceptor>();

        services.AddScoped<IUserAfterDeletedInterceptor, TrackUserAfterDeletedInterceptor>();
        services.AddScoped<IUserAfterSavedInterceptor, TrackUserAfterSavedInterceptor>();

        services.AddScoped<IUserRoleAfterSavedInterceptor, TrackUserRoleAfterSavedInterceptor>();
        services.AddScoped<IUserRoleAfterDeletedInterceptor, TrackUserRoleAfterDeletedInterceptor>();

        services.AddScoped<IUserManageAppAfterSavedInterceptor, TrackUserManageAppAfterSavedInterceptor>();
        services.AddScoped<IUserManageAppAfterDeletedInterceptor, TrackUserManageAppAfterDeletedInterceptor>();

        services.AddScoped<IRightMapRoleAfterSavedInterceptor, TrackRightMapRoleAfterSavedInterceptor>();
        services.AddScoped<IRightMapRoleAfterDeletedInterceptor, TrackRightMapRoleAfterDeletedInterceptor>();
        return services;
    }
}
