using UnityEngine;
using UnityEngine.UI;

/// 骰子：出骰子时随机掷出一面
public class touzi : MonoBehaviour
{
    public Sprite[] 骰子面;
    public int 点数;

    public void 随机()
    {
        点数 = Random.Range(1, 7);
        GetComponent<Image>().sprite = 骰子面[点数 - 1];
    }
}
