/*
 * Checks single game rules on a fresh scene: how amounts are spoken and formatted, how prop prices
 * grow, how reward codes pay out, and how the explosion force scales.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : Play
{
    [Theory]
    [InlineData(2005, "2 千 0 5 元")]
    [InlineData(1010, "1 千 0 1 十 元")]
    [InlineData(30000, "3 万 元")]
    [InlineData(205000000, "2 亿 元")]
    public void AmountsAreReadClipByClip(long amount, string spoken)
    {
        Log();
        gm.语音播报(amount);
        gm.开始播放语音();
        Wait(3.5f);
        // Substring(9) strips "sound: 语音", leaving "头", "2", "千" and so on.
        var clips = Log().Split('\n').Where(l => l.StartsWith("sound: 语音")).Select(l => l.Substring(9));
        Assert.Equal("头 " + spoken, string.Join(" ", clips));
    }

    [Theory]
    [InlineData(5000, "5000 元", "5000", "")]
    [InlineData(123456, "12 万元", "12 万", "余 3456")]
    [InlineData(512345678, "5 亿元", "5 亿", "余 1234 万")]
    public void CoinsShowIn元万And亿(long coins, string round, string total, string rest)
    {
        // 123456 rounds to "12 万元" in the settlement; the total shows "12 万" with "余 3456" in 小值.
        gm.mui.金币 = coins;
        gm.同步结算金币();
        Assert.Equal(round, Text("结算金币"));
        Coins(coins);
        Assert.Equal(total, Text("金币"));
        Assert.Equal(rest, Text("小值"));
        // Adding 1 to one less than the amount checks that 增加金币 refreshes 分数.
        gm.mui.金币 = coins - 1;
        gm.mui.增加金币(1);
        Assert.Equal(round, Text("分数"));
    }

    [Fact]
    public void PropPriceBaseIsCappedAndGrowsWithEachUse()
    {
        PlayerPrefs.SetInt("goldr", 50);
        Start();
        gm.购买黑洞球();
        // With goldr at 50, each black-hole purchase raises its shown price by 50 万, and the
        // lightning price stays at 100.
        Assert.Equal("1050 万元", Text("黑洞价格"));
        gm.购买黑洞球();
        Assert.Equal("1100 万元", Text("黑洞价格"));
        Assert.Equal("100 元", Text("闪电价格"));
    }

    [Theory]
    [InlineData("12345")]
    [InlineData("00000000000000000000000000000000")]
    public void ShortOrRewardlessCodesDoNothing(string code)
    {
        Host.Run("type " + code);
        Host.Run("click 确认激活码");
        Assert.Equal(code, Text("激活码"));
        Assert.Equal("0", Text("金币"));
        Assert.Equal(0, gm.广告开关);
    }

    [Theory]
    [InlineData(42, 1000000)]
    [InlineData(94, 10000000)]
    [InlineData(12, 100000000)]
    [InlineData(56, 1000000000)]
    [InlineData(28, 10000000000)]
    [InlineData(21, 100000000000)]
    [InlineData(99, 0)]
    public void EachRewardBehindTheCheckGivesItsCoins(int reward, long coins)
    {
        gm.奖励发放(reward);
        // Coins are held at five times the reward; the unknown reward 99 pays nothing. The ad flag
        // stays 0.
        Assert.Equal(coins * 5, gm.金币);
        Assert.Equal(0, gm.广告开关);
    }

    [Fact]
    public void RewardSeventyThreeTurnsAdsOff()
    {
        gm.奖励发放(73);
        Assert.Equal(4876315, gm.广告开关);
        Assert.Equal(0, gm.金币);
    }

    [Fact]
    public void ExplosionForceFallsOffWithDistanceAndStopsAtTheRadius()
    {
        var near = Spawn(0, 2, 0).GetComponent<Rigidbody2D>();
        var far = Spawn(0, -6, 0).GetComponent<Rigidbody2D>();
        var centre = Spawn(0, 0, 0).GetComponent<Rigidbody2D>();
        foreach (var body in new[] { near, far, centre })
            body.AddExplosionForce(10, Vector2.zero, 5, 1, ForceMode2D.Force);
        // The expected values scale (radius − distance) × force along the offset with 1 added to y
        // and then normalized. Near, at distance 2, gets 3 × 10 along (2,1)/√5; the centre gets 5
        // × 10 straight up; far, at 6, lies beyond radius 5.
        Assert.Equal(3 * 10 * 2 / System.Math.Sqrt(5) * Engine.step, near.velocity.x, 3);
        Assert.Equal(3 * 10 / System.Math.Sqrt(5) * Engine.step, near.velocity.y, 3);
        Assert.Equal(Vector2.zero, far.velocity);
        Assert.Equal(0, centre.velocity.x);
        Assert.Equal(5 * 10 * Engine.step, centre.velocity.y, 3);
    }
}
