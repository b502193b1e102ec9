/*
 * Watches a horizontal line for balls every frame by raycasting to the right. When type is 1, a
 * ball staying on the line advances a counter every 1.3 s, and a count of 3 calls Player.游戏结束. Any
 * other type only switches the parent Animator between the states "终点线" and "终点2", depending on
 * whether a ball is present.
 */
using UnityEngine;

public class FinishLineChecker : MonoBehaviour
{
    public int type;
    public player Player;

    /// <summary>
    /// Reaches 3 after three 1.3 s ticks with a ball present; preTime starts at 0, so the first
    /// tick can come at once.
    /// </summary>
    public int 计时3秒;
    private float preTime;

    public int 开始计时;
    // Start is called before the first frame update
    void Start()
    {
        开始计时 = 0;
        Player = GameObject.Find("GM").GetComponent<player>();
    }

    // Update is called once per frame
    void Update()
    {

        // A ball anywhere within 100 units to the right counts.
        RaycastHit2D[] ray = Physics2D.RaycastAll(transform.position, Vector3.right, 100);

        int i;
        bool 有球 = false;
        for (i = 0; i < ray.Length; i++)
        {
            if (ray[i].collider.gameObject.tag == "球")
            {
                开始计时 = 1;
                有球 = true;
            }
        }

        if (type == 1)
        {
            if (!有球)
            {
                开始计时 = 0;
            }
        }
        else
        {
            if (有球)
            {
               // Checking the current state first keeps the animation from restarting at time 0 on
               // every frame.
               if( transform.parent.gameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("终点线"))
                {
                    return;
                }
                transform.parent.gameObject.GetComponent<Animator>().Play("终点线", 0, 0f);
            }
            else
            {
                if (transform.parent.gameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("终点2"))
                {
                    return;
                }
                transform.parent.gameObject.GetComponent<Animator>().Play("终点2", 0, 0f);
            }
            return;
        }

        if (开始计时 > 0)
        {
          
            if ( Time.time - preTime >1.3f)
            {
               
                计时3秒++;
                preTime = Time.time;
            }
        }else
        {
            // With no ball, the counter clears at the next 1 s check.
            if(Time.time - preTime > 1)
            {
                if (计时3秒 > 0)
                {
                    计时3秒 = 0;
                }
                preTime = Time.time;
            }

        }


        if (计时3秒 >= 3)
        {
           // This runs on every frame while the count stays at 3 or more.
           Player.游戏结束();
        }


    }
}
