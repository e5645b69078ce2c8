/*
 * Holds player currency and experience in memory and broadcasts each change through MsgDispatcher:
 * gold as "ColdCountChange", jewel as "JewelChange", experience as "ExperienceChange" with current
 * value and threshold, and level as "LevelChange". The Add and Reduce methods return the new total
 * and do not clamp, so a reduction can go below zero.
 */
using UnityEngine;
using MyFramework;

public class UserData : IMsgSender
{
    private string userName;
    private string designation;
    private int currentExperience;
    private int upGradeExperience;
    private int level;
    private int gold;
    private int jewel;
    public UserData()
    {
    }
    public void Init()
    {
    }
    public int AddGold(int amount)
    {
        gold += amount;
        UpdateGold();
        return gold;
    }
    public int ReduceGold(int amount)
    {
        gold -= amount;
        UpdateGold();
        return gold;
    }
    public void UpdateGold()
    {
        MsgDispatcher.SendLogicMsg(this, "ColdCountChange", gold);
    }
    public int AddJewel(int amount)
    {
        jewel += amount;
        UpdateJewel();
        return jewel;
    }
    public int ReduceJewel(int amount)
    {
        jewel -= amount;
        UpdateJewel();
        return jewel;
    }
    public void UpdateJewel()
    {
        MsgDispatcher.SendLogicMsg(this, "JewelChange", jewel);
    }
    public int AddExperience(int amount, out int level)
    {
        currentExperience += amount;
        UpGradeByExperience();
        level = this.level;
        return currentExperience;
    }
    public int AddExperience(int amount)
    {
        currentExperience += amount;
        UpGradeByExperience();
        return currentExperience;
    }
    void UpGradeByExperience()
    {
        // Levels up as long as experience covers the threshold, carrying the remainder each time.
        // With a threshold of 100 and 250 experience, the result is two levels and 50 left, with
        // ExperienceChange sent three times. While upGradeExperience is 0, which nothing here
        // changes, no level-up happens.
        if (upGradeExperience > 0 && currentExperience >= upGradeExperience)
        {
            currentExperience = currentExperience - upGradeExperience;
            level = level + 1;
            ChangeExperience();
            ChangeLevel();
            UpGradeByExperience();
        }
        else
        {
            ChangeExperience();
            return;
        }
    }
    public void ChangeExperience()
    {
        MsgDispatcher.SendLogicMsg(this, "ExperienceChange", currentExperience, upGradeExperience);
    }
    public void ChangeLevel()
    {
        MsgDispatcher.SendLogicMsg(this, "LevelChange", level);
    }
 
    public int GetNeedExperience()
    {
        return 0;
    }
}
