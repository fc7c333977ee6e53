// Stand-in for the billing wrapper BillingManager: sells nothing; every purchase answers unpaid.
using UnityEngine;

public class BillingManager
{
    public static readonly BillingManager Instance = new BillingManager();

    public bool Purchase(string productId)
    {
        Host.Out.WriteLine("[billing] Purchase " + productId + ": not paid");
        return false;
    }
}
