// Stand-in for Prime31's IAP Combo billing plugin (IAP, IAPProduct, Prime31.Utils): no store, so purchases answer unpaid.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class IAPProduct
{
    public string productId, title, price, description;
    public override string ToString()
    {
        return "IAPProduct " + productId + " (title: " + title + ", price: " + price + ", description: " + description + ")";
    }
}

public static class IAP
{
    public const string NoStoreError = "no store is available: billing cannot be reached here, nothing was charged";
    /// <summary>The key given to init.</summary>
    public static string Key { get; private set; }
    /// <summary>For tests only: while true, the next purchases answer paid. Nothing in the game sets it.</summary>
    public static bool AnswerPaidForTests;

    public static void init(string androidPublicKey) { Key = androidPublicKey; }

    /// <summary>Answers with one product per id asked for (the Android ids, as the key is the Android one).</summary>
    public static void requestProductData(string[] iosProductIdentifiers, string[] androidSkus, Action<List<IAPProduct>> completionHandler)
    {
        var products = (androidSkus ?? new string[0]).Select(id =>
            new IAPProduct { productId = id, title = id, price = "", description = "" }).ToList();
        completionHandler?.Invoke(products);
    }

    public static void purchaseConsumableProduct(string productId, Action<bool, string> completionHandler) { Purchase(productId, completionHandler); }
    public static void purchaseNonconsumableProduct(string productId, Action<bool, string> completionHandler) { Purchase(productId, completionHandler); }

    private static void Purchase(string productId, Action<bool, string> completionHandler)
    {
        bool paid = AnswerPaidForTests;
        Debug.Log("IAP: purchase " + productId + (paid ? " answered paid (test switch)" : " refused: " + NoStoreError));
        completionHandler?.Invoke(paid, paid ? null : NoStoreError);
    }

    /// <summary>There is nothing to restore: the handler, called once per restored product, is never called.</summary>
    public static void restoreCompletedTransactions(Action<string> completionHandler)
    {
        Debug.Log("IAP: restore: no purchases to restore");
    }
}

namespace Prime31
{
    public static class Utils
    {
        /// <summary>Logs the object; a list one item a line, a dictionary one entry a line.</summary>
        public static void logObject(object obj)
        {
            if (obj is IDictionary dict)
                foreach (DictionaryEntry e in dict) Debug.Log(e.Key + ": " + e.Value);
            else if (obj is IEnumerable list && !(obj is string))
            {
                int n = 0;
                foreach (object item in list) { Debug.Log(item); n++; }
                if (n == 0) Debug.Log("(empty)");
            }
            else Debug.Log(obj);
        }
    }
}
