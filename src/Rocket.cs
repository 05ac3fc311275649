/*
 * Flies an object upward, then along random waypoints, then returns it to where it started. run
 * builds 19 random points plus a final point 10 above the start. Update then drives a slow rise
 * for stayTime seconds, followed by one waypoint every oneSeconds, and finally restores the start
 * position.
 */
using UnityEngine;

public class Rocket : MonoBehaviour
{
    private bool isRunning = false;


    /// <summary>
    /// Holds nineteen random waypoints, with endPos in the last slot.
    /// </summary>
    private Vector3[] randVectArr = new Vector3[20];

    private Vector3 nowPos = Vector3.zero;
    private Vector3 endPos = Vector3.zero;


    private float runningTime = 0;
    private int stayTime = 4;

    private int nowIdx = 0;

    private int preIdx = -1;

    private float oneSeconds  = 0.2f;


	public void Start()
    {
        nowPos = transform.localPosition;
        endPos = nowPos;
        endPos.y += 10;
	}



    public void run()
    {
        if (isRunning)
        {
            return;
        }


        nowPos = transform.localPosition;
        endPos = nowPos;
        endPos.y += 10;

        int nowX = (Mathf.FloorToInt(nowPos.x));

        int randIndex = 1;

        // The first offset goes left or right at even odds, and the sign then alternates, so the
        // path zigzags around the start x. For example, start x 300 with offsets 120 then 80 gives
        // 180 then 380, each clamped to House.i.actScope.
        if (CommonUtils.GetRandomInt(100) < 50)
        {
            randIndex = -1;
        }

        for (int i = 0; i < randVectArr.Length - 1; ++i)
        {
            int randX = CommonUtils.GetRandomInt(50, 200);

            randX = randX * randIndex;

            randIndex = randIndex * -1;


            randX = randX + nowX;

            if (randX < House.i.actScope[0])
            {
                randX = House.i.actScope[0];
            }
            else if(randX > House.i.actScope[1])
            {
                randX = House.i.actScope[1];
            }


            int randH = CommonUtils.GetRandomInt(10, 80);

            randVectArr[i] = new Vector3(randX, randH, nowPos.z);
        }

        randVectArr[randVectArr.Length - 1] = endPos;


        isRunning = true;
        runningTime = 0;
    }

	// Update is called once per frame
	public void Update ()
    {
        if (!isRunning)
        {
            return;
        }

        Vector3 nowVect = transform.localPosition;


        if (runningTime <= stayTime)
        {
            nowVect.y += 0.02f;
            transform.localPosition = nowVect;
        }
        else
        {

            // The waypoint index comes from elapsed time. It stays at 0 until 4.4 s, then steps
            // once every 0.2 s; when it reaches 23, at about 8.8 s, the run ends.
            nowIdx = Mathf.FloorToInt((runningTime - stayTime - oneSeconds) / oneSeconds);
            if (nowIdx < 0)
            {
                nowIdx = 0;
            }
            if (nowIdx >= (randVectArr.Length + 3))
            {
                isRunning = false;
                transform.localPosition = nowPos;
                return;
            }

            Vector3 toVect = Vector3.zero;

            // Indices 20 to 22 steer back to the start with the rotation reset. Setting preIdx
            // here skips the turn step below.
            if (nowIdx >= randVectArr.Length)
            {
                toVect = nowPos;
                transform.eulerAngles = Vector3.zero;

                preIdx = nowIdx;
            }
            else
            {
                toVect = randVectArr[nowIdx];
            }

            if (preIdx != nowIdx)
            {
                // On each new waypoint the object turns by the angle between its up axis and the
                // direction to the target, with the sign taken from the cross product's z.
                Vector3 subVect = toVect - nowVect;


                Vector3 crossVect = Vector3.Cross(transform.up, subVect.normalized);


                float acg = Vector3.Angle(transform.up, subVect);

                if (crossVect.z < 0)
                {
                    acg = -acg;
                }



                transform.Rotate(transform.forward, acg, Space.Self);
            }

            // Each frame closes deltaTime/0.2 of the remaining gap, so the object eases toward the
            // target.
            transform.Translate((toVect - nowVect) * Time.deltaTime / oneSeconds, Space.World);

            preIdx = nowIdx;
        }

        runningTime += Time.deltaTime;
	}
}
