/// <summary>
/// Declares no members, so a class implementing it gains only the type.
/// </summary>
public interface IBaseUI
{
}
