/*
 * A merge-game ball that grows to full size, fuses with a touching ball of the same 类型, and can be
 * consumed by special objects tagged "黑洞", "闪电链" or "吞噬". Each ball's phase lives in 合并状态:
 * collision handlers set it on this ball and the other one, and Update then animates by it, by
 * moving, shrinking, spawning the next tier from Player.球, or growing as a black hole. Merges and
 * consumptions add coins through Ui.增加金币, show a coin popup, and play a combo sound from counters
 * kept on Player. Start must find the "GM" and "UI" objects before any collision handler runs.
 */
using UnityEngine;

public class Ball : MonoBehaviour
{
    /// <summary>
    /// Target x scale; while 合并状态 is 0, Update adds 变大量 per second until x reaches it, and the last
    /// step can overshoot slightly.
    /// </summary>
    public float 大小;
    public player Player;
    public int 类型;
    public GameObject[] 爆炸特效;

    public float 移动速度;

    /// <summary>
    /// Per-frame multiplier, not scaled by time; with 0.9, a scale of 1.0 falls below 0.1 after 22
    /// frames (0.9^22 ≈ 0.098), and the ball is then destroyed.
    /// </summary>
    public float 缩小量;
    public float 变大量;
    public float 黑洞量;
    public int 合并状态=0;//0--不变形，1--合并变形，2--产生新球，10--黑洞吞噬
    public Vector2 目标位置;
    /// <summary>
    /// Guard so that state 2 spawns just one next-tier ball, even though it stays in that state for
    /// several frames.
    /// </summary>
    public bool 新球创建;
    public GameUi Ui;
    /// <summary>
    /// While true, this ball ignores collisions and triggers, and special objects with it set do
    /// not consume others.
    /// </summary>
    public bool 等待;

    public GameObject 爆炸金币;

    public float BOOMRADIUS;//爆炸力半径

    public float FORCE;//爆炸力


    // Start is called before the first frame update
    void Start()
    {
        新球创建 = false;
        Player = GameObject.Find("GM").gameObject.GetComponent<player>();
         Ui = GameObject.Find("UI").GetComponent<GameUi>();
        合并状态 = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (合并状态 == 0)
        {
            if (transform.localScale.x < 大小)
            {
                // The two-argument Vector3 sets z to 0.
                gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x + 变大量 * Time.deltaTime, gameObject.transform.localScale.y + 变大量 * Time.deltaTime);
            }
            
        }
        if (合并状态 == 1)
        {

            // 移动速度 is the maximum distance per frame, so the pull speed depends on frame rate.
            transform.position = Vector2.MoveTowards(transform.position, 目标位置, 移动速度);
            if (gameObject.transform.localScale.x > 0)
            {
                gameObject.transform.localScale = gameObject.transform.localScale * 缩小量;

            }
            if (gameObject.transform.localScale.x <= 0.1f)
            {
                Destroy(gameObject);
            }

            // Whichever comes first, shrinking below 0.1 or arriving within 0.01 of the target,
            // ends the ball.
            if (Vector2.Distance(transform.position, 目标位置) < 0.01f)
            {
                Destroy(gameObject);
            }

        } else
        if (合并状态 == 2)
        {

            if (gameObject.transform.localScale.x > 0)
            {
                gameObject.transform.localScale = gameObject.transform.localScale * 缩小量;

            }
            if (gameObject.transform.localScale.x <= 0.1f)
            {
                Destroy(gameObject);
            }
            if (!新球创建)
            {
                新球创建 = true;
                // Only merges of types below 9 reach state 2, so the index is at most 9; the new
                // ball starts at zero scale and grows in state 0.
                var newObj = Instantiate(Player.球[类型 + 1]);
                newObj.transform.position = transform.position;
                newObj.transform.localScale = new Vector3();
                newObj.transform.parent = transform.parent;
            }
        } else
        if (合并状态 == 10)
        {

            // The scale grows in proportion to itself, with a 30° spin each frame, until it
            // reaches 1.5.
            if (gameObject.transform.localScale.x < 1.5f)
            {
                gameObject.transform.localScale = gameObject.transform.localScale +  gameObject.transform.localScale * 黑洞量 * Time.deltaTime;
                gameObject.transform.Rotate(new Vector3(0, 0, 30));

            }
            else
            {
                Destroy(gameObject);
            }
        }

        // This applies in every state.
        if (gameObject.transform.position.y < -8)//掉落地面
        {
            Destroy(gameObject);
        }

    }


    void FixedUpdate()
    {
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (等待) return;

        // Both balls of a pair run this handler; the strict speed comparison lets only the faster
        // one act, so equal speeds merge neither.
        if (collision.gameObject.tag == "球"&& collision.gameObject.GetComponent<Ball>().类型==类型 && collision.gameObject.GetComponent<Ball>().类型<9 && 合并状态==0 && collision.gameObject.GetComponent<Ball>().合并状态 == 0)
        {

            //根据速度决定哪个球为合并球，判定大球，另一个球变小趋向大球
            if ((Mathf.Abs( GetComponent<Rigidbody2D>().velocity.x) + Mathf.Abs(GetComponent<Rigidbody2D>().velocity.y ))>(Mathf.Abs(collision.gameObject.GetComponent<Rigidbody2D>().velocity.x) + Mathf.Abs(collision.gameObject.GetComponent<Rigidbody2D>().velocity.y)))
            {
                // Removing the colliders and bodies of both balls stops further contacts and
                // physics, leaving their motion to Update.
                Destroy(gameObject.GetComponent<CircleCollider2D>());
                Destroy(gameObject.GetComponent<Rigidbody2D>());
                Destroy(collision.gameObject.GetComponent<CircleCollider2D>());
                Destroy(collision.gameObject.GetComponent<Rigidbody2D>());
                目标位置 = collision.gameObject.transform.position;
                合并状态 = 1;
                collision.gameObject.GetComponent<Ball>().合并状态 = 2;
                var des = Instantiate(爆炸特效[类型]);
                des.transform.position = collision.gameObject.transform.position;

                Ui.增加金币(获得金币());
                SoundManager.Instance.PlayEffect(爆炸音效(), 1f);


                if (Player.爆炸模式 > 0)
                {
                    CreateBoom(transform.position);

                }

                爆炸金币显示();
            }
        }else
        if (collision.gameObject.tag == "球" && collision.gameObject.GetComponent<Ball>().类型 == 类型 && collision.gameObject.GetComponent<Ball>().类型 == 9 && 合并状态 == 0 && collision.gameObject.GetComponent<Ball>().合并状态 == 0)
        {
            // Two type-9 balls spawn nothing: both pull toward each other and vanish, each gets an
            // effect, and a blast is always made.
            if ((Mathf.Abs(GetComponent<Rigidbody2D>().velocity.x) + Mathf.Abs(GetComponent<Rigidbody2D>().velocity.y)) > (Mathf.Abs(collision.gameObject.GetComponent<Rigidbody2D>().velocity.x) + Mathf.Abs(collision.gameObject.GetComponent<Rigidbody2D>().velocity.y)))
            {
                Destroy(gameObject.GetComponent<CircleCollider2D>());
                Destroy(gameObject.GetComponent<Rigidbody2D>());
                Destroy(collision.gameObject.GetComponent<CircleCollider2D>());
                Destroy(collision.gameObject.GetComponent<Rigidbody2D>());
                目标位置 = collision.gameObject.transform.position;
                合并状态 = 1;
                collision.gameObject.GetComponent<Ball>().合并状态 = 1;
                collision.gameObject.GetComponent<Ball>().目标位置 = transform.position;

                var des = Instantiate(爆炸特效[类型]);
                des.transform.position = collision.gameObject.transform.position;
                Instantiate(爆炸特效[类型]).transform.position = transform.position;
                
                Ui.增加金币(获得金币());
                SoundManager.Instance.PlayEffect(爆炸音效(), 1f);
                Player.出骰子();

                CreateBoom(transform.position);
                爆炸金币显示();
            }
        }

        // The black hole keeps its collider but loses its body, and enters state 10; this ball's
        // target is its own position, so it only shrinks in place.
        if (collision.gameObject.tag == "黑洞" && collision.gameObject.GetComponent<Ball>().等待==false)
        {
            Destroy(gameObject.GetComponent<CircleCollider2D>());
            Destroy(gameObject.GetComponent<Rigidbody2D>());
           
            目标位置 = gameObject.transform.position;
            合并状态 = 1;

            Destroy(collision.gameObject.GetComponent<Rigidbody2D>());

            collision.gameObject.GetComponent<Ball>().合并状态 = 10;
            Instantiate(爆炸特效[类型]).transform.position = gameObject.transform.position;
            Ui.增加金币(获得金币());
            SoundManager.Instance.PlayEffect(SoundName.黑洞, 1f);
            爆炸金币显示();
        }

        // Both objects are removed; Player.按类型爆炸 receives this ball's 类型.
        if (collision.gameObject.tag == "闪电链" && collision.gameObject.GetComponent<Ball>().等待 == false)
        {
            Destroy(gameObject.GetComponent<CircleCollider2D>());
            Destroy(gameObject.GetComponent<Rigidbody2D>());
            Destroy(collision.gameObject.GetComponent<CircleCollider2D>());
            Destroy(collision.gameObject.GetComponent<Rigidbody2D>());

            目标位置 = gameObject.transform.position;
            合并状态 = 1;
            collision.gameObject.GetComponent<Ball>().合并状态 = 1;

            Instantiate(爆炸特效[类型]).transform.position = gameObject.transform.position;
            Ui.增加金币(获得金币());

            Player.按类型爆炸(类型);
            爆炸金币显示();
        }

    }


    /// <summary>
    /// The same amount is written to both text fields of the popup.
    /// </summary>
    public void 爆炸金币显示()
    {
        var obj = Instantiate(爆炸金币);
        obj.transform.position = transform.position;
        obj.GetComponent<moveToUi>().数值[0].text= (获得金币()).ToString();
        obj.GetComponent<moveToUi>().数值[1].text = (获得金币()).ToString();
    }

    /// <summary>
    /// A pop within 0.5 s of the previous one raises Player.连击, up to 9; otherwise 连击 resets to
    /// this 类型. For example, a type-2 merge plays boom3, and a second one 0.3 s later plays boom4.
    /// </summary>
    private SoundName 爆炸音效()
    {
        if (Time.time - Player.上一次连击<0.5f)
        {
            if (Player.连击 + 1 < 10) Player.连击++;

            Player.上一次连击 = Time.time;

            switch (Player.连击)
            {
                case 0: return SoundName.boom1;
                case 1: return SoundName.boom2;
                case 2: return SoundName.boom3;
                case 3: return SoundName.boom4;
                case 4: return SoundName.boom5;
                case 5: return SoundName.boom6;
                case 6: return SoundName.boom7;
                case 7: return SoundName.boom8;
                case 8: return SoundName.boom9;
                case 9: return SoundName.boom10;
            }
            return SoundName.boom1;
        }
        
        {
            Player.上一次连击 = Time.time;
            Player.连击 = 类型;
            switch (类型)
            {

                case 0: return SoundName.boom1;

                case 1: return SoundName.boom2;


                case 2: return SoundName.boom3;
                    


                case 3: return SoundName.boom4;
                    

                case 4: return SoundName.boom5;
                

                case 5: return SoundName.boom6;
             

                case 6: return SoundName.boom7;
              

                case 7: return SoundName.boom8;
               

                case 8: return SoundName.boom9;
              

                case 9: return SoundName.boom10;

            }
        }
        return SoundName.boom1;
    }


    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (等待) return;


        // Only this ball is consumed; the "吞噬" object is left unchanged.
        if (collision.gameObject.tag == "吞噬" && collision.gameObject.GetComponent<Ball>().等待==false)
        {
            Destroy(gameObject.GetComponent<CircleCollider2D>());
            Destroy(gameObject.GetComponent<Rigidbody2D>());

            目标位置 = gameObject.transform.position;
            合并状态 = 1;

            Instantiate(爆炸特效[类型]).transform.position = gameObject.transform.position;
            
           
            Ui.增加金币(获得金币());
            爆炸金币显示();
            SoundManager.Instance.PlayEffect(SoundName.黑洞, 1f);
        }
    }

    /// <summary>
    /// Type 0 gives 0, and type n from 1 to 9 gives 10^(n-1), so type 9 gives 100,000,000; any
    /// other value gives 0.
    /// </summary>
    public int 获得金币()
    {
        switch (类型)
        {
            case 0:
                return 0;

            case 1:
                return 1;

            case 2:
                return 10;

            case 3:
                return 100;

            case 4:
                return 1000;

            case 5:
                return 10000;

            case 6:
                return 100000;

            case 7:
                return 1000000;

            case 8:
                return 10000000;

            case 9:
                return 100000000;

        }

        return 0;
        
    }

    public void 爆炸()
    {
        Instantiate(爆炸特效[类型]).transform.position = gameObject.transform.position;
    }


    void CreateBoom(Vector3 point)//为了效果好，将刚体的爆炸力写在这
    {
        // Balls that are already merging have lost their Rigidbody2D, so they are not pushed.
        Collider2D[] cols2d = Physics2D.OverlapCircleAll(point, BOOMRADIUS);//获取到爆炸节点的距离中有Collider组件的物体

        foreach (var item in cols2d)
        {
            Rigidbody2D r2d = item.GetComponent<Rigidbody2D>();//获取范围内物体中有刚体的物体
            if (r2d && r2d.gameObject.tag== "球")
            {
                r2d.AddExplosionForce(FORCE, point, BOOMRADIUS, 1.0f, ForceMode2D.Force);//扩展方法添加爆炸效果

            }

        }
    }
}
