/*
 * Shows a touchable object whose texture swaps while pressed. Releasing it restores the texture
 * and opens a confirmation dialog, whose confirm callback sends data's sId and idx to the server.
 */
using System;
using UnityEngine;

public class Shalou : ItemBase
{
    public BagItem data;
    public Shalou()
        : base()
    {

    }
    public override void AwakeFunc()
    {
        base.AwakeFunc();

        SetTexture("other/fbx/Textures/shalou");
    }

    public override void FingerTouchBegin(FingerTouch evt)
    {
        base.FingerTouchBegin(evt);

        SetTexture("other/fbx/Textures/shalou2");
    }

    public void SetAlpha(float alpha)
    {
        // Renderer.material gives this renderer its own material instance, so the alpha change
        // does not reach other objects sharing the material.
        GetComponent<Renderer>().material.color = new Color(1, 1, 1, alpha);
    }

    public void SetTexture(string path)
    {
        GetComponent<Renderer>().material.mainTexture = Store.i.GetRes<Texture>(path);
    }

    public override void FingerTouchEnd(FingerTouch evt)
    {
        base.FingerTouchEnd(evt);

        SetTexture("other/fbx/Textures/shalou");

        MsgConfirmUI.i.Alert(true, CollectNow, null, "10255", new string[] { "2" });
    }

    private void CollectNow(System.Object param)
    {
        GameUtils.SendMsg("st", "6", new object[] { "i", data.sId, "idx", data.idx });
    }
}
