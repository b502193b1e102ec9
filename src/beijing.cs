/*
 * Scrolls background sticks. An object with type set acts as a spawner: every 间隔 seconds it
 * creates one 棍子[0] at 左 and one 棍子[1] at 下 and sets their 方向 flags. An object without type moves
 * each fixed step toward (8, 0) when 方向 is true or toward (0, 13.9) otherwise, then destroys
 * itself once past x 7 or y 13.4. Spawned prefabs must carry a beijing component, because the
 * spawner writes 方向 through GetComponent.
 */
using UnityEngine;
/// 棍子背景类
public class beijing : MonoBehaviour
{
    public bool type;
    public bool 方向;
    public Vector2 左;
    public Vector2 下;
    public GameObject[] 棍子;
    public float 间隔;
    public float 移速;
    public float 上一次生成;

    // Use this for initialization
    void Start ()
    {
	
	}

    // Update is called once per frame
    void Update ()
    {
       
	}

    private void FixedUpdate()
    {
        if (type)
        {
            // 上一次生成 records the last spawn time, so a pair appears once the interval has passed.
            if (Time.time - 上一次生成 > 间隔)
            {
                var i = Instantiate(棍子[0]);

                i.transform.position =左;
                i.GetComponent<beijing>().方向 = true;

                var j = Instantiate(棍子[1]);
                j.transform.position = 下;
                上一次生成 = Time.time;

                j.GetComponent<beijing>().方向 = false;
            }
        }
        else
        {
            if (方向)
            {
                // MoveTowards moves at most 移速 per fixed step and is not scaled by time.
                transform.position=Vector2.MoveTowards(transform.position, new Vector2(8, 0), 移速);
            }
            else
            {
                transform.position=Vector2.MoveTowards(transform.position, new Vector2(0, 13.9f), 移速);
            }
            // Both limits lie short of their targets (7 before 8, 13.4 before 13.9), so a stick is
            // destroyed before it reaches its target and stops.
            if (transform.position.x>7)
            {
                Destroy(gameObject);
            }if (transform.position.y > 13.4f)
            {
                Destroy(gameObject);
            }

        }
    }
}
