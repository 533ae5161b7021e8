// Stand-in for the identity host's user entity: only the members that the trackers read.
namespace GALREVAN.Identity.DB.Entities;

/// <summary>
/// A user of the identity host.
/// </summary>
public class IdmUser
{
    public Guid Id { get; set; }
    public string Name { get; set; }
}
