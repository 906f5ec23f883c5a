// Stand-in for the Google sign-in and games service of the Android plugin. There is no account
// here: sign-in always answers not signed in.
using System;
using System.Collections.Generic;
using SA.Foundation.Templates;

namespace SA.Android.GMS.Auth
{
    public static class AN_GoogleSignIn
    {
        public static Dictionary<string, int> reportedProgress = new Dictionary<string, int>();

        public static void SignIn(Action<SA_Result> callback)
        {
            callback(new SA_Result(false));
        }

        public static void ReportProgress(string achievement, int value)
        {
            reportedProgress[achievement] = value;
        }
    }
}
