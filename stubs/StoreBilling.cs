// Stands in for the app store's billing service (Google Play Billing / App Store) that the game's purchase
// adapters call. No store: every purchase is answered unpaid (failed) at once, unless a test's own call
// of StoreBilling.SetPayForTest(true) makes it answer paid; nothing else switches that. Requests are
// printed to standard error.
using System;
using UnityEngine;

public static class StoreBilling
{
    private static bool s_PayForTest;

    /// <summary>
    /// productKeyJson: the JSON array of the store product ids the game sells.
    /// </summary>
    public static void Init(string productKeyJson)
    {
        Debug.Log("[StoreBilling] init " + productKeyJson);
    }

    /// <summary>
    /// Answers through onResult(productId, paid).
    /// </summary>
    public static void Purchase(string productId, Action<string, bool> onResult)
    {
        Debug.Log("[StoreBilling] purchase " + productId + ": " + (s_PayForTest ? "paid (test setting)" : "not paid"));
        onResult(productId, s_PayForTest);
    }

    /// <summary>
    /// For tests only: whether the following purchases are answered paid.
    /// </summary>
    public static void SetPayForTest(bool pay)
    {
        s_PayForTest = pay;
    }
}
