/*
 * Plays a randomly chosen particle effect on a firework item and then drives the end of the show.
 * PlayFireWork picks one of two prefab arrays with equal odds and attaches a random prefab one
 * unit above the item. It then starts a coroutine that freezes the item, waits, stops emission and
 * sends the watching dogs back to standing. The coroutine then silences the sound loop and finally
 * has the FireWork report its use and destroy itself. The single manager instance is kept across
 * scene loads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class FireWorkMgr : MonoBehaviour
{
    public GameObject[] simpleParticles;
    public GameObject[] normalParticles;
    private static FireWorkMgr _i;
    public static FireWorkMgr i
    {
        get
        {
            // The getter only instantiates the manager prefab under Global; _i is assigned by the
            // new object's Awake, not here.
            if (_i == null)
            {
                var prefab = Store.i.GetRes<GameObject>("ItemRes/firework/FireWorkMgr");
                var go = Tool.Inst(prefab);
                if (go != null) go.transform.parent = Global.i.transform;
            }
            return _i;
        }
    }

    void Awake()
    {
        _i = this;
        DontDestroyOnLoad(gameObject);
    }

    public void PlayFireWork(Transform tf)
    {
        // The integer overload excludes the upper bound, so ran is 0 or 1 and exactly one branch
        // runs.
        var ran = UnityEngine.Random.Range(0, 2);
        if (ran == 0) PlaySimpleParticle(tf);
        if (ran == 1) PlayNormalParticle(tf);
    }

    void PlaySimpleParticle(Transform tf)
    {
        var ran = UnityEngine.Random.Range(0, simpleParticles.Length);
        if (simpleParticles[ran] != null)
        {
            var go = Tool.Inst(simpleParticles[ran]);
            if (go != null)
            {
                go.transform.parent = tf;
                go.transform.localPosition = new Vector3(0, 1, 0);
                // Simple effects play for 5 seconds before winding down, normal ones for 10.
                StartCoroutine(WaitAndDestroyParticle(tf, 5, go));
            }
        }
    }

    void PlayNormalParticle(Transform tf)
    {
        var ran = UnityEngine.Random.Range(0, normalParticles.Length);
        if (normalParticles[ran] != null)
        {
            var go = Tool.Inst(normalParticles[ran]);
            if (go != null)
            {
                go.transform.parent = tf;
                go.transform.localPosition = new Vector3(0, 1, 0);
                StartCoroutine(WaitAndDestroyParticle(tf, 10, go));
            }
        }
    }

    IEnumerator WaitAndDestroyParticle(Transform tf, float delay, GameObject obj)
    {
        // Disabling the colliders and making the body kinematic keeps the item from falling or
        // being hit while the effect plays.
        if (tf.GetComponent<BoxCollider>() != null) tf.GetComponent<BoxCollider>().enabled = false;
        if (tf.GetComponent<MeshCollider>() != null) tf.GetComponent<MeshCollider>().enabled = false;
        if (tf.GetComponent<Rigidbody>() != null) tf.GetComponent<Rigidbody>().isKinematic = true;
        yield return new WaitForSeconds(delay);

        if (obj.GetComponent<ParticleSystem>() != null)
        {
            obj.GetComponent<ParticleSystem>().enableEmission = false;
        }

        foreach (Transform viewTf in DogMgr.i.AllDogs.Values)
        {
            if (!DataFactory.GetData<GameData>(viewTf.name).IsSick)
            {
                AnimationManager.GetInstance(viewTf.name).PlayTargetAnimation(viewTf.GetComponent<Animation>(), "stand");
            }
        }

        yield return new WaitForSeconds(1);
        if (obj.GetComponent<FireWorkSound>() != null)
        {
            obj.GetComponent<FireWorkSound>().SetAudio(false);
        }
        yield return new WaitForSeconds(2);

        // The particle object is a child of tf, so destroying the firework's GameObject in
        // SendUseMsg removes it as well.
        FireWork fw = tf.GetComponent<FireWork>();
        if (fw != null)
        {
            fw.SendUseMsg();
        }
    }
}
