/// <summary>
/// A candy dropped by the shaken Christmas tree (ItemFactory.DropItem): the candy/star pick-up,
/// RigItem, under the name the tree uses.
/// </summary>
public class Sweet : RigItem
{
}
