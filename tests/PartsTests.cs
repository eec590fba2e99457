/*
 * Checks which ad network AdsManager tries first, that the back key quits, and
 * TimedObjectDestructor timing with and without detached children.
 */
using System.Reflection;
using admob;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityStandardAssets.Utility;
using Xunit;

public class PartsTests : SceneTest
{
    [Fact]
    public void AdsManagerTriesItsFirstNetworkThenTheOther()
    {
        Menu();
        Advertisement.Ready = true;
        // With only the Unity ad ready, ShowInterstitialAndUnity falls back to it. The next call,
        // with only AdMob ready, checks the mirrored fallback.
        AdsManager.Instance.ShowInterstitialAndUnity();
        Assert.False(Advertisement.IsReady());

        Admob.Instance().interstitialReady = true;
        AdsManager.Instance.ShowUnityAddAndAdmob();
        Assert.False(Admob.Instance().isInterstitialReady());

        // With both ready, only the AdMob interstitial is shown and the Unity ad stays ready.
        Advertisement.Ready = Admob.Instance().interstitialReady = true;
        AdsManager.Instance.ShowInterstitialAndUnity();
        Assert.True(Advertisement.IsReady());
        Assert.False(Admob.Instance().isInterstitialReady());
    }

    [Fact]
    public void TheBackKeyQuitsWhenNoStartAppAdTakesIt()
    {
        Menu();
        Example.Run("key Escape");
        Assert.Contains("Application.Quit", Printed.ToString());
    }

    [Fact]
    public void TimedObjectDestructorDestroysItsObjectAfterTheTimeOut()
    {
        Game(1);
        GameObject effect = GameObject.Find("Effect");
        // The Effect object survives 0.9 s and is gone by 1.1 s. A destroyed Unity object converts
        // to false.
        Example.Run("wait 0.9");
        Assert.True(effect);
        Example.Run("wait 0.2");
        Assert.False(effect);

        var smoke = new GameObject("Smoke");
        var spark = new GameObject("Spark");
        spark.transform.SetParent(smoke.transform);
        var destructor = smoke.AddComponent<TimedObjectDestructor>();
        // The private detach flag is set through reflection, so Spark outlives Smoke's
        // destruction.
        typeof(TimedObjectDestructor).GetField("m_DetachChildren", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(destructor, true);
        Example.Run("wait 1.1");
        Assert.False(smoke);
        Assert.True(spark);
    }
}
