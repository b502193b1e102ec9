/*
 * Runs one round of a ball-dropping game: it spawns a held ball at the top, lets the pointer slide
 * it sideways, and releases it into physics on button-up. A state number steps the round through
 * play, a timed clear-out of every remaining ball, the settlement screen, and a countdown that
 * reloads the scene. Coins are kept in 金币 at five times the shown amount, and 获取金币真值 divides them
 * back for every display and threshold. On save the total is split into two PlayerPrefs ints.
 * Payouts build a spoken-amount queue through 语音播报 and 计算值, which Update then plays one clip at a
 * time. Shop purchases spend coins to swap the next spawn for an item prefab, and a 32-character
 * code can grant coin or ad rewards.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class player : MonoBehaviour
{
    public float 等待时间;
    public float 播报等待时间;

    //0游戏中 1等待结算 2结算 3暂停
    public long 最高金币;
    /// <summary>
    /// Stored at five times the real amount: payouts add value*5, purchases subtract cost*5, and
    /// 获取金币真值 divides by 5.
    /// </summary>
    public long 金币;
    /// <summary>
    /// Update also uses 4 for the countdown after coins are collected. State 1 clears one ball
    /// every 0.1 s, and state 2 lasts a single frame before moving to 3.
    /// </summary>
    public int 游戏状态 = 0;

    public float 特效大小;
    public GameObject 出现特效;
    /// <summary>
    /// Set true by UI操作 only once the preview icon has grown back to full scale; 操作 will not spawn
    /// a new ball before then.
    /// </summary>
    public bool 冷却时间;
    public GameObject [] 球;
    public float 持续位置;
    public GameObject 主体;
    public GameUi mui;
    public GameObject 等待球;
    public GameObject 球数量;
    public GameObject 等待球obj;
    public float 等待球变大;
    Vector2[] 等待球位置;
    /// <summary>
    /// Values 0–4 index 球 for ordinary balls; 10–12 index 道具 after subtracting 10, and are set only
    /// by the purchase methods.
    /// </summary>
    int 当前随机类型;
    bool 已出现球;
    GameObject 出现球;
    public GameObject 结算;
    public GameObject 结算金币;
    public float 开始下一局;

    public GameObject 开场动画;
    public GameObject 称号动画;
    public Vector3 道具消耗;
    public Sprite[] 道具图;
    public GameObject[] 道具;
    float 上一次爆炸;
    public long 道具增长;
    public Text[] 道具显示;
    public Vector3 道具使用次数;
    public GameObject [] 勾;
    public GameObject 任务栏;
    public GameObject 最高分;

    /// <summary>
    /// Index into 语音表, counted down from the last entry to -1 during playback. In state 4 it is set
    /// to 1000 after the countdown has been shortened, so the shortening runs only once.
    /// </summary>
    int 语音播报次序;
    List<SoundName> 语音表;
    bool   开始播报语音了;
    float 上次播报时间;
    public float 播报间隔时间;

    public GameObject [] 粒子系统;

    public int 广告开关;
    public int 连击;
    public float 上一次连击;
    public Vector2 广告次数;

    public int 爆炸模式;

    public Text 爆炸t;

    public GameObject 骰子;

    public Text 激活码;

    void Awake() {
        SoundManager.Instance.Init ();
    }

    // Start is called before the first frame update
    void Start()
    {

        if (Screen.height >= 1920) {
            // Camera size grows linearly above 1920 px of height; e.g. a height of 2340 gives 9.55
            // + 420*0.0022645*2 ≈ 11.45.
            GameObject.Find("Main Camera").GetComponent<Camera>().orthographicSize = 9.55f+((Screen.height-1920)*0.0022645f*2);
        }
        开始播报语音了 = false;
        语音播报次序 = 0;
        游戏状态 = 0;
        mui = GameObject.Find("UI").GetComponent<GameUi>();
        // The first purchase of each item costs 100 (x black hole, y lightning, z devour); later
        // prices scale with 道具增长.
        道具消耗 = new Vector3(100,100,100);
        道具使用次数 = new Vector3(0,0,0);
        等待球位置 = new Vector2[2];
        等待球位置[0].x = 108f;
        等待球位置[1].x = 6f;
        当前随机类型 = 0;
        // Rolls the first ball type and sets the preview icon to zero scale, so UI操作 holds the
        // cooldown until it regrows.
        初始化球();
        已出现球 = false;
        等待时间 = Time.time;
        广告次数 = new Vector2(0,0);
        // Reads with +=, adding the saved parts onto the fields' current values.
        读取金币();
        开场动画.GetComponent<Animator>().Play("开场", 0, 0f);
        // The int overload of Random.Range excludes its max, so this picks index 0 or 1.
        粒子系统[UnityEngine.Random.Range(0,2)].SetActive(true);
        GameObject.Find("广告").GetComponent<Example>().PreloadAd();
        TDGAMission.OnBegin("游戏开始");
    }

    /// <summary>
    /// Clears every idle ball (合并状态 0) of the given type, but skips the ball still held at the top
    /// (等待). It credits each ball's coins and sets 合并状态 to 1, so no other pass processes that ball
    /// again. The sound plays once after the loop, even if nothing matched.
    /// </summary>
    public void 按类型爆炸(int type) {
        foreach (Transform items in 主体.transform)
        {
            if(items.gameObject.GetComponent<Ball>().合并状态 == 0)
            {
                if(items.gameObject.GetComponent<Ball>().类型 == type) {
                    if(items.gameObject.GetComponent<Ball>().等待) {
                        continue;
                    }
                    上一次爆炸 = Time.time;
                    items.gameObject.GetComponent<Ball>().目标位置 = items.position;
                    items.gameObject.GetComponent<Ball>().合并状态 = 1;
                    items.gameObject.GetComponent<Ball>().Ui.增加金币(items.gameObject.GetComponent<Ball>().获得金币());
                    items.gameObject.GetComponent<Ball>().爆炸();
                    items.gameObject.GetComponent<Ball>().爆炸金币显示();
                }
            }
        }
        SoundManager.Instance.PlayEffect (SoundName.闪电, 1f);
    }

    void Update()
    {

        // 等待时间 is set in Start, so Update does nothing for the first 1.2 s.
        if(Time.time - 等待时间 < 1.2f) {
            return;
        }
        AnimatorStateInfo asi = 称号动画.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
        if (!asi.IsName("称号"))
        {
            称号动画.GetComponent<Animator>().Play("称号",0,0f);
        }
            // Thresholds are checked in ascending order, so the last one passed sets the title;
            // e.g. a real total of 50,000,000 passes the first three and ends on "千万富翁！".
            if(获取金币真值() > 10000) {
                称号动画.transform.Find("1").GetComponent<Text>().text = "万元户！";
            }
            if(获取金币真值() > 1000000) {
                称号动画.transform.Find("1").GetComponent<Text>().text = "百万富翁！";
            }
            if(获取金币真值() > 10000000) {
                称号动画.transform.Find("1").GetComponent<Text>().text = "千万富翁！";
            }
            if(获取金币真值() > 100000000) {
                称号动画.transform.Find("1").GetComponent<Text>().text = "一个小目标！";
            }
            if(获取金币真值() > 1000000000) {
                称号动画.transform.Find("1").GetComponent<Text>().text = "对钱不感兴趣！";
            }
            if(获取金币真值() > 10000000000) {
                称号动画.transform.Find("1").GetComponent<Text>().text = "富可敌国！";
            }
            if(获取金币真值() > 100000000000) {
                称号动画.transform.Find("1").GetComponent<Text>().text = "一人之下！";
            }

        // Playback starts 1.2 s after 开始播放语音 and then plays one entry every 播报间隔时间 seconds. It
        // walks 语音表 from the end because the queue is built lowest digit first.
        if(开始播报语音了) {
            if(Time.time - 播报等待时间 > 1.2f) {
                if(Time.time - 上次播报时间 > 播报间隔时间) {
            // The post-decrement plays the current entry and then moves down one; reaching -1
            // means the whole queue has played.
            SoundManager.Instance.PlayEffect (语音表[语音播报次序--], 1f);
                    if (语音播报次序 == -1) {
                        语音表.Clear();
                        开始播报语音了 = false;
                    }
                    上次播报时间 = Time.time;
                }
            }
        }

        // Clears at most one idle ball per 0.1 s tick, in child order. The state moves to 2 only
        // once 主体 has no children left.
        if (游戏状态 == 1) {
            if(Time.time - 上一次爆炸 > 0.1f) {
            foreach (Transform items in 主体.transform)
            {
                if(items.gameObject.GetComponent<Ball>().合并状态 == 0)
                {
                    上一次爆炸 = Time.time;
                    items.gameObject.GetComponent<Ball>().目标位置 = items.position;
                    items.gameObject.GetComponent<Ball>().合并状态 = 1;
                    items.gameObject.GetComponent<Ball>().Ui.增加金币(items.gameObject.GetComponent<Ball>().获得金币());
                    items.gameObject.GetComponent<Ball>().爆炸();
                    
                    SoundManager.Instance.PlayEffect (SoundName.黑洞, 1f);
                    items.gameObject.GetComponent<Ball>().爆炸金币显示();
                    break;
                }
            }
            if(主体.transform.childCount == 0) {
                游戏状态 = 2;
            }
            }
        }

        // The state moves to 3 at once, so the settlement animation, sound and voice queue are set
        // up only once. The queue only plays later, when a collect method calls 开始播放语音.
        if(游戏状态 == 2) {
            游戏状态 = 3;
            结算.GetComponent<Animator>().Play("结算", 0, 0f);
            SoundManager.Instance.PlayEffect (SoundName.结束, 1f);
            同步结算金币(false);
            语音播报(mui.金币);
            if(mui.金币 > 最高金币) {
                最高金币 = mui.金币;
            }
        }

        if (游戏状态 == 3) {
            return;
        }

        // Five seconds after collecting, the exit animation starts (only if it isn't already
        // playing), and at six seconds the active scene reloads.
        if (游戏状态 == 4)
        {
            if(Time.time - 开始下一局 > 5) {
                if (!开场动画.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("退场"))
                {
                    开场动画.GetComponent<Animator>().Play("退场", 0, 0f);
                }
            }

        if(Time.time - 开始下一局 > 6) {
        TDGAMission.OnCompleted("游戏结束");
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
        if(语音播报次序 == -1) {
                // Since the new start time is start − (5 − elapsed), the elapsed time becomes
                // exactly 5 whenever the voice finishes. For example, finishing at 2 s moves the
                // start back 3 s, so the exit plays on the next frame and the reload follows one
                // second later.
                开始下一局 -= 6 - (Time.time - 开始下一局)-1;
            语音播报次序 = 1000;
        }
            return;
        }

        // State 1 lands here, so only state 0 reaches input handling.
        if (游戏状态 >= 1) {
            return;
        }

        操作();
        UI操作();
    }

    /// <summary>
    /// Splits the value into groups of four digits and queues only the highest nonzero group, with
    /// its unit word, after the final 元. For example, 3,050,000 gives 万级 305, queued as [元, 万, 5,
    /// 0, 百, 3], and played backward as 三百零五万元. A value of 0 queues only 元.
    /// </summary>
    public void 语音播报(long 值) {
        if(语音表 != null) {
            语音表.Clear();
        }
        语音表 = new List<SoundName>();
        // For example, 1,234,567,890 gives 个级 7890, 万数 123456, 万级 3456 and 亿级 12.
        long 个级 = 值 % 10000;
        long 万数 = (值 - 个级)/10000;
        long 万级 = 万数 % 10000;
        long 亿级 = 万数 / 10000 % 10000;

        语音表.Add(SoundName.语音元);
        if(亿级 > 0) {
            语音表.Add(SoundName.语音亿);
            计算值(亿级);
            return;
        }
        if(万级 > 0) {
            语音表.Add(SoundName.语音万);
            计算值(万级);
            return;
        }
        
        if(个级 > 0) {
            计算值(个级);
            return;
        }
    }

        /// <summary>
        /// Builds a reversed copy by adding characters from last to first; an empty string gives an
        /// empty result.
        /// </summary>
        public string ReverseA(string text)

    {

        char[] s = text.ToCharArray();

        string tmp = string.Empty;

        for (int i = s.Length - 1; i > -1; i--)

        {

            tmp += s[i].ToString();

        }

        return tmp;

    }
    /// <summary>
    /// Works through the digits lowest first and queues each place word before its digit, so the
    /// reversed playback says the digit and then the place. A run of zeros adds one 语音0, and only
    /// if a nonzero digit was seen below it, so trailing zeros stay silent. For example, 1005
    /// queues [5, 0, 千, 1], which plays as 一千零五, while 300 queues [百, 3].
    /// </summary>
    private void 计算值(long 值) {
        bool 还没有读0 = true;
        long 数字 = 0;
        int 数位 = 0;
        bool 不插入 = false;
        while (值!=0) {
            if(数位 == 1 && 值 % 10 != 0) {
            语音表.Add(SoundName.语音十);
            }
            if(数位 == 2 && 值 % 10 != 0) {
            语音表.Add(SoundName.语音百);
            }
            if(数位 == 3 && 值 % 10 != 0) {
            语音表.Add(SoundName.语音千);
            }
            if(值 == 0) {
                return;
            }
            if(值 %10!=0) {
                数字 = (值 % 10);
                if(还没有读0) {
                    还没有读0 = false;
                    不插入 = false;
                }
            }else {
                if((值 != 0)&&(还没有读0 == false)) {
                    语音表.Add(SoundName.语音0);
                    还没有读0 = true;
                    不插入 = true;
                } else {
                    不插入 = true;
                }
            }


            if(不插入 == false) {
                语音表.Add(获取语音值 ((int)数字));
            }
            数位++;

            值 = 值 / 10;
        }
        数位 = 0;

    }
    /// <summary>
    /// Digits 1–9 map to their clips; 0 and any other value give 语音0.
    /// </summary>
    private SoundName 获取语音值(int type) {
        switch(type) {
            case 1:
            return SoundName.语音1;
            case 2:
            return SoundName.语音2;
            case 3:
            return SoundName.语音3;
            case 4:
            return SoundName.语音4;
            case 5:
            return SoundName.语音5;
            case 6:
            return SoundName.语音6;
            case 7:
            return SoundName.语音7;
            case 8:
            return SoundName.语音8;
            case 9:
            return SoundName.语音9;
            case 0:
            default:
            return SoundName.语音0;
        }
    }

    /// <summary>
    /// With 三倍 set, mui.金币 is tripled in place, so every later read sees the tripled amount. The
    /// display cuts to whole units, e.g. 123,456 shows "12 万元".
    /// </summary>
    public void 同步结算金币(bool 三倍 = false) {
        if(三倍) {
            mui.金币 *= 3;
        }
        if(mui.金币 >= 100000000) {
                mui.结算金币.text = (mui.金币/100000000).ToString() + " 亿元";
            }else if(mui.金币 >= 10000) {
                mui.结算金币.text = (mui.金币/10000).ToString() + " 万元";
            }else {
                mui.结算金币.text = (mui.金币).ToString() + " 元";
            }
    }

    public void 打开任务栏() {
        SoundManager.Instance.PlayEffect(SoundName.划过, 1f);
        任务栏.GetComponent<Animator>().Play("任务出现", 0, 0f);
        同步勾勾();
    }
    public void 关闭任务栏() {

        SoundManager.Instance.PlayEffect(SoundName.划过, 1f);
        任务栏.GetComponent<Animator>().Play("任务退出", 0, 0f);

    }

    /// <summary>
    /// Uses the same thresholds as the titles in Update; ticks are only switched on here, never
    /// off.
    /// </summary>
    public void 同步勾勾() {
        
            if(获取金币真值() > 10000) {
                勾[0].SetActive(true);
            }
            if(获取金币真值() > 1000000) {
                勾[1].SetActive(true);
            }
            if(获取金币真值() > 10000000) {
                勾[2].SetActive(true);
            }
            if(获取金币真值() > 100000000) {
                勾[3].SetActive(true);
            }
            if(获取金币真值() > 1000000000) {
                勾[4].SetActive(true);
            }
            if(获取金币真值() > 10000000000) {
                勾[5].SetActive(true);
            }
            if(获取金币真值() > 100000000000) {
                勾[6].SetActive(true);
            }
    }

    /// <summary>
    /// Must follow 语音播报, since it reads 语音表.Count to start from the last entry.
    /// </summary>
    public void 开始播放语音() {
            开始播报语音了 = true;
            SoundManager.Instance.PlayEffect(SoundName.语音头, 1f);
            语音播报次序 = 语音表.Count-1;
            播报等待时间 = Time.time;
    }

    /// <summary>
    /// The state-4 guard allows one collection per round. An interstitial is shown 60% of the time
    /// (Range 0–9999 below 6000) unless 广告开关 holds the value set by reward 73. It plays the voice
    /// queue built when the round entered state 2.
    /// </summary>
    public void 获取金币() {
        //普通金币

        if(游戏状态 == 4) {
            return;
        }
        if(广告开关 != 4876315) {
            if(UnityEngine.Random.Range(0,10000) < 6000) {
                GameObject.Find("广告").GetComponent<Example>().Show插屏广告();
            }
        }
        开始下一局 = Time.time;
        游戏状态 = 4;

        GameObject 结算金币obj = Instantiate(结算金币);
        结算金币obj.transform.parent = mui.transform.Find("Canvas").transform;
        结算金币obj.transform.localPosition = new Vector3(-126.6f,82.4f);
        结算金币obj.transform.localScale = new Vector3(1,1,1);
        // The round's amount is added ×5 to match the stored scale.
        金币 += mui.金币*5;
        保存金币();
        同步金币();
        开始播放语音();
        SoundManager.Instance.PlayEffect (SoundName.到账, 1f);
        TDGAVirtualCurrency.OnReward(mui.金币, "普通金币");

    }

    /// <summary>
    /// Unlike the collect methods, this neither checks nor changes the game state.
    /// </summary>
    public void 增加金币(long size) {
        语音播报(size);
        金币 += size*5;
            保存金币();
            同步金币();
            开始播放语音();
            SoundManager.Instance.PlayEffect (SoundName.到账, 1f);
    }

    //3倍金币
    public void 获取3倍金币()
	{
		GameObject.Find("广告").GetComponent<Example>().ShowAd(false);

	}

    public void 获取3倍金币回调() {
        // The voice queue is built from the tripled amount before the state guard, so it is
        // rebuilt even when the guard returns.
        语音播报(mui.金币*3);
        if(游戏状态 == 4) {
            return;
        }
        
        // Triples mui.金币 so that the add below and the reward report both use the tripled value.
        同步结算金币(true);
        开始下一局 = Time.time;
        游戏状态 = 4;

        GameObject 结算金币obj = Instantiate(结算金币);
        结算金币obj.transform.parent = mui.transform.Find("Canvas").transform;
        结算金币obj.transform.localPosition = new Vector3(-126.6f,82.4f);
        金币 += mui.金币*5;
        保存金币();
        同步金币();
        开始播放语音();
        SoundManager.Instance.PlayEffect (SoundName.到账, 1f);
        TDGAVirtualCurrency.OnReward(mui.金币,"3倍金币");
    }

    /// <summary>
    /// Rebuilds each total as high part × 100,000,000 plus low part; e.g. goldr 3 and goldl
    /// 25,000,000 give 325,000,000 stored, which is 65,000,000 real.
    /// </summary>
    public void 读取金币() {
        金币 += PlayerPrefs.GetInt("goldr") * 100000000L;
        金币 += PlayerPrefs.GetInt("goldl");
        最高金币 += PlayerPrefs.GetInt("goldtopr") * 100000000L;
        最高金币 += PlayerPrefs.GetInt("goldtopl");
        广告开关 += PlayerPrefs.GetInt("g");
        广告次数.x += PlayerPrefs.GetInt("x");
        广告次数.y += PlayerPrefs.GetInt("y");
        爆炸模式 = PlayerPrefs.GetInt("boom");
        // 道具增长 is the real coin total at load time, capped at 500,000,000; it is not recalculated
        // later.
        if(金币/5 > 500000000) {
            道具增长 = 500000000;
        }else {
            道具增长 = 金币/5;
        }
        if(最高金币 >= 100000000) {
            最高分.GetComponent<Text>().text = "最高 " + (最高金币 / 100000000).ToString() + " 亿元";
        }else if(最高金币 >= 10000) {
            最高分.GetComponent<Text>().text = "最高 " + (最高金币 / 10000).ToString() + " 万元";
        }else {
            最高分.GetComponent<Text>().text = "最高 " + 最高金币 + "元";
        }
        同步金币();
        
    }

    /// <summary>
    /// For example, a real 123,456,789 shows "1 亿" and "余 2345 万".
    /// </summary>
    public void 同步金币() {

            if(获取金币真值() >= 100000000) {
                mui.金币t.text = (获取金币真值()/100000000).ToString()  + " 亿";
                mui.小值t.text = "余 " + ((获取金币真值()%100000000)/10000).ToString() + " 万";
            }else if(获取金币真值() >= 10000) {
                mui.金币t.text = (获取金币真值()/10000).ToString() + " 万";
                mui.小值t.text = "余 " + (获取金币真值()%10000).ToString();
            }else {
            mui.金币t.text = (获取金币真值()).ToString();
            mui.小值t.text = "";
            }

            if(获取黑洞球消耗() >= 100000000) {
                道具显示[0].text = (获取黑洞球消耗()/100000000).ToString() + " 亿元";
            }else if(获取黑洞球消耗() >= 10000) {
                道具显示[0].text = (获取黑洞球消耗()/10000).ToString() + " 万元";
            }else {
                道具显示[0].text = (获取黑洞球消耗()).ToString() + " 元";
            }

            if(获取闪电球消耗() >= 100000000) {
                道具显示[1].text = (获取闪电球消耗()/100000000).ToString() + " 亿元";
            }else if(获取闪电球消耗() >= 10000) {
                道具显示[1].text = (获取闪电球消耗()/10000).ToString() + " 万元";
            }else {
                道具显示[1].text = (获取闪电球消耗()).ToString() + " 元";
            }

            if(获取吞噬球消耗() >= 100000000) {
                道具显示[2].text = (获取吞噬球消耗()/100000000).ToString() + " 亿元";
            }else if(获取吞噬球消耗() >= 10000) {
                道具显示[2].text = (获取吞噬球消耗()/10000).ToString() + " 万元";
            }else {
                道具显示[2].text = (获取吞噬球消耗()).ToString() + " 元";
            }
        
        同步爆炸();
    }

    public long 获取金币真值() {
            return 金币/5;
    }

    /// <summary>
    /// Each total is split by 100,000,000 so that both parts fit an int; e.g. 12,345,678,901 saves
    /// 123 and 45,678,901.
    /// </summary>
    public void 保存金币() {
        PlayerPrefs.SetInt("goldtopr", (int)(最高金币 / 100000000));
        PlayerPrefs.SetInt("goldtopl", (int)(最高金币 % 100000000));
        PlayerPrefs.SetInt("goldr", (int)(金币 / 100000000));
        PlayerPrefs.SetInt("goldl", (int)(金币 % 100000000));
        PlayerPrefs.SetInt("g", 广告开关);
        PlayerPrefs.SetInt("x", (int)广告次数.x);
        PlayerPrefs.SetInt("y", (int)广告次数.y);
        PlayerPrefs.SetInt("boom", 爆炸模式);
    }

    /// <summary>
    /// Acts only from state 0, so repeated calls do not restart the clear-out.
    /// </summary>
    public void 游戏结束() {
        if(游戏状态 == 0) {
            游戏状态 = 1;
            停止游戏();
        }
    }
    /// <summary>
    /// Removing colliders and rigidbodies leaves the remaining balls fixed in place while state 1
    /// clears them.
    /// </summary>
    public void 停止游戏() {
        //停止

        foreach (Transform items in 主体.transform) {
            Destroy(items.gameObject.GetComponent<CircleCollider2D>());
            Destroy(items.gameObject.GetComponent<Rigidbody2D>());
        }
    }

    /// <summary>
    /// Grows the preview icon by 等待球变大 per second; the cooldown lasts until its x scale reaches 1.
    /// </summary>
    void UI操作() {
        if(球数量.transform.localScale.x < 1) {
            冷却时间 = false;
            球数量.transform.localScale += new Vector3(等待球变大,等待球变大)*Time.deltaTime;
            return;
        }
        冷却时间 = true;
    }

    /// <summary>
    /// While a ball is held it is frozen and, unless its type is 12, a trigger, so it does not
    /// collide. 初始化球 immediately rolls the next type and shrinks the icon, which restarts the
    /// cooldown.
    /// </summary>
    void 操作() {
        if(!冷却时间 && !已出现球) {
            return;
        }
        if(!已出现球) {
            已出现球 = true;
            if(当前随机类型 < 10) {
                出现球 = Instantiate(球[当前随机类型]);
            }else {
                出现球 = Instantiate(道具[当前随机类型 - 10]);
            }   
            出现球.transform.position = new Vector3(0, 7.67f);
            出现球.transform.localScale = new Vector3();
            出现球.transform.parent = 主体.transform;
            if(出现球.GetComponent<Ball>().类型 != 12) {
                出现球.GetComponent<CircleCollider2D>().isTrigger = true;
            }
            出现球.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
            出现球.GetComponent<Ball>().等待 = true;
            初始化球();
            SoundManager.Instance.PlayEffect (SoundName.出现, 1f);
        }
        // While the button is held the ball follows the pointer's x at up to 100 units per second
        // at a fixed height; pointer positions over UI are ignored.
        if (Input.GetMouseButton(0))
        {
            if (EventSystem.current.IsPointerOverGameObject())
            {
                return;
            }
            Vector3 mousePos = Input.mousePosition;
            mousePos.z = 16.57f;
            Vector3 objPos = Camera.main.ScreenToWorldPoint(mousePos);
            持续位置 = objPos.x;
            出现球.transform.position = Vector3.MoveTowards (出现球.transform.position, new Vector3 (持续位置,7.67f),100 * Time.deltaTime);

        }
        // A release over UI returns early, so the ball stays held until a release elsewhere.
        if (Input.GetMouseButtonUp(0))
        {
            if (EventSystem.current.IsPointerOverGameObject())
            {
                return;
            }
            出现球.GetComponent<Ball> ().等待 = false;
            已出现球 = false;
            出现球.GetComponent<Rigidbody2D> ().constraints = RigidbodyConstraints2D.None;
            if(出现球.GetComponent<Ball>().类型 != 12) {
                出现球.GetComponent<CircleCollider2D>().isTrigger = false;
            }

            GameObject 出现特效obj = Instantiate(出现特效);
            出现特效obj.transform.position = new Vector3 (持续位置,7.67f);
            出现特效obj.transform.Find("GameObject").transform.localScale = new Vector3(特效大小,特效大小);


            SoundManager.Instance.PlayEffect (SoundName.发射, 1f);

        }

    }

    /// <summary>
    /// Gives types 0–4 with chances of 45%, 25%, 15%, 10% and 5%.
    /// </summary>
    public int 获取随机球() {
        int 名字 = UnityEngine.Random.Range(0,100);
                if(名字 < 45) {
                    return 0;
                }else if(名字 < 70) {
                    return 1;
                }else if(名字 < 85) {
                    return 2;
                }else if(名字 < 95) {
                    return 3;
                }else if(名字 < 100) {
                    return 4;
                }
                return 0;
    }
    public void 购买黑洞球() {
        if (游戏状态 >= 1) {
            return;
        }
        // The cost is compared against real coins and taken ×5. Setting 当前随机类型 to 10 makes the
        // next spawn 道具[0]. The click sound plays even when the player cannot afford the item.
        if(获取黑洞球消耗() <= 金币/5) {
            TDGAItem.OnPurchase("黑洞", 1, 获取黑洞球消耗());
            金币-= 获取黑洞球消耗()*5;
            球数量.GetComponent<Image>().sprite = 道具图[0];
            当前随机类型 = 1 * 10;
            道具使用次数.x++;
            同步金币();
            TDGAVirtualCurrency.OnChargeSuccess("1");
        }
        SoundManager.Instance.PlayEffect (SoundName.点击, 1f);
    }

    public void 购买闪电球() {
        if (游戏状态 >= 1) {
            return;
        }
        if(获取闪电球消耗() <= 金币/5) {
            TDGAItem.OnPurchase("闪电", 1, 获取闪电球消耗());
            金币-= 获取闪电球消耗()*5;
            球数量.GetComponent<Image>().sprite = 道具图[1];
            当前随机类型 = 1 * 10 + 1;
            道具使用次数.y++;
            同步金币();
            
        }
        SoundManager.Instance.PlayEffect (SoundName.点击, 1f);
    }

    public void 购买吞噬球() {
        if (游戏状态 >= 1) {
            return;
        }
        if(获取吞噬球消耗() <= 金币/5) {
            TDGAItem.OnPurchase("吞噬", 1, 获取吞噬球消耗());
            金币-= 获取吞噬球消耗()*5;
            道具使用次数.z++;
            球数量.GetComponent<Image>().sprite = 道具图[2];
            当前随机类型 = 1 * 10 + 2;
            同步金币();
            
        }
        SoundManager.Instance.PlayEffect (SoundName.点击, 1f);
    }

    /// <summary>
    /// After the first use the cost is 道具增长 × (0.02 + uses/1000), cut to a long; e.g. 10,000,000
    /// with one use gives about 210,000.
    /// </summary>
    public long 获取吞噬球消耗() {
                if(道具使用次数.z == 0) {
                    return (long)(道具消耗.z);
                }
                return (long)(道具增长*(0.02f+(道具使用次数.z/1000)));
                
            }

            public long 获取闪电球消耗() {
                if(道具使用次数.y == 0) {
                    return (long)(道具消耗.y);
                }
                return (long)(道具增长*(0.02f+(道具使用次数.y/1000)));
            }

            public long 获取黑洞球消耗() {
                if(道具使用次数.x == 0) {
                    return (long)(道具消耗.x);
                }
                return (long)(道具增长*(0.02f+(道具使用次数.x/1000)));
            }


    /// <summary>
    /// Copies the sprite and colour of the chosen prefab's "New Sprite" child onto the preview
    /// icon.
    /// </summary>
    void 初始化球() {
        球数量.transform.localScale = new Vector3();
        当前随机类型 = 获取随机球();
        球数量.GetComponent<Image>().sprite = 球[当前随机类型].transform.Find("New Sprite").GetComponent<SpriteRenderer>().sprite;
        球数量.GetComponent<Image>().color = 球[当前随机类型].transform.Find("New Sprite").GetComponent<SpriteRenderer>().color;
    }


    //激活码
    public void 确认激活码() {
        // Only 32-character input is processed, and the digits at positions 17 and 8 form the
        // reward type. int.Parse throws if a read position is not a digit.
        string content = 激活码.text;
        if(content.Length == 32) {
        int type = int.Parse(content[17].ToString())*10 + int.Parse(content[8].ToString());
        if(type == 0) {
        } else {
            // For nonzero types, digits of the current month, day and hour are compared with fixed
            // positions. The digit at position 4 sets which of these mismatches are still allowed.
            if((System.DateTime.Now.Month%10).ToString() != content[29].ToString()) {
                if(int.Parse(content[4].ToString()) <= 4){
                    激活码.text = "激活码错误！";
                    return;
                }
                
            }

            if((System.DateTime.Now.Month/10).ToString() != content[10].ToString()) {
                if(int.Parse(content[4].ToString())<= 4){
                     激活码.text = "激活码错误！";
                     return;
                }
                
            }

            if((System.DateTime.Now.Day%10).ToString() != content[14].ToString()) {
                if(int.Parse(content[4].ToString())<= 3){
                     激活码.text = "激活码错误！";
                     return;
                }
               
            }

            if((System.DateTime.Now.Day/10).ToString() != content[26].ToString()) {
                if(int.Parse(content[4].ToString())<= 3){
                     激活码.text = "激活码错误！";
                     return;
                }
                
            }

            if((System.DateTime.Now.Hour%10).ToString() != content[5].ToString()) {
                if(int.Parse(content[4].ToString())<= 2){
                     激活码.text = "激活码错误！";
                     return;
                }
                
            }

            if((System.DateTime.Now.Hour/10).ToString() != content[19].ToString()) {
                if(int.Parse(content[4].ToString())<= 2){
                     激活码.text = "激活码错误！";
                     return;
                }
                
            }
            // Digits 23 and 31 form a minute value, with the window bounds clamped to 0–60.
            int f分 = int.Parse(content[23].ToString())*10 + int.Parse(content[31].ToString());
            if(System.DateTime.Now.Minute < ((f分-10<0)?0 : f分-10)){
                if(System.DateTime.Now.Minute > ((f分+10>60)?60 : f分+10))
                {
                    if(int.Parse(content[4].ToString())<= 1){
                    激活码.text = "激活码错误！";
                    return;
                }
                }
                
            }
            
        }
        
        // Type 0 skips every time check and reaches 奖励发放 directly.
        奖励发放(type);
        
        }
    }
    /// <summary>
    /// Codes that match no branch grant nothing. Reward 73 changes only 广告开关, which is saved on the
    /// next 保存金币 call.
    /// </summary>
    public void 奖励发放(int 奖励) {
        if(奖励 == 73) {
            广告开关 = 4876315;
        }else if(奖励 == 42) {
            增加金币(1000000);
        }else if(奖励 == 94) {
            增加金币(10000000);
        }else if(奖励 == 12) {
            增加金币(100000000);
        }else if(奖励 == 56) {
            增加金币(1000000000);
        }else if(奖励 == 28) {
            增加金币(10000000000);
        }else if(奖励 == 21) {
            增加金币(100000000000);
        }
    }

    /// <summary>
    /// Flips between 0 and 1 and saves at once; any value other than 0 is treated as on and
    /// switches to 0.
    /// </summary>
    public void 爆炸() {
        if(爆炸模式 == 0) {
            爆炸模式 = 1;
            爆炸t.text = "爆炸开";
            保存金币();
            return;
        }
        爆炸模式 = 0;
        爆炸t.text = "爆炸关";
        保存金币();
    }

    public void 同步爆炸() {
        if(爆炸模式 == 1) {
            爆炸t.text = "爆炸开";
        }else {
            爆炸t.text = "爆炸关";
        }
    }


    public void 出骰子() {
        骰子.GetComponent<Animator>().Play("出骰子", 0, 0f);
        骰子.GetComponent<touzi>().随机();
    }

    public void 退骰子() {
        骰子.GetComponent<Animator>().Play("退骰子", 0, 0f);
    }
}
