/// <summary>
/// An empty interface: implementing it adds no members, only the type.
/// </summary>
public interface ILongRangeSoldier
{
}
