// Stand-ins for the joystick asset (CnControls) and the ad service (ConsoliAds): called members only.
// The joystick answers what the host set; the ad service prints what is asked and shows no ad.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CnControls
{
    public static class CnInputManager
    {
        internal static readonly Dictionary<string, float> values = new Dictionary<string, float>();

        public static void Set(string name, float value)
        {
            values[name] = value;
        }

        public static float GetAxis(string axisName)
        {
            float value;
            return values.TryGetValue(axisName, out value) ? value : 0f;
        }

        public static bool GetButton(string buttonName)
        {
            return GetAxis(buttonName) != 0f;
        }
    }

    public class SimpleJoystick : MonoBehaviour
    {
        public string HorizontalAxisName = "Horizontal";
        public string VerticalAxisName = "Vertical";

        /// <summary>
        /// Letting go of the stick returns its axes to 0.
        /// </summary>
        public void OnPointerUp(object eventData)
        {
            CnInputManager.Set(HorizontalAxisName, 0f);
            CnInputManager.Set(VerticalAxisName, 0f);
        }
    }
}

public class ConsoliAds
{
    public static readonly ConsoliAds Instance = new ConsoliAds();
    public string rateUsURL = "";

    public void LogScreen(string screenName)
    {
        Console.WriteLine("Ads log screen: " + screenName);
    }

    public string RateUsURL()
    {
        return rateUsURL;
    }
}

public static class ConsoliGSSUtills
{
    /// <summary>
    /// What was asked of the service, in order.
    /// </summary>
    public static readonly List<string> asked = new List<string>();

    private static void Ask(string call)
    {
        asked.Add(call);
        Console.WriteLine("Ads: " + call);
    }

    public static void logScreen(string screenName)
    {
        Ask("logScreen " + screenName);
    }

    public static void hideBanner()
    {
        Ask("hideBanner");
    }

    public static void showAd(int placeholder)
    {
        Ask("showAd " + placeholder);
    }
}
