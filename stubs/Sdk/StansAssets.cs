// Stand-in for Stan's Assets Android Native plugin (SA.*): billing product data and Google Play services availability.
using System;
using SA.Foundation.Templates;

namespace SA.Foundation.Templates
{
    public class SA_Result
    {
        public SA_Result(bool succeeded) { IsSucceeded = succeeded; }

        public bool IsSucceeded { get; }
    }
}

namespace SA.Android.Vending.Billing
{
    public class AN_Product
    {
        public AN_Product(string productId, string price) { ProductId = productId; Price = price; }

        public string ProductId { get; set; }
        public string Price { get; set; }
    }
}

namespace SA.Android.GMS.Common
{
    public static class ConnectionResult
    {
        public const int SUCCESS = 0;
    }

    public static class AN_GoogleApiAvailability
    {
        /// <summary>Stand-in specific: what the device reports; Host.Reset restores SUCCESS.</summary>
        public static int status = ConnectionResult.SUCCESS;

        public static int IsGooglePlayServicesAvailable() => status;

        /// <summary>Calls back at once; the result succeeds when status is SUCCESS.</summary>
        public static void MakeGooglePlayServicesAvailable(Action<SA_Result> callback) => callback(new SA_Result(status == ConnectionResult.SUCCESS));
    }
}
