// Stand-ins for the identity host's services: the trackers only name them through nameof.
namespace GALREVAN.Identity.Business.Services;

public class RoleService
{
}

public class UserService
{
}

public class UserMapRoleService
{
}

public class RightMapRoleService
{
}
