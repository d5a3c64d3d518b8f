// Stand-ins for the ads, billing and analytics SDK that C_Core calls (YManager, YPurchaseBridge,
// YFirebase). No ad, store or analytics service is reached: each call is recorded for the host to
// print. A purchase answers unpaid unless a test itself has set m_answerPaid.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class SdkCalls
{
    /// <summary>Every SDK call in order, e.g. "YManager.InterstitialShow".</summary>
    public static readonly List<string> ms_calls = new List<string>();
    public static event Action<string> Called;
    internal static void Record(string call) { ms_calls.Add(call); if (Called != null) Called(call); }
}

public static class YManager
{
    /// <summary>Set by AppTryExit: the host's loop stops when it sees it.</summary>
    public static bool m_exitRequested;

    public static bool Create() { SdkCalls.Record("YManager.Create"); return true; }
    public static void BannerHide() { SdkCalls.Record("YManager.BannerHide"); }
    public static void InterstitialShow() { SdkCalls.Record("YManager.InterstitialShow"); }
    public static void AppTryExit() { SdkCalls.Record("YManager.AppTryExit"); m_exitRequested = true; }
    public static void RateApp() { SdkCalls.Record("YManager.RateApp"); }
    public static void OpenSite() { SdkCalls.Record("YManager.OpenSite"); }
}

public static class YPurchaseBridge
{
    /// <summary>Only a test's own call may set this; the store then answers paid.</summary>
    public static bool m_answerPaid;
    /// <summary>The object whose AdsHide receives a paid purchase, as the store's callback would.</summary>
    public static string m_callbackObject = "C_Core";

    public static void Create() { SdkCalls.Record("YPurchaseBridge.Create"); }

    public static void BuyNonConsumable(int product)
    {
        SdkCalls.Record("YPurchaseBridge.BuyNonConsumable(" + product + ")");
        if (!m_answerPaid)
        {
            SdkCalls.Record("YPurchaseBridge: unpaid");
            return;
        }
        SdkCalls.Record("YPurchaseBridge: paid");
        GameObject.Find(m_callbackObject).SendMessage("AdsHide");
    }
}

public static class YFirebase
{
    public static void Init() { SdkCalls.Record("YFirebase.Init"); }
}
