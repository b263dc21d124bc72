/// <summary>
/// Declares an enumeration whose only named member, RESET, is zero.
/// </summary>
public enum ObjectType
{
	RESET = 0,
}
