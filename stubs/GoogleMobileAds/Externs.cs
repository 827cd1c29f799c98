// Stand-in for the Google Mobile Ads plugin's native iOS side (GoogleMobileAds.iOS.Externs): it
// records each request that GoogleMobileAds/iOS/Utils.cs builds, so what reached it can be read back.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.iOS
{
    public class NativeRequest
    {
        public List<string> keywords = new List<string>(), testDevices = new List<string>();
        public int[] birthday;
        public int? gender;
        public bool? childDirected;
        public Dictionary<string, string> extras = new Dictionary<string, string>();
        public string requestAgent;
    }

    public static class Externs
    {
        public static readonly List<NativeRequest> requests = new List<NativeRequest>();

        static NativeRequest At(IntPtr request) { return requests[(int)request - 1]; }

        /// <summary>
        /// A request handle here is the request's 1-based position in requests, not a native
        /// pointer as in the real plugin.
        /// </summary>
        public static IntPtr GADUCreateRequest()
        {
            requests.Add(new NativeRequest());
            return (IntPtr)requests.Count;
        }
        public static void GADUAddKeyword(IntPtr request, string keyword) { At(request).keywords.Add(keyword); }
        public static void GADUAddTestDevice(IntPtr request, string deviceId) { At(request).testDevices.Add(deviceId); }
        public static void GADUSetBirthday(IntPtr request, int year, int month, int day) { At(request).birthday = new[] { year, month, day }; }
        public static void GADUSetGender(IntPtr request, int genderCode) { At(request).gender = genderCode; }
        public static void GADUTagForChildDirectedTreatment(IntPtr request, bool childDirectedTreatment) { At(request).childDirected = childDirectedTreatment; }
        public static void GADUSetExtra(IntPtr request, string key, string value) { At(request).extras[key] = value; }
        public static void GADUSetRequestAgent(IntPtr request, string requestAgent) { At(request).requestAgent = requestAgent; }
    }
}
