using UnityEngine;

/// <summary>
/// One skill slot of a pet: whether it is open yet, and the skill put in it (null when empty).
/// </summary>
public class SkillFieldInfo
{
    public Skill skill;
    public bool isUnLock;

    public SkillFieldInfo(bool isUnLock)
    {
        this.isUnLock = isUnLock;
    }
}
