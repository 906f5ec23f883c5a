// Stand-in for the Google sign-in and games service of the Android plugin. There is no account
// here: sign-in always answers not signed in.
using System;
using System.Collections.Generic;

namespace SA.Android.GMS.Auth
{
    public class AN_SignInResult
    {
        public bool IsSucceeded { get; }

        public AN_SignInResult(bool isSucceeded)
        {
            IsSucceeded = isSucceeded;
        }
    }

    public static class AN_GoogleSignIn
    {
        public static Dictionary<string, int> reportedProgress = new Dictionary<string, int>();

        public static void SignIn(Action<AN_SignInResult> callback)
        {
            callback(new AN_SignInResult(false));
        }

        public static void ReportProgress(string achievement, int value)
        {
            reportedProgress[achievement] = value;
        }
    }
}
