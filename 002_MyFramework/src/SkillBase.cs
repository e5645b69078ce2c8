/// <summary>
/// Requires one member of each implementer: a read-write float, DurationTime.
/// </summary>
public interface SkillBase
{
    float DurationTime { get; set; }
}
