/// <summary>
/// Skill ids as the server numbers them; None is no skill. Other numbers come from the server's
/// data (a skill's name texture is battle/Textures/skillName/NUMBER).
/// </summary>
public enum SkillTable { None = 0 }
