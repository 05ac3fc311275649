using UnityEngine;

/// <summary>
/// A battle skill a pet has learned.
/// </summary>
public class Skill
{
    public SkillTable id;

    public Skill(SkillTable id)
    {
        this.id = id;
    }
}
