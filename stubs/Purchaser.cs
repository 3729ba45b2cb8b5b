// Stand-in for the in-app store (billing): it answers unpaid, so a purchase never completes.
// Only a test's own call may switch CompletePurchasesInTests on; no scene, command or setting sets it.
using UnityEngine;

public class Purchaser : MonoBehaviour
{
    public static bool CompletePurchasesInTests;

    // Coins in each pack, set by the scene.
    public int[] coins;

    static Purchaser()
    {
        Engine.Resetting += () => CompletePurchasesInTests = false;
    }

    public void BuyConsumable(int num)
    {
        if (!CompletePurchasesInTests)
        {
            Engine.Print("[store] purchase of pack " + num + " did not complete (store stand-in)");
            return;
        }
        if (coins == null || num < 0 || num >= coins.Length)
        {
            Engine.Print("[store] no pack " + num);
            return;
        }
        Engine.Print("[store] purchase of pack " + num + " completed: " + coins[num] + " coins");
        GameObject main = GameObject.FindGameObjectWithTag("MAIN");
        if (main == null)
        {
            Engine.Print("[store] no MAIN object to receive the purchase");
            return;
        }
        main.SendMessage("PurchaseComplete", coins[num]);
    }
}
