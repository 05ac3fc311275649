using UnityEngine;

public class SkillFieldInfo {
}
