/*
 * Each test begins in a freshly built scene with its own save folder, set up by the Play base. It
 * drives the game through Host.Run commands ("drop x", "click name", "type code"), places balls
 * with Spawn and advances simulated time with Wait. It then checks on-screen texts, animator
 * states, saved PlayerPrefs ints and lines of Engine.log. Log() clears the log as it reads it, so
 * each later read sees only lines logged after the previous one. Coin counts held in 金币 and saved
 * as goldl are five times the shown amount.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class JobTests : Play
{
    [Fact]
    public void StartShowsSavedCoinsPricesAndBeginsTheRound()
    {
        // 250000 saved coins show as 50000, "5 万". The best score goldtopl is shown unscaled, so
        // 20000 reads "最高 2 万元".
        PlayerPrefs.SetInt("goldl", 50000 * 5);
        PlayerPrefs.SetInt("goldtopl", 20000);
        PlayerPrefs.SetInt("boom", 1);
        // The scene is rebuilt after the writes so that it reads the new values.
        Start();
        Assert.Equal("5 万", Text("金币"));
        Assert.Equal("最高 2 万元", Text("最高分"));
        Assert.Equal("爆炸开", Text("爆炸"));
        Assert.Equal("100 元", Text("黑洞价格"));
        Assert.Equal("开场", State("开场动画"));
        Assert.Single(gm.粒子系统, p => p.activeSelf);
        var log = Log();
        Assert.Contains("ad: preloaded", log);
        Assert.Contains("analytics: mission begun 游戏开始", log);
        Assert.Contains("sound: play bgm (loop)", log);
    }

    [Fact]
    public void DroppedBallFollowsTheMouseFallsAndRests()
    {
        Assert.Equal("", Host.Run("drop 2"));
        // The preview sprite is read before the drop settles; the next waiting ball must match it
        // as "球" plus its type.
        var next = gm.球数量.GetComponent<Image>().sprite.name;
        var ball = Host.Balls().Single(b => !b.等待);
        Assert.Equal(2, ball.transform.position.x, 2);
        Wait(3);
        // The resting centre must be within 0.1 of the floor at -7 plus half of 大小.
        Assert.InRange(ball.transform.position.y, -7 - 0.1f + ball.大小 / 2, -7 + 0.1f + ball.大小 / 2);
        var waiting = Host.Balls().Single(b => b.等待);
        Assert.Equal(next, "球" + waiting.类型);
        Assert.Equal(7.67f, waiting.transform.position.y, 2);
    }

    [Fact]
    public void TwoBallsOfOneTypeMergeIntoTheNextForCoinsWithComboSounds()
    {
        Wait(0.5f);
        // A pair of type 2 at x = -2 and a pair of type 0 at x = 2, each stacked, must become one
        // type 3 and one type 1 ball, scoring 10 元 in all.
        Spawn(2, -2, -6);
        Spawn(2, -2, -4);
        Spawn(0, 2, -6);
        Spawn(0, 2, -4);
        Wait(0.6f);
        Assert.Contains(Engine.objects, g => g.name == "金币(Clone)");
        Assert.Contains(Engine.objects, g => g.name == "金币(Clone)");
        Wait(2);
        Assert.Equal(new[] { 1, 3 }, Types().OrderBy(t => t));
        Assert.Equal("10 元", Text("分数"));
        // Only the merge sound lines are kept, in the order they were logged.
        var sounds = Log().Split('\n').Where(l => l.StartsWith("sound: boom")).ToArray();
        Assert.Equal(new[] { "sound: boom3", "sound: boom4" }, sounds);
        // Two more seconds later the effect and coin objects made by the merges must be gone.
        Assert.DoesNotContain(Engine.objects, g => g.name == "特效2(Clone)" || g.name == "金币(Clone)");
    }

    [Fact]
    public void BoomModeTogglesIsSavedAndPushesNeighbours()
    {
        // A fresh save folder starts with boom off, so one click turns it on and saves 1.
        Host.Run("click 爆炸");
        Assert.Equal("爆炸开", Text("爆炸"));
        Assert.Equal(1, PlayerPrefs.GetInt("boom"));
        Spawn(1, 0, -6);
        Spawn(1, 0, -2);
        // A type 4 ball beside the merge point at x = 0 must be pushed outward past x = 2.55.
        var neighbour = Spawn(4, 2.5f, -6);
        Wait(1.2f);
        Assert.True(neighbour.transform.position.x > 2.55f);
        Host.Run("click 爆炸");
        Assert.Equal("爆炸关", Text("爆炸"));
        Assert.Equal(0, PlayerPrefs.GetInt("boom"));
    }

    [Fact]
    public void TopTypeMergeVanishesAndRollsTheDice()
    {
        // Two type 9 balls merge into nothing, score 1 亿, and bring up the dice. The dice sprite
        // must name the rolled 点数 of 1 to 6.
        Spawn(9, 0, -5);
        Spawn(9, 0, 0);
        Wait(2);
        Assert.Empty(Types());
        Assert.Equal("1 亿元", Text("分数"));
        Assert.Equal("出骰子", State("骰子"));
        var dice = gm.骰子.GetComponent<touzi>();
        Assert.InRange(dice.点数, 1, 6);
        Assert.Equal("骰子" + dice.点数, gm.骰子.GetComponent<Image>().sprite.name);
        Host.Run("click 退骰子");
        Assert.Equal("退骰子", State("骰子"));
    }

    [Fact]
    public void BlackHoleSwallowsTheBallItTouchesThenGrowsAndGoes()
    {
        // With the black-hole price at 100, 1000 shown coins leave 900, and the preview switches
        // to the black-hole sprite.
        Coins(1000);
        Host.Run("click 购买黑洞球");
        Assert.Equal("900", Text("金币"));
        Assert.Equal("黑洞图", gm.球数量.GetComponent<Image>().sprite.name);
        Spawn(3, 0, -6);
        Host.Run("drop 0");
        var hole = Host.Balls().Single(b => b.类型 == 10);
        Wait(2.5f);
        Assert.DoesNotContain(3, Types());
        Assert.Equal("100 元", Text("分数"));
        Assert.Contains("sound: 黑洞", Log());
        // The hole object itself must be gone after it grows.
        Assert.False(hole);
    }

    [Fact]
    public void LightningExplodesEveryBallOfTheTypeItTouches()
    {
        Coins(1000);
        Host.Run("click 购买闪电球");
        Spawn(2, -3, -6);
        Spawn(2, 3, -6);
        Spawn(3, 0, -6);
        // Dropped over the type 2 ball at x = -3, the lightning removes both type 2 balls, worth
        // 10 each, and leaves the type 3.
        Host.Run("drop -3");
        Wait(2.5f);
        Assert.Equal(new[] { 3 }, Types());
        Assert.Equal("20 元", Text("分数"));
        Assert.Contains("sound: 闪电", Log());
    }

    [Fact]
    public void DevourFallsThroughEatingBallsAndLeaves()
    {
        Coins(1000);
        Host.Run("click 购买吞噬球");
        Spawn(3, 0, -6);
        Spawn(2, 0, -4);
        Host.Run("drop 0");
        Wait(3);
        Assert.Empty(Types());
        // The worked values: type 3 is worth 100 and type 2 is worth 10, so eating both scores
        // 110.
        Assert.Equal("110 元", Text("分数"));
    }

    [Fact]
    public void PropPricesFollowUsesAndTooFewCoinsChargeNothing()
    {
        // With no coins the purchase is refused, coins stay at 0 and no purchase line is logged.
        Host.Run("click 购买闪电球");
        Assert.Equal("0", Text("金币"));
        Assert.DoesNotContain("purchase", Log());
        // 5000000 stored is 1000000 shown. After one devour buy 99 万 remains, and the devour price
        // shown rises to 2 万 while the black-hole price stays at 100.
        PlayerPrefs.SetInt("goldl", 5000000);
        Start();
        Host.Run("click 购买吞噬球");
        Assert.Equal("99 万", Text("金币"));
        Assert.Equal("2 万元", Text("吞噬价格"));
        Host.Run("click 购买吞噬球");
        Assert.Equal("余 8900", Text("小值"));
        Assert.Equal("2 万元", Text("吞噬价格"));
        Assert.Equal("100 元", Text("黑洞价格"));
    }

    [Fact]
    public void FinishLineWarningFollowsBallsCrossingIt()
    {
        Wait(0.1f);
        // With no ball near the line the finish line shows 终点2. A frozen ball at y = 4 switches it
        // to 终点线, and destroying that ball switches it back.
        Assert.Equal("终点2", State("终点线"));
        var ball = Spawn(0, 0, 4);
        ball.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
        Wait(0.1f);
        Assert.Equal("终点线", State("终点线"));
        UnityEngine.Object.Destroy(ball.gameObject);
        Wait(0.1f);
        Assert.Equal("终点2", State("终点线"));
    }

    [Fact]
    public void BallOnTheLineEndsTheRoundAndTheSettlementPaysOut()
    {
        Spawn(3, -2, -6);
        Spawn(2, 2, -6);
        // The frozen ball at y = 5 sits on the line and ends the round (游戏状态 0).
        Spawn(0, 0, 5).GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
        Wait(3);
        Assert.Equal(0, gm.游戏状态);
        // The remaining type 3 and type 2 balls pay 100 + 10 = 110, plus whatever the waiting ball
        // pays. The settlement must show that total and record it as the best.
        var total = 110 + Host.Balls().Single(b => b.等待).获得金币();
        Wait(3);
        Assert.Empty(Host.Balls());
        Assert.Equal("结算", State("结算"));
        Assert.Equal(total + " 元", Text("结算金币"));
        Assert.Equal(total, gm.最高金币);
        Assert.Contains("sound: 结束", Log());
    }

    /// <summary>
    /// Places one ball, ends the round directly and waits long enough for the settlement to appear.
    /// </summary>
    void Settle(int type)
    {
        Spawn(type, 0, -6);
        gm.游戏结束();
        Wait(2);
    }

    [Fact]
    public void ClaimedCoinsAreSavedAndTheNextRoundLoads()
    {
        // A type 4 ball pays 1000, so claiming shows 1000 and saves 5000.
        Settle(4);
        Host.Run("click 获取金币");
        Assert.Equal("1000", Text("金币"));
        Assert.Equal(5000, PlayerPrefs.GetInt("goldl"));
        // After the wait a new scene has loaded with a new GM player. gm still refers to the old
        // one, and the loop below uses that old object.
        Wait(8);
        Assert.NotSame(gm, GameObject.Find("GM").GetComponent<player>());
        Assert.Contains("analytics: mission completed", Log());
        Assert.Equal("1000", Text("金币"));
        int shown = 0;
        // Each of the 50 claims has its state forced back to 3 and its log cleared. The
        // interstitial is random, so the test only requires 15 to 45 showings.
        for (int i = 0; i < 50; i++)
        {
            gm.游戏状态 = 3;
            gm.获取金币();
            shown += Log().Contains("ad: interstitial shown") ? 1 : 0;
        }
        Assert.InRange(shown, 15, 45);
        // 4876315 is the ad flag value that the reward 73 code sets, and with it no interstitial
        // is shown.
        gm.广告开关 = 4876315;
        gm.游戏状态 = 3;
        gm.获取金币();
        Assert.DoesNotContain("interstitial", Log());
    }

    [Fact]
    public void TripleCoinsComeAfterTheRewardedAd()
    {
        Settle(3);
        Host.Run("click 获取3倍金币");
        Assert.Contains("ad: rewarded ad played to its end", Log());
        // Type 3 pays 100, tripled to 300 once the rewarded ad finishes.
        Assert.Equal("300 元", Text("结算金币"));
        Assert.Equal("300", Text("金币"));
    }

    [Fact]
    public void TaskPanelOpensWithATickPerMilestone()
    {
        Coins(2000000);
        Host.Run("click 打开任务栏");
        Assert.Equal("任务出现", State("任务栏"));
        // With 2000000 coins the first two milestone ticks are on and the third is off.
        Assert.Equal(new[] { true, true, false }, gm.勾.Take(3).Select(g => g.activeSelf));
        Host.Run("click 关闭任务栏");
        Assert.Equal("任务退出", State("任务栏"));
    }

    [Fact]
    public void TitleFollowsTheCoins()
    {
        Coins(20000);
        Wait(1.3f);
        Assert.Equal("称号", State("称号动画"));
        // 20000 coins give the first title after 1.3 s, and a far larger amount changes the
        // title's text.
        Assert.Equal("万元户！", Text("1"));
        Coins(200000000000);
        Wait(0.1f);
        Assert.Equal("一人之下！", Text("1"));
    }

    [Fact]
    public void SettlementClaimReadsTheAmountAloud()
    {
        Settle(4);
        Host.Run("click 获取金币");
        Wait(5);
        var clips = Log().Split('\n').Where(l => l.StartsWith("sound: 语音")).ToArray();
        // The 1000 from a type 4 ball is read as the head clip, then 1, 千, 元.
        Assert.Equal(new[] { "sound: 语音头", "sound: 语音1", "sound: 语音千", "sound: 语音元" }, clips);
    }

    [Fact]
    public void WrongActivationCodeGivesNothing()
    {
        var code = new string('1', 32).ToCharArray();
        code[4] = '4';
        // Index 29 carries the units digit of the month, as the generator test below shows.
        // Putting next month's units digit there makes the code wrong for today.
        code[29] = (char)('0' + (DateTime.Now.Month + 1) % 10);
        Host.Run("type " + new string(code));
        Host.Run("click 确认激活码");
        Assert.Equal("激活码错误！", Text("激活码"));
        Assert.Equal("0", Text("金币"));
    }

    [Fact]
    public void CodeGeneratorCarriesRewardTypeAndDate()
    {
        var key = new GameObject("keystore").AddComponent<keystore>();
        key.奖励 = 94;
        key.天日月类型 = 3;
        key.生成密码();
        var now = DateTime.Now;
        var c = key.密码;
        Assert.Equal(32, c.Length);
        Assert.StartsWith("jf", c);
        // Index 4 holds the reward type.
        Assert.Equal("3", c[4].ToString());
        // The reward's tens digit sits at index 17 and its units at index 8, so 94 puts '9' at 17
        // and '4' at 8. The month is split over indexes 10 and 29, and the day over 26 and 14.
        Assert.Equal("94", $"{c[17]}{c[8]}");
        Assert.Equal($"{now.Month / 10}{now.Month % 10}", $"{c[10]}{c[29]}");
        Assert.Equal($"{now.Day / 10}{now.Day % 10}", $"{c[26]}{c[14]}");
    }

    [Fact]
    public void CoinsBestAdFlagAndBoomSurviveReloadAndRestart()
    {
        Coins(12345);
        gm.最高金币 = 777;
        gm.广告开关 = 4876315;
        gm.爆炸();
        gm.保存金币();
        // The pending load, handled during Wait, rebuilds the scene from the saved values; coins
        // come back as 12345 × 5.
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        Wait(0.1f);
        var again = GameObject.Find("GM").GetComponent<player>();
        Assert.Equal(12345 * 5, again.金币);
        var folder = Application.persistentDataPath;
        // Changing the folder and changing it back makes PlayerPrefs reread its file on the next
        // access, because it reloads whenever the path differs from the one it loaded from.
        Application.persistentDataPath = folder + "-other";
        Application.persistentDataPath = folder;
        Start();
        Assert.Equal("1 万", Text("金币"));
        // Below 万 the best score has no space before 元, unlike "最高 2 万元".
        Assert.Equal("最高 777元", Text("最高分"));
        Assert.Equal("爆炸开", Text("爆炸"));
        Assert.Equal(4876315, gm.广告开关);
    }

    [Fact]
    public void SoundManagerLoopsStopsMutesAndEasesPitch()
    {
        var sound = SoundManager.Instance;
        Assert.True(sound.m_ASBGM.loop);
        sound.PlayBGM(SoundName.bgm, 2f);
        Wait(0.5f);
        // PlayBGM eases the pitch toward 2: after 0.5 s it is partway there, and by 1.1 s it has
        // reached 2.
        Assert.InRange(sound.m_ASBGM.pitch, 1.2f, 1.8f);
        Wait(0.6f);
        Assert.Equal(2f, sound.m_ASBGM.pitch);
        // Clears earlier lines so that only the three effect lines below are compared.
        Log();
        sound.PlayEffect(SoundName.闪电, true);
        sound.StopEffect();
        sound.Mute(true);
        sound.PlayEffect("点击");
        Assert.Equal("sound: play 闪电 (loop)\nsound: stop 闪电\nsound: 点击 (muted)", Log());
    }

    [Fact]
    public void BackgroundSticksAreMadeInPairsMoveAndGo()
    {
        Wait(3.1f);
        var stick = Engine.objects.First(g => g.name == "棍子横(Clone)");
        // Horizontal and vertical sticks are made in equal numbers. They move right and are gone 7
        // s after the first check.
        Assert.Equal(Engine.objects.Count(g => g.name == "棍子横(Clone)"), Engine.objects.Count(g => g.name == "棍子竖(Clone)"));
        var x = stick.transform.position.x;
        Wait(1);
        Assert.True(stick.transform.position.x > x);
        Wait(6);
        Assert.False(stick);
    }

    [Fact]
    public void ConfigTablesLoadAndSavedFilesRoundTrip()
    {
        var config = GameObject.Find("JsonConfig").GetComponent<JsonConfig>();
        Assert.True(config.isInit);
        Assert.NotNull(config.level);
        Assert.True(JsonConfig.WriteFile("save.txt", "金币 42"));
        var path = Path.Combine(Application.persistentDataPath, "save.txt");
        // WriteFile stores the Base64 of the text's UTF-8 bytes under persistentDataPath, and
        // ReadFile decodes it. After DeleteFile, ReadFile gives "".
        Assert.Equal(Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("金币 42")), File.ReadAllText(path));
        Assert.Equal("金币 42", JsonConfig.ReadFile("save.txt"));
        JsonConfig.DeleteFile("save.txt");
        Assert.False(File.Exists(path));
        Assert.Equal("", JsonConfig.ReadFile("save.txt"));
    }

    [Theory]
    [InlineData(typeof(Outline8), 9)]
    [InlineData(typeof(CircleOutline), 11)]
    public void OutlinesCopyTheMeshAndDrawTheOriginalLast(Type effect, int copies)
    {
        var g = new GameObject("文字");
        g.AddComponent<Text>();
        // The effect type is a test parameter, so the generic AddComponent is called through
        // reflection.
        var shadow = (ModifiedShadow)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(effect).Invoke(g, null);
        var mesh = new VertexHelper();
        var original = Enumerable.Range(0, 3).Select(i => new UIVertex { position = new Vector3(i, 2 * i), color = new Color32(9, 9, 9, 255) }).ToList();
        mesh.AddUIVertexTriangleStream(original);
        shadow.ModifyMesh(mesh);
        var verts = new System.Collections.Generic.List<UIVertex>();
        mesh.GetUIVertexStream(verts);
        // Outline8 yields 8 shifted copies plus the original (9); CircleOutline yields 10 plus the
        // original (11). Each is 3 vertices.
        Assert.Equal(3 * copies, verts.Count);
        Assert.Equal(original, verts.Skip(verts.Count - 3));
        // The original's 3 vertices come last and unchanged, and every earlier copy has been moved
        // off the original positions.
        Assert.DoesNotContain(verts.Take(verts.Count - 3), v => v.position.Equals(original[1].position));
    }
}
