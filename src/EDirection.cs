/// <summary>
/// Each direction value is a distinct power of two, from None 1 up to Right 64.
/// </summary>
public enum EDirection
{
	None = 1,
	Forward,
	Backward = 4,
	Up = 8,
	Down = 16,
	Left = 32,
	Right = 64
}
