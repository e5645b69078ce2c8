using UnityEngine;

public interface SkillBase
{
    int Type { get; set; }
    float DurationTime { get; set; }
    float CDtime { get; set; }
    AppData.Skill skillInfo { get; set; }
    void ShowSkill(AppData.Skill skill);
    void SkillPlay(GameObject go);
}
