// Stand-ins for the identity host's hook interfaces, which it calls after each save or delete; only
// the members that the trackers implement.
using GALREVAN.Framework.Business;
using GALREVAN.Identity.DB.Entities;

namespace GALREVAN.Identity.Business.Services;

public interface IRoleAfterSavedInterceptor
{
    int Order { get; }
    Task Intercept(Guid applicationId, IEnumerable<Guid> roleIds, string message, RequestUser actor);
}

public interface IRoleAfterDeletedInterceptor
{
    int Order { get; }
    Task Intercept(Guid applicationId, IEnumerable<Guid> roleIds, string message, RequestUser actor);
}

public interface IUserAfterSavedInterceptor
{
    int Order { get; }
    Task Intercept(Guid applicationId, IdmUser updatedUser, string message, RequestUser actor);
    Task Intercept(Guid applicationId, IdmUser oldUser, IdmUser updatedUser, RequestUser actor);
}

public interface IUserAfterDeletedInterceptor
{
    int Order { get; }
    Task Intercept(Guid applicationId, IdmUser deletedUser, RequestUser actor);
    Task Intercept(Guid applicationId, IEnumerable<IdmUser> deletedUsers, RequestUser actor);
}

public interface IUserRoleAfterSavedInterceptor
{
    int Order { get; }
    Task Intercept(Guid applicationId, IEnumerable<Guid> userIds, string message, RequestUser actor);
}

public interface IUserRoleAfterDeletedInterceptor
{
    int Order { get; }
    Task Intercept(Guid applicationId, IEnumerable<Guid> userIds, string message, RequestUser actor);
}

public interface IUserManageAppAfterSavedInterceptor
{
    int Order { get; }
    Task Intercept(Guid applicationId, IEnumerable<Guid> userIds, string message, RequestUser actor);
}

public interface IUserManageAppAfterDeletedInterceptor
{
    int Order { get; }
    Task Intercept(Guid applicationId, IEnumerable<Guid> userIds, string message, RequestUser actor);
}

public interface IRightMapRoleAfterSavedInterceptor
{
    int Order { get; }
    Task Intercept(Guid applicationId, IEnumerable<long> ids, string message, RequestUser actor);
}

public interface IRightMapRoleAfterDeletedInterceptor
{
    int Order { get; }
    Task Intercept(Guid applicationId, IEnumerable<long> ids, string message, RequestUser actor);
}
