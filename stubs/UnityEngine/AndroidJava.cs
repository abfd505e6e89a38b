// Stand-in for the phone behind Unity's AndroidJavaClass/AndroidJavaObject: a phone with no SIM card.
// SIM and network country "", phone type 0; the time zone is this machine's. A test may set the answers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class AndroidPhone
    {
        public static string SimCountryIso = "", NetworkCountryIso = "";
        public static int PhoneType = 0;
        public static string TimeZoneId = TimeZoneInfo.Local.Id;
    }

    public class AndroidJavaObject
    {
        protected readonly string className;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        static readonly Dictionary<string, Func<object[], object>> Calls = new Dictionary<string, Func<object[], object>>
        {
            ["android.app.Activity.getSystemService"] = a => (string)a[0] == "phone" ? new AndroidJavaObject("android.telephony.TelephonyManager") : null,
            ["android.telephony.TelephonyManager.getSimCountryIso"] = a => AndroidPhone.SimCountryIso,
            ["android.telephony.TelephonyManager.getNetworkCountryIso"] = a => AndroidPhone.NetworkCountryIso,
            ["android.telephony.TelephonyManager.getPhoneType"] = a => AndroidPhone.PhoneType,
            ["java.util.TimeZone.getID"] = a => AndroidPhone.TimeZoneId,
            ["java.util.TimeZone.getDefault"] = a => new AndroidJavaObject("java.util.TimeZone"),
        };
        static readonly Dictionary<string, object> Fields = new Dictionary<string, object>
        {
            ["com.unity3d.player.UnityPlayer.currentActivity"] = new AndroidJavaObject("android.app.Activity"),
            ["android.content.Context.TELEPHONY_SERVICE"] = "phone",
            ["android.telephony.TelephonyManager.PHONE_TYPE_CDMA"] = 2,
        };

        public T Call<T>(string methodName, params object[] args) =>
            Calls.TryGetValue(className + "." + methodName, out var f) ? (T)f(args) : throw new Exception("java.lang.NoSuchMethodError: " + methodName);
        /// <summary>
        /// CallStatic looks up the same table as Call here, so static and instance methods are not
        /// told apart, unlike Unity, where CallStatic invokes a static Java method.
        /// </summary>
        public T CallStatic<T>(string methodName, params object[] args) => Call<T>(methodName, args);
        public T GetStatic<T>(string fieldName) =>
            Fields.TryGetValue(className + "." + fieldName, out var v) ? (T)v : throw new Exception("java.lang.NoSuchFieldError: " + fieldName);
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
