/*
 * Keeps the running coin total as a long and shows it as 元, 万元 or 亿元, with the remainder shown in
 * 余. Large single gains trigger Player voice announcements, but only while Player.游戏状态 is below 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameUi : MonoBehaviour
{
    public long 金币;
    public Text 分数;
    public Text 金币t;

    public Text 小值t;

    public Text 余;
    public Text 结算金币;
    public player Player;
    // Start is called before the first frame update
    void Start()
    {
        
        Player = GameObject.Find("GM").GetComponent<player>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void 增加金币(int num)
    {
        金币 += num;

       

        if (金币 >= 100000000)
        {
            // With 123,456,789 coins, 分数 shows "1 亿元" and 余 shows "余 2345 万元"; below 10000 coins,
            // 余 is not updated.
            余.text="余 " + (金币 % 100000000 / 10000).ToString()+" 万元";
         }
        else
        if (金币 >= 10000)
        {
            余.text = "余 " + (金币 % 10000).ToString() + " 元";
        }

        if (num >= 100000000 && Player.游戏状态 < 1)
        {
            // The gain is rounded down to whole 亿; a type-9 merge announces 100,000,000.
            Player.语音播报(num / 100000000 * 100000000);
            Player.开始播放语音();
        } else
        if (num >= 10000 && Player.游戏状态 < 1)
        {
            Player.语音播报(num / 10000 * 10000);
            Player.开始播放语音();
        }
        if (金币 >= 100000000)
        {
            分数.text= (金币 / 100000000).ToString() + " 亿元";
            // This runs whatever the 游戏状态, and passes the total rounded down to 10000.
            Player.语音播报(金币 / 10000 * 10000);
        }
        else
        if (金币 >= 10000)
        {
            分数.text = (金币 / 10000).ToString() + " 万元";
        }
        else
        {
            分数.text = 金币.ToString() + " 元";
        }

        分数.GetComponent<Animator>().Play("分数变动",0,0);
    }


    
}
