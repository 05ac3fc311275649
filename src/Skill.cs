using UnityEngine;

public class Skill {
}
