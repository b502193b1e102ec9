// Stand-ins for the outside services the scripts call: DOTween (tweens), the analytics SDK (TDGA*)
// and the ad component Example. Plain replacements: analytics and ads only write what was asked to
// Engine.log; an ad is "shown" at once and a rewarded one always plays to its end. Tweens do their
// work: DOPitch eases a source's pitch over game time.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class Tweens
    {
        internal static readonly List<(Component target, System.Action<float> apply, float start, float duration)> running = new List<(Component, System.Action<float>, float, float)>();

        internal static void Step()
        {
            foreach (var t in running.ToArray())
            {
                float k = t.duration <= 0 ? 1 : System.Math.Min(1, (Time.time - t.start) / t.duration);
                t.apply(k);
                if (k >= 1) running.Remove(t);
            }
        }

        public static int DOKill(this Component target) => running.RemoveAll(t => ReferenceEquals(t.target, target));

        public static void DOPitch(this AudioSource source, float endValue, float duration)
        {
            float from = source.pitch;
            running.Add((source, k => source.pitch = from + (endValue - from) * k, Time.time, duration));
        }
    }
}

public static class TDGAMission
{
    public static void OnBegin(string missionId) => Engine.Log("analytics: mission begun " + missionId);
    public static void OnCompleted(string missionId) => Engine.Log("analytics: mission completed " + missionId);
}

public static class TDGAItem
{
    public static void OnPurchase(string item, int number, double price) => Engine.Log($"analytics: purchase {item} x{number} for {price}");
}

public static class TDGAVirtualCurrency
{
    public static void OnReward(double amount, string reason) => Engine.Log($"analytics: reward {amount} ({reason})");
    public static void OnChargeSuccess(string orderId) => Engine.Log("analytics: charge " + orderId);
}

/// <summary>The ad component on the object 广告. No ad network here.</summary>
public class Example : MonoBehaviour
{
    public void PreloadAd() => Engine.Log("ad: preloaded");
    public void Show插屏广告() => Engine.Log("ad: interstitial shown");

    /// <summary>The rewarded ad plays to its end at once and the reward goes to GM.</summary>
    public void ShowAd(bool unused)
    {
        Engine.Log("ad: rewarded ad played to its end");
        GameObject.Find("GM").SendMessage("获取3倍金币回调");
    }
}
