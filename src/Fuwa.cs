using UnityEngine;
using System.Collections;

/// <summary>
/// The lucky doll decoration: touched, it runs a little round, a hop with a full turn, and comes
/// back to where it stood.
/// </summary>
public class Fuwa : MonoBehaviour
{
    public float runTime = 1.0f;                            //一圈的时间
    public float hopHeight = 10.0f;                         //跳起的高度

    private bool isRun;

    public void run()
    {
        if (isRun)
        {
            return;
        }
        StartCoroutine(Run());
    }

    IEnumerator Run()
    {
        isRun = true;
        Vector3 startPos = transform.localPosition;
        Vector3 startAngles = transform.localEulerAngles;
        float t = 0;
        while (t < runTime)
        {
            t += Time.deltaTime;
            float per = Mathf.Clamp01(t / runTime);
            // Height follows half a sine wave, so it leaves and lands at the start height.
            transform.localPosition = startPos + Vector3.up * hopHeight * Mathf.Sin(per * Mathf.PI);
            transform.localEulerAngles = startAngles + Vector3.up * 360f * per;
            yield return null;
        }
        transform.localPosition = startPos;
        transform.localEulerAngles = startAngles;
        isRun = false;
    }
}
