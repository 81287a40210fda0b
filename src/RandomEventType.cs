/// <summary>
/// Declares no named members, so any value of it is a cast integer.
/// </summary>
public enum RandomEventType
{
}
