/*
 * Gives managed code access to eight natively implemented event kinds through P/Invoke, each one
 * handled as an opaque IntPtr. Every kind uses the same call order: Create returns the handle,
 * setters store fixed fields or key/value entries on it, Post acts on the filled handle, and
 * Destroy ends its use. Each public wrapper passes its arguments unchanged to the matching extern.
 * All wrappers except Create and Destroy run the native int status through castIntToResult, so
 * callers see a Result value. The class holds no state; the handle is the only thing shared
 * between calls, and the caller keeps it from Create to Destroy.
 */
using System;
using System.Runtime.InteropServices;

namespace GoliathSimple
{
    /// <summary>
    /// Internal, so only code in the same assembly can reach these wrappers. Every member is static
    /// and there are no fields, so the class is used through its type name and concurrent callers
    /// share nothing on the managed side.
    /// </summary>
    internal class Implementation
    {
        #region dllimport_functions
        /// <summary>
        /// The library name "__Internal" asks the runtime (as in Mono) to find the symbol in the
        /// running executable itself rather than in a separately loaded library. Cdecl must match
        /// how the native function is declared, because under cdecl the caller pops the arguments
        /// and a mismatch corrupts the stack. The returned IntPtr is an opaque handle that the
        /// managed side never dereferences.
        /// </summary>
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern System.IntPtr goliathSimpleInitCreate();
        /// <summary>
        /// With no CharSet given, the string is marshalled as a null-terminated narrow-character
        /// buffer for the duration of the call. A null C# string arrives as a null pointer; nothing
        /// on this side checks for that case.
        /// </summary>
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleInitSetServerVersion(System.IntPtr ev, string value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleInitSetLoginType(System.IntPtr ev, string value);
        /// <summary>
        /// Keyed setters take a string key plus a typed value. A C# long is always 64 bits, so the
        /// native parameter must be a 64-bit integer on every platform for the stack layout to line
        /// up.
        /// </summary>
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleInitSetLong(System.IntPtr ev, string key, long value);
        /// <summary>
        /// The int overload sends a 32-bit value. A caller holding a long larger than int.MaxValue,
        /// for example 3000000000, needs SetLong, since converting it to int would change the
        /// number.
        /// </summary>
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleInitSetInt(System.IntPtr ev, string key, int value);
        /// <summary>
        /// Doubles cross unchanged as 8-byte IEEE 754 values, so NaN and the infinities reach the
        /// native side as they are.
        /// </summary>
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleInitSetDouble(System.IntPtr ev, string key, double value);
        /// <summary>
        /// Without a MarshalAs attribute, a bool parameter is marshalled as a 4-byte integer (1 for
        /// true, 0 for false), so the native parameter has to be 4 bytes wide rather than a 1-byte
        /// bool.
        /// </summary>
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleInitSetBoolean(System.IntPtr ev, string key, bool value);
        /// <summary>
        /// Both key and value are marshalled as narrow strings. Any character that the narrow
        /// encoding cannot represent may be altered on the way through.
        /// </summary>
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleInitSetString(System.IntPtr ev, string key, string value);
        /// <summary>
        /// The date goes across as text. No parsing or format check happens here, so whether a
        /// given string is accepted shows up only in the returned status.
        /// </summary>
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleInitSetDate(System.IntPtr ev, string key, string value);
        /// <summary>
        /// This is the component form of the date setter. The three ints are sent without any range
        /// check, so values such as month 13 or day 0 reach the native function unchanged.
        /// </summary>
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleInitSetDateComponents(System.IntPtr ev, string key, int year, int month, int day);
        /// <summary>
        /// A decimal goes across as text, which keeps the digits exactly as written. A double could
        /// not hold a value such as 0.1 exactly.
        /// </summary>
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleInitSetDecimal(System.IntPtr ev, string key, string value);
        /// <summary>
        /// Post takes only the handle and returns an int status, which the wrapper converts like
        /// every setter status.
        /// </summary>
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleInitPost(System.IntPtr ev);
        /// <summary>
        /// Destroy returns nothing, so the wrapper has no status to report. It is the last call
        /// made with a handle in this group.
        /// </summary>
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern void goliathSimpleInitDestroy(System.IntPtr ev);
        /// <summary>
        /// ClientInit has its own Create. Its handle is also a plain IntPtr, so the type system
        /// does not stop a handle from another group being passed here; the caller has to keep each
        /// handle with the group that made it.
        /// </summary>
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern System.IntPtr goliathSimpleClientInitCreate();
        /// <summary>
        /// Fixed setters like this one take no key. The field is named by the function itself, and
        /// only the value is passed, here as a bool using the 4-byte marshalling described above.
        /// </summary>
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleClientInitSetDeviceCompromised(System.IntPtr ev, bool value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleClientInitSetNotificationsEnabled(System.IntPtr ev, bool value);
        /// <summary>
        /// The keyless string setters in this group all share this shape: a handle and one string
        /// value, with nothing formatted or validated on the managed side.
        /// </summary>
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleClientInitSetPushToken(System.IntPtr ev, string value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleClientInitSetClientGameVersion(System.IntPtr ev, string value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleClientInitSetAdvertisingTrackingEnabled(System.IntPtr ev, bool value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleClientInitSetFacebookId(System.IntPtr ev, string value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleClientInitSetFacebookIdForBusiness(System.IntPtr ev, string value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleClientInitSetGooglePlusId(System.IntPtr ev, string value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleClientInitSetGoogleGamerId(System.IntPtr ev, string value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleClientInitSetNorronorId(System.IntPtr ev, string value);
        /// <summary>
        /// Date of birth is a plain string here, unlike the keyed date setters that also accept
        /// year, month and day as separate ints.
        /// </summary>
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleClientInitSetDateOfBirth(System.IntPtr ev, string value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleClientInitSetGender(System.IntPtr ev, string value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleClientInitSetEmail(System.IntPtr ev, string value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleClientInitSetDisplayName(System.IntPtr ev, string value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleClientInitSetNotificationId(System.IntPtr ev, string value);
        /// <summary>
        /// From here the ClientInit group repeats the same eight keyed setters as Init. A
        /// maintainer changing one group's keyed signatures has to keep all eight groups in step,
        /// since the wrappers below mirror them one to one.
        /// </summary>
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleClientInitSetLong(System.IntPtr ev, string key, long value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleClientInitSetInt(System.IntPtr ev, string key, int value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleClientInitSetDouble(System.IntPtr ev, string key, double value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleClientInitSetBoolean(System.IntPtr ev, string key, bool value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleClientInitSetString(System.IntPtr ev, string key, string value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleClientInitSetDate(System.IntPtr ev, string key, string value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleClientInitSetDateComponents(System.IntPtr ev, string key, int year, int month, int day);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleClientInitSetDecimal(System.IntPtr ev, string key, string value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleClientInitPost(System.IntPtr ev);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern void goliathSimpleClientInitDestroy(System.IntPtr ev);
        /// <summary>
        /// Session has no keyless fields at all. Its externs are only Create, the eight keyed
        /// setters, Post and Destroy.
        /// </summary>
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern System.IntPtr goliathSimpleSessionCreate();
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleSessionSetLong(System.IntPtr ev, string key, long value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleSessionSetInt(System.IntPtr ev, string key, int value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleSessionSetDouble(System.IntPtr ev, string key, double value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleSessionSetBoolean(System.IntPtr ev, string key, bool value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleSessionSetString(System.IntPtr ev, string key, string value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleSessionSetDate(System.IntPtr ev, string key, string value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleSessionSetDateComponents(System.IntPtr ev, string key, int year, int month, int day);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleSessionSetDecimal(System.IntPtr ev, string key, string value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleSessionPost(System.IntPtr ev);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern void goliathSimpleSessionDestroy(System.IntPtr ev);
        /// <summary>
        /// InAppPurchase carries the largest set of keyless fields, all of them strings. Numeric
        /// values such as the purchase value and local price are sent as text.
        /// </summary>
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern System.IntPtr goliathSimpleInAppPurchaseCreate();
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleInAppPurchaseSetEventId(System.IntPtr ev, string value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleInAppPurchaseSetPurchaseValue(System.IntPtr ev, string value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleInAppPurchaseSetProductId(System.IntPtr ev, string value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleInAppPurchaseSetProductFamily(System.IntPtr ev, string value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleInAppPurchaseSetProductSubFamily(System.IntPtr ev, string value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleInAppPurchaseSetLocalCurrency(System.IntPtr ev, string value);
        /// <summary>
        /// Local price is text, so the caller decides its formatting (for example "4.99"). No
        /// culture-specific conversion happens here.
        /// </summary>
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleInAppPurchaseSetLocalPrice(System.IntPtr ev, string value);
        /// <summary>
        /// The receipt and signed receipt are separate string fields, each marshalled in full for
        /// the call. Their length is bounded only by what the native side accepts.
        /// </summary>
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleInAppPurchaseSetReceipt(System.IntPtr ev, string value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleInAppPurchaseSetSignedReceipt(System.IntPtr ev, string value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleInAppPurchaseSetTransactionId(System.IntPtr ev, string value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleInAppPurchaseSetLong(System.IntPtr ev, string key, long value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleInAppPurchaseSetInt(System.IntPtr ev, string key, int value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleInAppPurchaseSetDouble(System.IntPtr ev, string key, double value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleInAppPurchaseSetBoolean(System.IntPtr ev, string key, bool value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleInAppPurchaseSetString(System.IntPtr ev, string key, string value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleInAppPurchaseSetDate(System.IntPtr ev, string key, string value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleInAppPurchaseSetDateComponents(System.IntPtr ev, string key, int year, int month, int day);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleInAppPurchaseSetDecimal(System.IntPtr ev, string key, string value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleInAppPurchasePost(System.IntPtr ev);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern void goliathSimpleInAppPurchaseDestroy(System.IntPtr ev);
        /// <summary>
        /// VirtualCurrencyPurchase mirrors the product fields of InAppPurchase but replaces the
        /// price fields with a currency name and amount.
        /// </summary>
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern System.IntPtr goliathSimpleVirtualCurrencyPurchaseCreate();
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleVirtualCurrencyPurchaseSetEventId(System.IntPtr ev, string value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleVirtualCurrencyPurchaseSetCurrencyName(System.IntPtr ev, string value);
        /// <summary>
        /// The currency amount is a string rather than a number, so a value like "250" is passed as
        /// characters and any parsing is left to the native side.
        /// </summary>
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleVirtualCurrencyPurchaseSetCurrencyAmount(System.IntPtr ev, string value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleVirtualCurrencyPurchaseSetProductId(System.IntPtr ev, string value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleVirtualCurrencyPurchaseSetProductFamily(System.IntPtr ev, string value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleVirtualCurrencyPurchaseSetProductSubFamily(System.IntPtr ev, string value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleVirtualCurrencyPurchaseSetLong(System.IntPtr ev, string key, long value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleVirtualCurrencyPurchaseSetInt(System.IntPtr ev, string key, int value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleVirtualCurrencyPurchaseSetDouble(System.IntPtr ev, string key, double value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleVirtualCurrencyPurchaseSetBoolean(System.IntPtr ev, string key, bool value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleVirtualCurrencyPurchaseSetString(System.IntPtr ev, string key, string value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleVirtualCurrencyPurchaseSetDate(System.IntPtr ev, string key, string value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleVirtualCurrencyPurchaseSetDateComponents(System.IntPtr ev, string key, int year, int month, int day);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleVirtualCurrencyPurchaseSetDecimal(System.IntPtr ev, string key, string value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleVirtualCurrencyPurchasePost(System.IntPtr ev);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern void goliathSimpleVirtualCurrencyPurchaseDestroy(System.IntPtr ev);
        /// <summary>
        /// Match adds a match id and a duration to the keyed setters.
        /// </summary>
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern System.IntPtr goliathSimpleMatchCreate();
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleMatchSetMatchId(System.IntPtr ev, string value);
        /// <summary>
        /// Duration is the only keyless numeric field in the whole class. It is a 64-bit integer
        /// with no key, and no unit is expressed in the signature.
        /// </summary>
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleMatchSetDuration(System.IntPtr ev, long value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleMatchSetLong(System.IntPtr ev, string key, long value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleMatchSetInt(System.IntPtr ev, string key, int value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleMatchSetDouble(System.IntPtr ev, string key, double value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleMatchSetBoolean(System.IntPtr ev, string key, bool value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleMatchSetString(System.IntPtr ev, string key, string value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleMatchSetDate(System.IntPtr ev, string key, string value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleMatchSetDateComponents(System.IntPtr ev, string key, int year, int month, int day);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleMatchSetDecimal(System.IntPtr ev, string key, string value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleMatchPost(System.IntPtr ev);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern void goliathSimpleMatchDestroy(System.IntPtr ev);
        /// <summary>
        /// ConfigUpdate takes two version strings, new and old, as separate keyless calls. Nothing
        /// here compares them or requires that both are set before Post.
        /// </summary>
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern System.IntPtr goliathSimpleConfigUpdateCreate();
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleConfigUpdateSetNewVersion(System.IntPtr ev, string value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleConfigUpdateSetOldVersion(System.IntPtr ev, string value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleConfigUpdateSetLong(System.IntPtr ev, string key, long value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleConfigUpdateSetInt(System.IntPtr ev, string key, int value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleConfigUpdateSetDouble(System.IntPtr ev, string key, double value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleConfigUpdateSetBoolean(System.IntPtr ev, string key, bool value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleConfigUpdateSetString(System.IntPtr ev, string key, string value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleConfigUpdateSetDate(System.IntPtr ev, string key, string value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleConfigUpdateSetDateComponents(System.IntPtr ev, string key, int year, int month, int day);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleConfigUpdateSetDecimal(System.IntPtr ev, string key, string value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimpleConfigUpdatePost(System.IntPtr ev);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern void goliathSimpleConfigUpdateDestroy(System.IntPtr ev);
        /// <summary>
        /// PrivacyPolicyConsent has three keyless string fields (step, click result and context)
        /// plus the usual keyed setters.
        /// </summary>
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern System.IntPtr goliathSimplePrivacyPolicyConsentCreate();
        /// <summary>
        /// The step is text rather than an int, so any ordering between steps is not expressed in
        /// this signature.
        /// </summary>
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimplePrivacyPolicyConsentSetStep(System.IntPtr ev, string value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimplePrivacyPolicyConsentSetClickResult(System.IntPtr ev, string value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimplePrivacyPolicyConsentSetContext(System.IntPtr ev, string value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimplePrivacyPolicyConsentSetLong(System.IntPtr ev, string key, long value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimplePrivacyPolicyConsentSetInt(System.IntPtr ev, string key, int value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimplePrivacyPolicyConsentSetDouble(System.IntPtr ev, string key, double value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimplePrivacyPolicyConsentSetBoolean(System.IntPtr ev, string key, bool value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimplePrivacyPolicyConsentSetString(System.IntPtr ev, string key, string value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimplePrivacyPolicyConsentSetDate(System.IntPtr ev, string key, string value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimplePrivacyPolicyConsentSetDateComponents(System.IntPtr ev, string key, int year, int month, int day);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimplePrivacyPolicyConsentSetDecimal(System.IntPtr ev, string key, string value);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern int goliathSimplePrivacyPolicyConsentPost(System.IntPtr ev);
        [DllImport("__Internal", CallingConvention = CallingConvention.Cdecl)]
        static extern void goliathSimplePrivacyPolicyConsentDestroy(System.IntPtr ev);
        #endregion

        /// <summary>
        /// Turns a native status code into Result. Enum.IsDefined succeeds only for an int equal to
        /// a declared Result member. It requires the int to match Result's underlying type, and
        /// throws ArgumentException if Result is based on another integer type.
        /// </summary>
        private static Result castIntToResult(int value)
        {
            // IsDefined checks single declared values, not combinations. If Result had flag
            // members 1 and 2, the value 3 would still count as undefined.
            if (Enum.IsDefined(typeof(Result), value))
                return (Result)value;

            // Any code with no matching member becomes InvalidResult instead of an out-of-range
            // enum value. For example, a native return of 12345 with no member of that value maps
            // to InvalidResult, so callers can switch over Result without handling stray numbers.
            return Result.InvalidResult;
        }

        #region init_wrapper
        /// <summary>
        /// Returns the handle exactly as the native side gave it. There is no check against
        /// IntPtr.Zero, so a failed creation is not visible until a later call reports a status.
        /// </summary>
        static public System.IntPtr InitCreate() { return goliathSimpleInitCreate(); }
        /// <summary>
        /// Keyless setters like this one follow one pattern: forward the handle and value, then
        /// convert the int status to Result.
        /// </summary>
        static public Result InitSetServerVersion(System.IntPtr ev, string value) { return castIntToResult(goliathSimpleInitSetServerVersion(ev, value)); }
        /// <summary>
        /// The login type is free text here; no set of allowed values is enforced on the managed
        /// side.
        /// </summary>
        static public Result InitSetLoginType(System.IntPtr ev, string value) { return castIntToResult(goliathSimpleInitSetLoginType(ev, value)); }
        /// <summary>
        /// Keyed wrappers keep the native key string unchanged. Whether a repeated key replaces an
        /// earlier value or is rejected is decided natively and reported only through the Result.
        /// </summary>
        static public Result InitSetLong(System.IntPtr ev, string key, long value) { return castIntToResult(goliathSimpleInitSetLong(ev, key, value)); }
        /// <summary>
        /// The int and long wrappers call different externs, so the same number sent through each
        /// may be stored with a different width.
        /// </summary>
        static public Result InitSetInt(System.IntPtr ev, string key, int value) { return castIntToResult(goliathSimpleInitSetInt(ev, key, value)); }
        static public Result InitSetDouble(System.IntPtr ev, string key, double value) { return castIntToResult(goliathSimpleInitSetDouble(ev, key, value)); }
        /// <summary>
        /// The bool goes through the 4-byte default marshalling before reaching the native Boolean
        /// setter.
        /// </summary>
        static public Result InitSetBoolean(System.IntPtr ev, string key, bool value) { return castIntToResult(goliathSimpleInitSetBoolean(ev, key, value)); }
        static public Result InitSetString(System.IntPtr ev, string key, string value) { return castIntToResult(goliathSimpleInitSetString(ev, key, value)); }
        /// <summary>
        /// The string form of the date setter maps to the native SetDate.
        /// </summary>
        static public Result InitSetDate(System.IntPtr ev, string key, string value) { return castIntToResult(goliathSimpleInitSetDate(ev, key, value)); }
        /// <summary>
        /// This overload shares the managed name SetDate but calls the native SetDateComponents.
        /// Overload resolution picks it whenever three ints follow the key, and a renamed native
        /// symbol would need updating here, not under a SetDateComponents wrapper.
        /// </summary>
        static public Result InitSetDate(System.IntPtr ev, string key, int year, int month, int day) { return castIntToResult(goliathSimpleInitSetDateComponents(ev, key, year, month, day)); }
        /// <summary>
        /// The caller must format the decimal as text before the call; this wrapper adds no
        /// formatting.
        /// </summary>
        static public Result InitSetDecimal(System.IntPtr ev, string key, string value) { return castIntToResult(goliathSimpleInitSetDecimal(ev, key, value)); }
        /// <summary>
        /// Post is separate from the setters, so everything meant for this event has to be set
        /// before it. The wrapper does not stop setters from being called afterwards.
        /// </summary>
        static public Result InitPost(System.IntPtr ev) { return castIntToResult(goliathSimpleInitPost(ev)); }
        /// <summary>
        /// Destroy has no Result, so a failure inside the native call cannot be reported here. The
        /// handle remains a plain IntPtr in the caller's hands after this returns.
        /// </summary>
        static public void InitDestroy(System.IntPtr ev) { goliathSimpleInitDestroy(ev); }
         
        #endregion
 
        #region clientInit_wrapper
        /// <summary>
        /// The ClientInit wrappers mirror the externs one to one; the handle returned here goes to
        /// every ClientInit call below.
        /// </summary>
        static public System.IntPtr ClientInitCreate() { return goliathSimpleClientInitCreate(); }
        /// <summary>
        /// A bool keyless field, converted to Result like the string fields.
        /// </summary>
        static public Result ClientInitSetDeviceCompromised(System.IntPtr ev, bool value) { return castIntToResult(goliathSimpleClientInitSetDeviceCompromised(ev, value)); }
        static public Result ClientInitSetNotificationsEnabled(System.IntPtr ev, bool value) { return castIntToResult(goliathSimpleClientInitSetNotificationsEnabled(ev, value)); }
        /// <summary>
        /// The push token is passed as plain text; an empty string and null are forwarded as they
        /// are, with no substitution.
        /// </summary>
        static public Result ClientInitSetPushToken(System.IntPtr ev, string value) { return castIntToResult(goliathSimpleClientInitSetPushToken(ev, value)); }
        static public Result ClientInitSetClientGameVersion(System.IntPtr ev, string value) { return castIntToResult(goliathSimpleClientInitSetClientGameVersion(ev, value)); }
        /// <summary>
        /// This flag takes a bool value like the other two switches in the group, and each goes
        /// through the 4-byte marshalling.
        /// </summary>
        static public Result ClientInitSetAdvertisingTrackingEnabled(System.IntPtr ev, bool value) { return castIntToResult(goliathSimpleClientInitSetAdvertisingTrackingEnabled(ev, value)); }
        static public Result ClientInitSetFacebookId(System.IntPtr ev, string value) { return castIntToResult(goliathSimpleClientInitSetFacebookId(ev, value)); }
        static public Result ClientInitSetFacebookIdForBusiness(System.IntPtr ev, string value) { return castIntToResult(goliathSimpleClientInitSetFacebookIdForBusiness(ev, value)); }
        static public Result ClientInitSetGooglePlusId(System.IntPtr ev, string value) { return castIntToResult(goliathSimpleClientInitSetGooglePlusId(ev, value)); }
        static public Result ClientInitSetGoogleGamerId(System.IntPtr ev, string value) { return castIntToResult(goliathSimpleClientInitSetGoogleGamerId(ev, value)); }
        static public Result ClientInitSetNorronorId(System.IntPtr ev, string value) { return castIntToResult(goliathSimpleClientInitSetNorronorId(ev, value)); }
        /// <summary>
        /// Unlike InitSetDate, this wrapper has no component overload, so a date of birth must be
        /// built as a string by the caller.
        /// </summary>
        static public Result ClientInitSetDateOfBirth(System.IntPtr ev, string value) { return castIntToResult(goliathSimpleClientInitSetDateOfBirth(ev, value)); }
        static public Result ClientInitSetGender(System.IntPtr ev, string value) { return castIntToResult(goliathSimpleClientInitSetGender(ev, value)); }
        static public Result ClientInitSetEmail(System.IntPtr ev, string value) { return castIntToResult(goliathSimpleClientInitSetEmail(ev, value)); }
        static public Result ClientInitSetDisplayName(System.IntPtr ev, string value) { return castIntToResult(goliathSimpleClientInitSetDisplayName(ev, value)); }
        static public Result ClientInitSetNotificationId(System.IntPtr ev, string value) { return castIntToResult(goliathSimpleClientInitSetNotificationId(ev, value)); }
        /// <summary>
        /// The ClientInit keyed wrappers start here and repeat the Init set exactly, including the
        /// two SetDate overloads.
        /// </summary>
        static public Result ClientInitSetLong(System.IntPtr ev, string key, long value) { return castIntToResult(goliathSimpleClientInitSetLong(ev, key, value)); }
        static public Result ClientInitSetInt(System.IntPtr ev, string key, int value) { return castIntToResult(goliathSimpleClientInitSetInt(ev, key, value)); }
        static public Result ClientInitSetDouble(System.IntPtr ev, string key, double value) { return castIntToResult(goliathSimpleClientInitSetDouble(ev, key, value)); }
        static public Result ClientInitSetBoolean(System.IntPtr ev, string key, bool value) { return castIntToResult(goliathSimpleClientInitSetBoolean(ev, key, value)); }
        static public Result ClientInitSetString(System.IntPtr ev, string key, string value) { return castIntToResult(goliathSimpleClientInitSetString(ev, key, value)); }
        static public Result ClientInitSetDate(System.IntPtr ev, string key, string value) { return castIntToResult(goliathSimpleClientInitSetDate(ev, key, value)); }
        /// <summary>
        /// This wrapper also routes the three-int SetDate overload to the native SetDateComponents
        /// function.
        /// </summary>
        static public Result ClientInitSetDate(System.IntPtr ev, string key, int year, int month, int day) { return castIntToResult(goliathSimpleClientInitSetDateComponents(ev, key, year, month, day)); }
        static public Result ClientInitSetDecimal(System.IntPtr ev, string key, string value) { return castIntToResult(goliathSimpleClientInitSetDecimal(ev, key, value)); }
        /// <summary>
        /// Returns the converted status of the native post. InvalidResult here means the native
        /// side returned a code Result does not declare.
        /// </summary>
        static public Result ClientInitPost(System.IntPtr ev) { return castIntToResult(goliathSimpleClientInitPost(ev)); }
        /// <summary>
        /// Ends the ClientInit handle's use; it takes no status and does no null check.
        /// </summary>
        static public void ClientInitDestroy(System.IntPtr ev) { goliathSimpleClientInitDestroy(ev); }
         
        #endregion
 
        #region session_wrapper
        /// <summary>
        /// Session wrappers create a handle that can carry only keyed values, since no keyless
        /// setters exist for this kind.
        /// </summary>
        static public System.IntPtr SessionCreate() { return goliathSimpleSessionCreate(); }
        /// <summary>
        /// The key chooses the field here; the wrapper does no validation of the key, so an empty
        /// or repeated key is passed on as given.
        /// </summary>
        static public Result SessionSetLong(System.IntPtr ev, string key, long value) { return castIntToResult(goliathSimpleSessionSetLong(ev, key, value)); }
        static public Result SessionSetInt(System.IntPtr ev, string key, int value) { return castIntToResult(goliathSimpleSessionSetInt(ev, key, value)); }
        static public Result SessionSetDouble(System.IntPtr ev, string key, double value) { return castIntToResult(goliathSimpleSessionSetDouble(ev, key, value)); }
        static public Result SessionSetBoolean(System.IntPtr ev, string key, bool value) { return castIntToResult(goliathSimpleSessionSetBoolean(ev, key, value)); }
        static public Result SessionSetString(System.IntPtr ev, string key, string value) { return castIntToResult(goliathSimpleSessionSetString(ev, key, value)); }
        /// <summary>
        /// The string date form leaves parsing and format rules to the native side.
        /// </summary>
        static public Result SessionSetDate(System.IntPtr ev, string key, string value) { return castIntToResult(goliathSimpleSessionSetDate(ev, key, value)); }
        /// <summary>
        /// Three-int overload; for example (key, 2024, 2, 30) is forwarded as is, and only the
        /// native status can show whether February 30 is rejected.
        /// </summary>
        static public Result SessionSetDate(System.IntPtr ev, string key, int year, int month, int day) { return castIntToResult(goliathSimpleSessionSetDateComponents(ev, key, year, month, day)); }
        static public Result SessionSetDecimal(System.IntPtr ev, string key, string value) { return castIntToResult(goliathSimpleSessionSetDecimal(ev, key, value)); }
        /// <summary>
        /// Converts the native post status for the session handle.
        /// </summary>
        static public Result SessionPost(System.IntPtr ev) { return castIntToResult(goliathSimpleSessionPost(ev)); }
        /// <summary>
        /// The session handle's final call in this group.
        /// </summary>
        static public void SessionDestroy(System.IntPtr ev) { goliathSimpleSessionDestroy(ev); }
         
        #endregion
 
        #region inAppPurchase_wrapper
        /// <summary>
        /// The purchase handle from here is used by every InAppPurchase wrapper below.
        /// </summary>
        static public System.IntPtr InAppPurchaseCreate() { return goliathSimpleInAppPurchaseCreate(); }
        /// <summary>
        /// The event id is a caller-chosen string; nothing here generates or checks it for
        /// uniqueness.
        /// </summary>
        static public Result InAppPurchaseSetEventId(System.IntPtr ev, string value) { return castIntToResult(goliathSimpleInAppPurchaseSetEventId(ev, value)); }
        /// <summary>
        /// The purchase value is sent as text, so precision and format are whatever the caller
        /// writes.
        /// </summary>
        static public Result InAppPurchaseSetPurchaseValue(System.IntPtr ev, string value) { return castIntToResult(goliathSimpleInAppPurchaseSetPurchaseValue(ev, value)); }
        static public Result InAppPurchaseSetProductId(System.IntPtr ev, string value) { return castIntToResult(goliathSimpleInAppPurchaseSetProductId(ev, value)); }
        static public Result InAppPurchaseSetProductFamily(System.IntPtr ev, string value) { return castIntToResult(goliathSimpleInAppPurchaseSetProductFamily(ev, value)); }
        static public Result InAppPurchaseSetProductSubFamily(System.IntPtr ev, string value) { return castIntToResult(goliathSimpleInAppPurchaseSetProductSubFamily(ev, value)); }
        static public Result InAppPurchaseSetLocalCurrency(System.IntPtr ev, string value) { return castIntToResult(goliathSimpleInAppPurchaseSetLocalCurrency(ev, value)); }
        /// <summary>
        /// Currency and price are separate calls. Nothing here requires both to be set, or checks
        /// that they agree, before Post.
        /// </summary>
        static public Result InAppPurchaseSetLocalPrice(System.IntPtr ev, string value) { return castIntToResult(goliathSimpleInAppPurchaseSetLocalPrice(ev, value)); }
        /// <summary>
        /// Receipt strings are marshalled in full on each call; a large receipt is copied into a
        /// native buffer for the length of the call.
        /// </summary>
        static public Result InAppPurchaseSetReceipt(System.IntPtr ev, string value) { return castIntToResult(goliathSimpleInAppPurchaseSetReceipt(ev, value)); }
        static public Result InAppPurchaseSetSignedReceipt(System.IntPtr ev, string value) { return castIntToResult(goliathSimpleInAppPurchaseSetSignedReceipt(ev, value)); }
        static public Result InAppPurchaseSetTransactionId(System.IntPtr ev, string value) { return castIntToResult(goliathSimpleInAppPurchaseSetTransactionId(ev, value)); }
        /// <summary>
        /// Keyed InAppPurchase wrappers repeat the common set and can add fields beyond the keyless
        /// ones above.
        /// </summary>
        static public Result InAppPurchaseSetLong(System.IntPtr ev, string key, long value) { return castIntToResult(goliathSimpleInAppPurchaseSetLong(ev, key, value)); }
        static public Result InAppPurchaseSetInt(System.IntPtr ev, string key, int value) { return castIntToResult(goliathSimpleInAppPurchaseSetInt(ev, key, value)); }
        static public Result InAppPurchaseSetDouble(System.IntPtr ev, string key, double value) { return castIntToResult(goliathSimpleInAppPurchaseSetDouble(ev, key, value)); }
        static public Result InAppPurchaseSetBoolean(System.IntPtr ev, string key, bool value) { return castIntToResult(goliathSimpleInAppPurchaseSetBoolean(ev, key, value)); }
        static public Result InAppPurchaseSetString(System.IntPtr ev, string key, string value) { return castIntToResult(goliathSimpleInAppPurchaseSetString(ev, key, value)); }
        static public Result InAppPurchaseSetDate(System.IntPtr ev, string key, string value) { return castIntToResult(goliathSimpleInAppPurchaseSetDate(ev, key, value)); }
        /// <summary>
        /// Again the three-int SetDate overload calls the native SetDateComponents function.
        /// </summary>
        static public Result InAppPurchaseSetDate(System.IntPtr ev, string key, int year, int month, int day) { return castIntToResult(goliathSimpleInAppPurchaseSetDateComponents(ev, key, year, month, day)); }
        static public Result InAppPurchaseSetDecimal(System.IntPtr ev, string key, string value) { return castIntToResult(goliathSimpleInAppPurchaseSetDecimal(ev, key, value)); }
        /// <summary>
        /// Converts the post status; every setter above must have run before this to be included.
        /// </summary>
        static public Result InAppPurchasePost(System.IntPtr ev) { return castIntToResult(goliathSimpleInAppPurchasePost(ev)); }
        /// <summary>
        /// Ends use of the purchase handle; the caller should drop its copy of the IntPtr
        /// afterwards.
        /// </summary>
        static public void InAppPurchaseDestroy(System.IntPtr ev) { goliathSimpleInAppPurchaseDestroy(ev); }
         
        #endregion
 
        #region virtualCurrencyPurchase_wrapper
        /// <summary>
        /// The virtual currency purchase handle starts here and threads through the wrappers below.
        /// </summary>
        static public System.IntPtr VirtualCurrencyPurchaseCreate() { return goliathSimpleVirtualCurrencyPurchaseCreate(); }
        static public Result VirtualCurrencyPurchaseSetEventId(System.IntPtr ev, string value) { return castIntToResult(goliathSimpleVirtualCurrencyPurchaseSetEventId(ev, value)); }
        /// <summary>
        /// Currency name and amount are separate string calls; the wrapper does not pair them.
        /// </summary>
        static public Result VirtualCurrencyPurchaseSetCurrencyName(System.IntPtr ev, string value) { return castIntToResult(goliathSimpleVirtualCurrencyPurchaseSetCurrencyName(ev, value)); }
        /// <summary>
        /// The amount is text, so a value such as "1,000" is passed with its separator and any
        /// interpretation happens natively.
        /// </summary>
        static public Result VirtualCurrencyPurchaseSetCurrencyAmount(System.IntPtr ev, string value) { return castIntToResult(goliathSimpleVirtualCurrencyPurchaseSetCurrencyAmount(ev, value)); }
        static public Result VirtualCurrencyPurchaseSetProductId(System.IntPtr ev, string value) { return castIntToResult(goliathSimpleVirtualCurrencyPurchaseSetProductId(ev, value)); }
        static public Result VirtualCurrencyPurchaseSetProductFamily(System.IntPtr ev, string value) { return castIntToResult(goliathSimpleVirtualCurrencyPurchaseSetProductFamily(ev, value)); }
        static public Result VirtualCurrencyPurchaseSetProductSubFamily(System.IntPtr ev, string value) { return castIntToResult(goliathSimpleVirtualCurrencyPurchaseSetProductSubFamily(ev, value)); }
        /// <summary>
        /// Keyed wrappers for this kind follow the same pattern as the other groups.
        /// </summary>
        static public Result VirtualCurrencyPurchaseSetLong(System.IntPtr ev, string key, long value) { return castIntToResult(goliathSimpleVirtualCurrencyPurchaseSetLong(ev, key, value)); }
        static public Result VirtualCurrencyPurchaseSetInt(System.IntPtr ev, string key, int value) { return castIntToResult(goliathSimpleVirtualCurrencyPurchaseSetInt(ev, key, value)); }
        static public Result VirtualCurrencyPurchaseSetDouble(System.IntPtr ev, string key, double value) { return castIntToResult(goliathSimpleVirtualCurrencyPurchaseSetDouble(ev, key, value)); }
        static public Result VirtualCurrencyPurchaseSetBoolean(System.IntPtr ev, string key, bool value) { return castIntToResult(goliathSimpleVirtualCurrencyPurchaseSetBoolean(ev, key, value)); }
        static public Result VirtualCurrencyPurchaseSetString(System.IntPtr ev, string key, string value) { return castIntToResult(goliathSimpleVirtualCurrencyPurchaseSetString(ev, key, value)); }
        static public Result VirtualCurrencyPurchaseSetDate(System.IntPtr ev, string key, string value) { return castIntToResult(goliathSimpleVirtualCurrencyPurchaseSetDate(ev, key, value)); }
        /// <summary>
        /// The three-int SetDate overload again maps to the native SetDateComponents.
        /// </summary>
        static public Result VirtualCurrencyPurchaseSetDate(System.IntPtr ev, string key, int year, int month, int day) { return castIntToResult(goliathSimpleVirtualCurrencyPurchaseSetDateComponents(ev, key, year, month, day)); }
        static public Result VirtualCurrencyPurchaseSetDecimal(System.IntPtr ev, string key, string value) { return castIntToResult(goliathSimpleVirtualCurrencyPurchaseSetDecimal(ev, key, value)); }
        /// <summary>
        /// Converts the native post status for this purchase handle.
        /// </summary>
        static public Result VirtualCurrencyPurchasePost(System.IntPtr ev) { return castIntToResult(goliathSimpleVirtualCurrencyPurchasePost(ev)); }
        /// <summary>
        /// The last call for a virtual currency purchase handle.
        /// </summary>
        static public void VirtualCurrencyPurchaseDestroy(System.IntPtr ev) { goliathSimpleVirtualCurrencyPurchaseDestroy(ev); }
         
        #endregion
 
        #region match_wrapper
        /// <summary>
        /// The match handle starts here; match id and duration are the keyless fields.
        /// </summary>
        static public System.IntPtr MatchCreate() { return goliathSimpleMatchCreate(); }
        static public Result MatchSetMatchId(System.IntPtr ev, string value) { return castIntToResult(goliathSimpleMatchSetMatchId(ev, value)); }
        /// <summary>
        /// The long is forwarded without conversion. For example, 90 stays 90, and the unit it
        /// means is set by whoever reads it natively.
        /// </summary>
        static public Result MatchSetDuration(System.IntPtr ev, long value) { return castIntToResult(goliathSimpleMatchSetDuration(ev, value)); }
        static public Result MatchSetLong(System.IntPtr ev, string key, long value) { return castIntToResult(goliathSimpleMatchSetLong(ev, key, value)); }
        static public Result MatchSetInt(System.IntPtr ev, string key, int value) { return castIntToResult(goliathSimpleMatchSetInt(ev, key, value)); }
        static public Result MatchSetDouble(System.IntPtr ev, string key, double value) { return castIntToResult(goliathSimpleMatchSetDouble(ev, key, value)); }
        static public Result MatchSetBoolean(System.IntPtr ev, string key, bool value) { return castIntToResult(goliathSimpleMatchSetBoolean(ev, key, value)); }
        static public Result MatchSetString(System.IntPtr ev, string key, string value) { return castIntToResult(goliathSimpleMatchSetString(ev, key, value)); }
        static public Result MatchSetDate(System.IntPtr ev, string key, string value) { return castIntToResult(goliathSimpleMatchSetDate(ev, key, value)); }
        /// <summary>
        /// The three-int SetDate overload here also calls the native SetDateComponents.
        /// </summary>
        static public Result MatchSetDate(System.IntPtr ev, string key, int year, int month, int day) { return castIntToResult(goliathSimpleMatchSetDateComponents(ev, key, year, month, day)); }
        static public Result MatchSetDecimal(System.IntPtr ev, string key, string value) { return castIntToResult(goliathSimpleMatchSetDecimal(ev, key, value)); }
        /// <summary>
        /// Converts the post status for the match handle.
        /// </summary>
        static public Result MatchPost(System.IntPtr ev) { return castIntToResult(goliathSimpleMatchPost(ev)); }
        /// <summary>
        /// Ends use of the match handle.
        /// </summary>
        static public void MatchDestroy(System.IntPtr ev) { goliathSimpleMatchDestroy(ev); }
         
        #endregion
 
        #region configUpdate_wrapper
        /// <summary>
        /// The config update handle starts here; the two version strings are its keyless fields.
        /// </summary>
        static public System.IntPtr ConfigUpdateCreate() { return goliathSimpleConfigUpdateCreate(); }
        /// <summary>
        /// New and old version are independent calls and may be made in either order; the wrapper
        /// never compares them.
        /// </summary>
        static public Result ConfigUpdateSetNewVersion(System.IntPtr ev, string value) { return castIntToResult(goliathSimpleConfigUpdateSetNewVersion(ev, value)); }
        static public Result ConfigUpdateSetOldVersion(System.IntPtr ev, string value) { return castIntToResult(goliathSimpleConfigUpdateSetOldVersion(ev, value)); }
        static public Result ConfigUpdateSetLong(System.IntPtr ev, string key, long value) { return castIntToResult(goliathSimpleConfigUpdateSetLong(ev, key, value)); }
        static public Result ConfigUpdateSetInt(System.IntPtr ev, string key, int value) { return castIntToResult(goliathSimpleConfigUpdateSetInt(ev, key, value)); }
        static public Result ConfigUpdateSetDouble(System.IntPtr ev, string key, double value) { return castIntToResult(goliathSimpleConfigUpdateSetDouble(ev, key, value)); }
        static public Result ConfigUpdateSetBoolean(System.IntPtr ev, string key, bool value) { return castIntToResult(goliathSimpleConfigUpdateSetBoolean(ev, key, value)); }
        static public Result ConfigUpdateSetString(System.IntPtr ev, string key, string value) { return castIntToResult(goliathSimpleConfigUpdateSetString(ev, key, value)); }
        static public Result ConfigUpdateSetDate(System.IntPtr ev, string key, string value) { return castIntToResult(goliathSimpleConfigUpdateSetDate(ev, key, value)); }
        /// <summary>
        /// The three-int SetDate overload routes to the native SetDateComponents, as in every other
        /// group.
        /// </summary>
        static public Result ConfigUpdateSetDate(System.IntPtr ev, string key, int year, int month, int day) { return castIntToResult(goliathSimpleConfigUpdateSetDateComponents(ev, key, year, month, day)); }
        static public Result ConfigUpdateSetDecimal(System.IntPtr ev, string key, string value) { return castIntToResult(goliathSimpleConfigUpdateSetDecimal(ev, key, value)); }
        /// <summary>
        /// Converts the post status for the config update handle.
        /// </summary>
        static public Result ConfigUpdatePost(System.IntPtr ev) { return castIntToResult(goliathSimpleConfigUpdatePost(ev)); }
        /// <summary>
        /// Ends use of the config update handle.
        /// </summary>
        static public void ConfigUpdateDestroy(System.IntPtr ev) { goliathSimpleConfigUpdateDestroy(ev); }
         
        #endregion
 
        #region privacyPolicyConsent_wrapper
        /// <summary>
        /// The consent handle starts here; step, click result and context are its keyless fields.
        /// </summary>
        static public System.IntPtr PrivacyPolicyConsentCreate() { return goliathSimplePrivacyPolicyConsentCreate(); }
        /// <summary>
        /// Every consent field is text, so the caller picks the exact strings and the wrapper
        /// passes them on unchanged.
        /// </summary>
        static public Result PrivacyPolicyConsentSetStep(System.IntPtr ev, string value) { return castIntToResult(goliathSimplePrivacyPolicyConsentSetStep(ev, value)); }
        static public Result PrivacyPolicyConsentSetClickResult(System.IntPtr ev, string value) { return castIntToResult(goliathSimplePrivacyPolicyConsentSetClickResult(ev, value)); }
        static public Result PrivacyPolicyConsentSetContext(System.IntPtr ev, string value) { return castIntToResult(goliathSimplePrivacyPolicyConsentSetContext(ev, value)); }
        /// <summary>
        /// Keyed consent wrappers follow the same eight-setter pattern as the rest of the class.
        /// </summary>
        static public Result PrivacyPolicyConsentSetLong(System.IntPtr ev, string key, long value) { return castIntToResult(goliathSimplePrivacyPolicyConsentSetLong(ev, key, value)); }
        static public Result PrivacyPolicyConsentSetInt(System.IntPtr ev, string key, int value) { return castIntToResult(goliathSimplePrivacyPolicyConsentSetInt(ev, key, value)); }
        static public Result PrivacyPolicyConsentSetDouble(System.IntPtr ev, string key, double value) { return castIntToResult(goliathSimplePrivacyPolicyConsentSetDouble(ev, key, value)); }
        static public Result PrivacyPolicyConsentSetBoolean(System.IntPtr ev, string key, bool value) { return castIntToResult(goliathSimplePrivacyPolicyConsentSetBoolean(ev, key, value)); }
        static public Result PrivacyPolicyConsentSetString(System.IntPtr ev, string key, string value) { return castIntToResult(goliathSimplePrivacyPolicyConsentSetString(ev, key, value)); }
        static public Result PrivacyPolicyConsentSetDate(System.IntPtr ev, string key, string value) { return castIntToResult(goliathSimplePrivacyPolicyConsentSetDate(ev, key, value)); }
        /// <summary>
        /// As everywhere in the class, the three-int SetDate overload calls the native
        /// SetDateComponents.
        /// </summary>
        static public Result PrivacyPolicyConsentSetDate(System.IntPtr ev, string key, int year, int month, int day) { return castIntToResult(goliathSimplePrivacyPolicyConsentSetDateComponents(ev, key, year, month, day)); }
        static public Result PrivacyPolicyConsentSetDecimal(System.IntPtr ev, string key, string value) { return castIntToResult(goliathSimplePrivacyPolicyConsentSetDecimal(ev, key, value)); }
        /// <summary>
        /// Converts the native post status for the consent handle, through the same InvalidResult
        /// fallback as every other status.
        /// </summary>
        static public Result PrivacyPolicyConsentPost(System.IntPtr ev) { return castIntToResult(goliathSimplePrivacyPolicyConsentPost(ev)); }
        /// <summary>
        /// Ends use of the consent handle; like every Destroy wrapper it returns nothing and does
        /// no handle check.
        /// </summary>
        static public void PrivacyPolicyConsentDestroy(System.IntPtr ev) { goliathSimplePrivacyPolicyConsentDestroy(ev); }
         
        #endregion
 
    }
}
