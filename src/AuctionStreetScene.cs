using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The auction street scene: the passer-by dogs walking through it and the walking pace they take
/// from it. While the street itself scrolls (isUpdDog), passers keep their own speed; otherwise
/// they drift by the street's dogSpeed.
/// </summary>
public class AuctionStreetScene : MonoBehaviour
{
    public static AuctionStreetScene i;

    public float dogSpeed;                                  //街道当前速度
    public float dogMaxSpeed;                               //最大值速度
    public float dogMinSpeed;                               //最小值速度
    public float dogSpeedLen;                               //速度值差值
    public bool isUpdDog;
    public LinkedList<ParkDog> passers;                     //过客信息

    public void Awake()
    {
        if (Global.i != null)
        {
            transform.parent = Global.i.transform;
        }
        i = this;
        // Same pace band as the street of houses: 54..180.
        dogMaxSpeed = 180.0f;
        dogMinSpeed = 0.3f * dogMaxSpeed;
        dogSpeedLen = dogMaxSpeed - dogMinSpeed;
        passers = new LinkedList<ParkDog>();
    }

    public void Update()
    {
        // A passer leaving the street removes itself from the list, so the walk goes over a copy.
        foreach (ParkDog psr in new List<ParkDog>(passers))
        {
            psr.Update();
        }
        isUpdDog = false;
    }

    /// <summary>
    /// Places the dog in the middle of the street at z = 40, facing along dir (-1 or 1).
    /// </summary>
    public void InitDog(Transform dog, int dir)
    {
        dog.position = new Vector3(transform.position.x, transform.position.y, 40);
        dog.eulerAngles = 90 * dir * Vector3.up;
        dog.localScale = new Vector3(0.8f, 0.8f, 0.8f);
    }

    /// <summary>
    /// Sets the dog's walk animation pace from |speed|: 54 gives 0, 180 gives 1.
    /// </summary>
    public void DogGoFreq(BaseDogScript model, float speed)
    {
        if (model != null)
        {
            speed = Mathf.Abs(speed) - dogMinSpeed;
            model.ParkGo(speed / dogSpeedLen);
        }
    }

    public void OnDestroy()
    {
        foreach (ParkDog psr in new List<ParkDog>(passers))
        {
            psr.Gc();
        }
        passers.Clear();
        if (i == this)
        {
            i = null;
        }
    }
}
