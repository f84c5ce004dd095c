/// <summary>
/// Three accuracy grades, numbered from zero: Poor, then Medium, then High.
/// </summary>
public enum Accuracy
{
	Poor = 0,
	Medium,
	High
}
