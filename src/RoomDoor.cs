using UnityEngine;

/// <summary>
/// 大门的功能
/// 1   3D礼物按钮（原来的大门区域）
/// 2   拖动
/// </summary>
public class RoomDoor : MouseGo
{
    /// <summary>
    /// 送礼盒子
    /// </summary>
    public Transform gift;

    public override void MouseDown(Transform tf, Vector3 posi)
    {
        // The door only passes input to House, so it can be dragged like other items.
        House.i.MouseDown(tf, posi);
    }


    public override void MouseUp(Transform tf, Vector3 posi)
    {
        House.i.MouseUp(tf, posi);
    }
}
