using UnityEngine;
using System.Collections;

/// <summary>
/// A dog's play with the frisbee: catching it in the mouth, carrying it back, letting it go.
/// IsCatched is true while the dog holds the frisbee; the frisbee clears it when released.
/// </summary>
public class AiAnim : MonoBehaviour
{
    private bool isCatched;

    public bool IsCatched
    {
        get { return isCatched; }
        set { isCatched = value; }
    }

    /// <summary>
    /// The dog catches the frisbee it went for (BaseDogScript.TargetItem): the frisbee hangs from
    /// its mouth, the dog carries it back and drops it after the "goback" clip.
    /// </summary>
    public void CatchFrisbee()
    {
        BaseDogScript dog = GetComponent<BaseDogScript>();
        if (dog == null || dog.TargetItem == null || isCatched)
        {
            return;
        }
        Frisbee frisbee = dog.TargetItem.GetComponent<Frisbee>();
        if (frisbee == null)
        {
            return;
        }
        isCatched = true;
        frisbee.fly = false;
        Transform mouth = dog.MouthCubeTf != null ? dog.MouthCubeTf : transform.Find(PartConstants.PATH_FRISBEE);
        Rigidbody body = frisbee.GetComponent<Rigidbody>();
        body.useGravity = false;
        body.isKinematic = true;
        frisbee.transform.parent = mouth;
        frisbee.transform.localPosition = Vector3.zero;
        AnimationManager.GetInstance(name).PlayTargetAnimation(GetComponent<Animation>(), "goback");
        StartCoroutine(BringBack(frisbee, dog));
    }

    IEnumerator BringBack(Frisbee frisbee, BaseDogScript dog)
    {
        Animation anim = GetComponent<Animation>();
        float len = anim != null ? anim["goback"].length : 1f;
        yield return new WaitForSeconds(len);
        // The player may have grabbed the frisbee from the mouth meanwhile; it is then no longer
        // the dog's to drop.
        if (frisbee != null && isCatched && frisbee.transform.parent != null && frisbee.transform.IsChildOf(transform))
        {
            frisbee.ReleaseAndCheckTask();
        }
        isCatched = false;
        dog.ClearTarget();
        DogMgr.i.DogStand(transform);
    }
}
