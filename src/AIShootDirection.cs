/// <summary>
/// Four shooting directions, numbered from zero: Right, then Left, Forward and Backward.
/// </summary>
public enum AIShootDirection
{
	Right = 0,
	Left,
	Forward,
	Backward
}
