// Stand-in for the Android billing plugin (app store purchases). There is no store here: the
// product listing is what the host registers, and every purchase answers unpaid.
using System;
using System.Collections.Generic;
using SA.Foundation.Templates;

namespace SA.Android.Vending.Billing
{
    public static class AN_Billing
    {
        /// <summary>The store's product listing with localised prices; the host fills it.</summary>
        public static List<AN_Product> products = new List<AN_Product>();
        public static List<string> purchaseRequests = new List<string>();

        public static void Connect(Action<List<AN_Product>> onProducts)
        {
            onProducts(new List<AN_Product>(products));
        }

        public static void Purchase(string productId, Action<SA_Result> callback)
        {
            purchaseRequests.Add(productId);
            callback(new SA_Result(false));
        }
    }
}
