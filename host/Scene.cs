// The start's scene: what the Unity editor would hold, built in code with blank placeholders for
// the art. SceneManager.LoadScene builds it again.
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.parent = parent;
        g.transform.localPosition = new Vector3(x, y);
        return g;
    }

    static T Add<T>(string name, Transform parent = null, float x = 0, float y = 0) where T : Component, new() =>
        Make(name, parent, x, y).AddComponent<T>();

    static Sprite Art(string name) => new Sprite { name = name };

    static void Wall(string name, float x, float y, float w, float h) => Add<BoxCollider2D>(name, null, x, y).size = new Vector2(w, h);

    static GameObject Ball(string name, int type, string tag, float size, GameObject[] effects, GameObject coins)
    {
        var g = Make(name);
        g.tag = tag;
        var b = g.AddComponent<Ball>();
        b.类型 = type;
        b.大小 = size;
        b.移动速度 = 0.2f;
        b.缩小量 = 0.8f;
        b.变大量 = 4;
        b.黑洞量 = 1.5f;
        b.BOOMRADIUS = 3;
        b.FORCE = 20;
        b.爆炸特效 = effects;
        b.爆炸金币 = coins;
        g.AddComponent<Rigidbody2D>();
        g.AddComponent<CircleCollider2D>();
        var art = Add<SpriteRenderer>("New Sprite", g.transform);
        art.sprite = Art(name);
        art.color = new Color(type / 12f, 0.5f, 1 - type / 12f);
        return g;
    }

    public static void Build()
    {
        Screen.width = 1080;
        Screen.height = 1920;
        var camera = Make("Main Camera");
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>().orthographicSize = 9.55f;
        camera.AddComponent<AudioListener>();

        Engine.makingPrefabs = true;
        var effects = Enumerable.Range(0, 13).Select(i => Make("特效" + i)).ToArray();
        foreach (var e in effects) e.AddComponent<DestroyAfterDelay>();
        var coins = Make("金币");
        var fly = coins.AddComponent<moveToUi>();
        fly.目标位置 = new Vector2(3, 9);
        fly.移动速度 = 0.5f;
        fly.延迟时间 = 0.3f;
        fly.数值 = new[] { Add<TextMeshPro>("数值", coins.transform), Add<TextMeshPro>("数值影", coins.transform) };
        var balls = Enumerable.Range(0, 10).Select(i => Ball("球" + i, i, "球", 1.2f + 0.35f * i, effects, coins)).ToArray();
        var props = new[] { Ball("黑洞球", 10, "黑洞", 1.2f, effects, coins), Ball("闪电球", 11, "闪电链", 1.2f, effects, coins), Ball("吞噬球", 12, "吞噬", 1.2f, effects, coins) };
        props[2].GetComponent<CircleCollider2D>().isTrigger = true;
        var appear = Make("出现特效");
        appear.AddComponent<DestroyAfterDelay>();
        Make("GameObject", appear.transform);
        var claimed = Make("获得金币");
        claimed.AddComponent<Animator>().Play("获得", 0, 0);
        var sticks = new[] { Make("棍子横"), Make("棍子竖") };
        foreach (var s in sticks) s.AddComponent<beijing>().移速 = 0.05f;
        Engine.makingPrefabs = false;

        var ui = Add<GameUi>("UI");
        var canvas = Make("Canvas", ui.transform).transform;
        ui.分数 = Add<Text>("分数", canvas);
        ui.分数.gameObject.AddComponent<Animator>();
        ui.金币t = Add<Text>("金币", canvas);
        ui.小值t = Add<Text>("小值", canvas);
        ui.余 = Add<Text>("余", canvas);
        ui.结算金币 = Add<Text>("结算金币", canvas);

        var gm = Make("GM");
        var p = gm.AddComponent<player>();
        p.球 = balls;
        p.道具 = props;
        p.道具图 = new[] { Art("黑洞图"), Art("闪电图"), Art("吞噬图") };
        p.主体 = Make("主体");
        p.球数量 = Add<Image>("下一个球", canvas).gameObject;
        p.出现特效 = appear;
        p.结算 = Add<Animator>("结算", canvas).gameObject;
        p.结算金币 = claimed;
        p.开场动画 = Add<Animator>("开场动画", canvas).gameObject;
        p.称号动画 = Add<Animator>("称号动画", canvas).gameObject;
        Add<Text>("1", p.称号动画.transform);
        p.道具显示 = new[] { Add<Text>("黑洞价格", canvas), Add<Text>("闪电价格", canvas), Add<Text>("吞噬价格", canvas) };
        p.勾 = Enumerable.Range(1, 7).Select(i => Make("勾" + i, canvas)).ToArray();
        foreach (var tick in p.勾) tick.SetActive(false);
        p.任务栏 = Add<Animator>("任务栏", canvas).gameObject;
        p.最高分 = Add<Text>("最高分", canvas).gameObject;
        p.粒子系统 = new[] { Make("粒子雪"), Make("粒子星") };
        foreach (var s in p.粒子系统) s.SetActive(false);
        p.爆炸t = Add<Text>("爆炸", canvas);
        p.骰子 = Add<Animator>("骰子", canvas).gameObject;
        p.骰子.AddComponent<Image>();
        p.骰子.AddComponent<touzi>().骰子面 = Enumerable.Range(1, 6).Select(i => Art("骰子" + i)).ToArray();
        p.激活码 = Add<Text>("激活码", canvas);
        p.特效大小 = 1;
        p.等待球变大 = 2;
        p.播报间隔时间 = 0.3f;

        Add<Example>("广告");
        Add<JsonConfig>("JsonConfig");
        var back = Add<beijing>("背景");
        back.type = true;
        back.间隔 = 3;
        back.左 = new Vector2(-8, 2);
        back.下 = new Vector2(-2, -12);
        back.棍子 = sticks;

        Wall("地面", 0, -7.5f, 12, 1);
        Wall("左墙", -4.5f, 0, 1, 20);
        Wall("右墙", 4.5f, 0, 1, 20);
        Add<FinishLineChecker>("结束线", null, -4, 5).type = 1;
        var warning = Add<Animator>("终点线", null, 0, 4);
        Add<FinishLineChecker>("警告线", warning.transform, -4, 0);
    }
}
