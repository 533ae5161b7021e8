// Stand-in for the host framework's ActionEvent: only the values that the trackers record.
namespace GALREVAN.Framework.Logging.Models.Enums;

/// <summary>
/// The kind of change an audit entry records.
/// </summary>
public enum ActionEvent
{
    Create,
    Delete
}
