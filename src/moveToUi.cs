/*
 * A coin popup that waits 延迟时间 seconds after Start, then moves toward 目标位置 in FixedUpdate with
 * rising speed, and destroys itself on arrival.
 */
using TMPro;
using UnityEngine;

public class moveToUi : MonoBehaviour
{
    public Vector2 目标位置;
    public float 移动速度;
    private float 当前速度;
    public float 延迟;
    public float 延迟时间;
    public TextMeshPro[] 数值;

    // Start is called before the first frame update
    void Start()
    {
        延迟 = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        
    }



    void FixedUpdate()
    {
        if (Time.time - 延迟 > 延迟时间)
        {

            transform.position = Vector2.MoveTowards(transform.position, 目标位置, 当前速度);



            if (Vector2.Distance(transform.position, 目标位置) < 0.01f)
            {
                Destroy(gameObject);
            }

            if (当前速度 < 移动速度)
            {
                // 当前速度 starts at 0, so the first step does not move; it reaches 移动速度 after 60
                // physics steps.
                当前速度 += 移动速度 / 60;
            }

        }
    }
}
