/*
 * Keeps a spawned particle object alive until its time limit, bout count and effect count have all
 * run out, then invokes the hit callback once. Unless manualDestroy is set, it then destroys the
 * object and lowers the scene's particle counter; other code drives the counts down through
 * UpdateBoutCount and UpdateEffectCount.
 */
using System;
using UnityEngine;

public class particleLifeMgr : MonoBehaviour
{
    //发出这个粒子的球球
    public CatID owner;
    public float liftSeconds = 0.0f;
    public int lifBouts;
    public int effectCount = 0;
    public HitCallBack hitCall;
    public System.Object param;
    public bool manualDestroy = false;
    float curTime;

	//生命周期
	void Start () {

        curTime = 0.0f;
	}

    public void UpdateBoutCount()
    {
        lifBouts--;
    }

    public void UpdateEffectCount()
    {
        effectCount--;
    }

    void Update()
    {
        curTime += Time.deltaTime;
        // All three limits must be reached; a counter still above zero keeps the object alive
        // however long it has run.
        if (curTime >= liftSeconds && lifBouts <= 0 && effectCount <= 0)
        {
            if (manualDestroy)
            {
                if (hitCall != null)
                {
                    if (param != null)
                    {
                        hitCall(param);
                    }
                    else
                    {
                        // In manual mode the callback receives the GameObject itself, and the
                        // object stays alive.
                        hitCall(this.gameObject);
                    }
                    // Clearing the callback stops it firing again on later frames while the object
                    // stays alive.
                    hitCall = null;
                }
            }
            else
            {
                if (hitCall != null)
                {
                    if (param != null)
                    {
                        hitCall(param);
                    }
                    else
                    {
                        hitCall(this.gameObject.transform.localPosition);
                    }
                    hitCall = null;

                }

                DecAlphaAndDestroy();
            }
        }
    }

    void DecAlphaAndDestroy()
    {
        // Lowers the shared particle counter on PvpScene.i before the object is removed.
        PvpScene.i.curParticleNumber--;

        UnityEngine.GameObject.Destroy(this.gameObject);
    }
}
