/*
 * Checks the NoAds button with the purchase bridge answering unpaid or paid, using the host's
 * "sdk: " log lines and button states. Unpaid keeps the button and banner and lets one
 * interstitial show after Play. Paid hides both, shows none after Play and Back, and keeps NoAds
 * off once the menu is idle.
 */
using System.Linq;
using Xunit;

public class C_NoAdsTests
{
    static int f_Interstitials(C_ExampleHost host) { return C_Play.f_Count(host, "sdk: YManager.InterstitialShow"); }

    [Fact]
    public void NoAds_AnsweredUnpaid_LeavesButtonBannerAndInterstitials()
    {
        C_ExampleHost host = C_Play.f_Start();
        host.f_Tap("NoAds");
        host.f_Wait(1);
        Assert.Contains("sdk: YPurchaseBridge.BuyNonConsumable(0)", host.ml_lines);
        Assert.Contains("sdk: YPurchaseBridge: unpaid", host.ml_lines);
        Assert.DoesNotContain("sdk: YManager.BannerHide", host.ml_lines);
        Assert.True(host.mc_Scene.mc_UIPanel.f_GetButton(C_Enums.Button.NoAds).f_GetState());
        host.f_Tap("Play");
        host.f_Wait(4);
        Assert.Equal(1, f_Interstitials(host));
    }

    [Fact]
    public void NoAds_AnsweredPaid_HidesTheButtonAndBanner_StopsInterstitials_AndStaysOutOfTheMenu()
    {
        C_ExampleHost host = C_Play.f_Start();
        // Set before the tap, so the purchase the tap starts is answered as paid.
        YPurchaseBridge.m_answerPaid = true;
        host.f_Tap("NoAds");
        host.f_Wait(1);
        Assert.Contains("sdk: YManager.BannerHide", host.ml_lines);
        Assert.False(host.mc_Scene.mc_UIPanel.f_GetButton(C_Enums.Button.NoAds).f_GetState());
        host.f_Tap("Play");
        host.f_Wait(4);
        Assert.Equal(C_Enums.SceneType.WaitingRoom, host.f_Scenes().f_GetCurrentMainScene());
        host.f_Tap("Back");
        host.f_Wait(4);
        Assert.Equal(C_Enums.MainSceneStage.Idle, host.f_Scenes().f_GetScene(C_Enums.SceneType.MainMenu).f_GetStep());
        Assert.Equal(0, f_Interstitials(host));
        C_Button noAds = host.mc_Scene.mc_UIPanel.f_GetButton(C_Enums.Button.NoAds);
        // Neither the state nor the on-scene state of NoAds may be on once the main menu is back
        // at Idle.
        Assert.False(noAds.f_GetState() || noAds.f_GetOnSceneState());
        Assert.True(host.mc_Scene.mc_UIPanel.f_GetButton(C_Enums.Button.Play).f_GetState());
    }
}
