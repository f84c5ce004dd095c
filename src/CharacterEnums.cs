/// <summary>
/// Character state enum.
/// </summary>
public enum CharacterState
{
	Idle        = 0,
	Walking     = 1,
	Trotting    = 2,
	Running     = 3,
	Jumping     = 4,
}

/// <summary>
/// Movement transfer on jump.
/// </summary>
public enum MovementTransferOnJump
{
	None        = 0,
	InitTransfer= 1,
	PermaTransfer = 2,
	PermaLocked = 3,
}
