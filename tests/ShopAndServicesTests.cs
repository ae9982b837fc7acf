using System;
using System.IO;
using System.Linq;
using GameSparks.Core;
using SA.Android.Vending.BillingClient;
using UnityEngine;
using Xunit;

public class ShopAndServicesTests
{
    [Fact]
    public void Explore()
    {
        string s = "";
        try
        {
        Play.SignedIn();
        Play.Do("click StoreButton", "click CashTruck", "click StoreBuyButton");
        s += "\nflows " + string.Join(",", AN_BillingClient.StandInFlows) + " bal " + Play.Balance;
        AN_BillingClient.StandInCompletePurchase("com_taxitaxi_cashtruck");
        Host.Step();
        s += "\nbal " + Play.Balance + " owned " + AN_BillingClient.StandInOwned.Count + " consumed " + AN_BillingClient.StandInConsumed.Count;
        s += "\n" + Program.Screen();
        Play.Do("click UpgradeButton");
        s += "\n=====\n" + Program.Screen();
        s += "\n" + string.Join(",", Play.Events());
        }
        finally { File.WriteAllText("/tmp/sx/out.txt", s); }
    }
}
