using UnityEngine;

/// <summary>
/// The crystal ball lamp: it turns slowly on its stand and its light breathes.
/// </summary>
public class Crystal : MonoBehaviour
{
    public float turnSpeed = 30.0f;                         //每秒旋转角度
    public float breathTime = 2.0f;                         //明暗一次的时间

    private Renderer rd;

    void Start()
    {
        rd = GetComponent<Renderer>();
    }

    void Update()
    {
        transform.Rotate(0, turnSpeed * Time.deltaTime, 0);
        if (rd != null && rd.material != null)
        {
            // Brightness swings between 0.7 and 1.
            float b = 0.85f + 0.15f * Mathf.Sin(Time.time * 2f * Mathf.PI / breathTime);
            Color c = rd.material.color;
            rd.material.color = new Color(b, b, b, c.a);
        }
    }
}
