// Stand-in for the host framework's RequestUser: the trackers only hand it on to the log service.
namespace GALREVAN.Framework.Business;

/// <summary>
/// The user on whose behalf a request runs.
/// </summary>
public class RequestUser
{
}
