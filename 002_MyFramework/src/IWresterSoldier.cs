/// <summary>
/// Declares no members; any class can implement it with no code.
/// </summary>
public interface IWresterSoldier
{
}
