using UnityEngine;

/// <summary>
/// Sits on one row of the battle bag and holds what the row shows, so the row's buttons
/// (DetailsItem, SkillItem, OtherItem) read it from their parent: an equipment entry with its bag
/// index, a skill, or another bag item.
/// </summary>
public class BagItemEvent : MonoBehaviour {
	// the bag item that carries the equipment
	public BagItem equipment;
	// its index in the bag (the item's idx)
	public int bagIndex;
	public Skill skill;
	// the row's item for the other-items list, or the piece of a worn-gear row
	public object data;
}
