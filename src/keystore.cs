/*
 * 生成密码 fills 密码 with "jf" followed by digits. Random digits from 0 to 8, because Random.Range with
 * int bounds excludes the maximum, are mixed in with 天日月类型, the two digits of 奖励, and the tens and
 * units of the current local hour, minute, day and month.
 */
using UnityEngine;

public class keystore : MonoBehaviour
{
    public int 天日月类型;
    public int 奖励;
    public string 密码;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void 生成密码()
    {
        密码 = ""; 
        密码 += "jf";
        密码 += Random.Range(0, 9);
        密码 += Random.Range(0, 9);
        密码 += 天日月类型;
        密码 += ((int)(System.DateTime.Now.Hour / 10f)).ToString();
        密码 += Random.Range(0, 9);
        密码 += Random.Range(0, 9);
        密码 += (奖励 % 10).ToString();
        密码 += Random.Range(0, 9);
        密码 += ((int)(System.DateTime.Now.Month / 10f)).ToString();
        密码 +=  Random.Range(0, 9);
        密码 += Random.Range(0, 9);
        密码 += Random.Range(0, 9);
        密码 += (System.DateTime.Now.Day %10).ToString();
        密码 += Random.Range(0, 9);
        密码 += Random.Range(0, 9);
        密码 += ((int)(奖励/ 10f)).ToString();
        密码 += Random.Range(0, 9);
        密码 += (System.DateTime.Now.Hour % 10).ToString();
        密码 += Random.Range(0, 9);
        密码 += Random.Range(0, 9);
        密码 += Random.Range(0, 9);
        密码 += ((int)(System.DateTime.Now.Minute / 10f)).ToString();
        密码 += Random.Range(0, 9);
        密码 += Random.Range(0, 9);
        密码 += ((int)(System.DateTime.Now.Day / 10f)).ToString();
        密码 += Random.Range(0, 9);
        密码 += Random.Range(0, 9);
        密码 += (System.DateTime.Now.Month % 10).ToString();
        密码 += Random.Range(0, 9);
        密码 += (System.DateTime.Now.Minute  % 10).ToString();
    }
}
