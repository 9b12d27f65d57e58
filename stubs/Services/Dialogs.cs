// Stand-in for the native Android/iOS dialogs and toast. A dialog waits for the choice that the
// host or a test makes with Answer; a toast is logged.
using System;
using UnityEngine;

public enum AndroidDialogResult { YES, NO, CLOSED }
public enum IOSDialogResult { YES, NO }

public class AndroidDialog
{
    /// <summary>The dialog on screen, if any.</summary>
    public static AndroidDialog shown;
    public event Action<AndroidDialogResult> ActionComplete;

    public static AndroidDialog Create(string title, string message)
    {
        return shown = new AndroidDialog();
    }

    public void Answer(AndroidDialogResult result)
    {
        if (shown == this) shown = null;
        ActionComplete?.Invoke(result);
    }
}

public static class AndroidToast
{
    public static void ShowToastNotification(string text) { Debug.Log("Toast: " + text); }
}

/// <summary>Resets every service stand-in's state for a fresh start (Engine.Reset).</summary>
static class Services
{
    internal static void Reset()
    {
        ChartboostSDK.Chartboost.Reset();
        GoogleMobileAds.Api.AdView.failingLoads = 0;
        AdColony.Reset();
        UnityEngine.Advertisements.Advertisement.Reset();
        GooglePlayConnection.ResetState();
        GooglePlayManager.ResetState();
        GameCenterManager.Reset();
        AndroidDialog.shown = null;
    }
}
