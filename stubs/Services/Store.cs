// Stand-in for the app store behind the in-app purchase package (UnityEngine.Purchasing). It is
// not rebuilt: every purchase answers unpaid. Only a test's own call (PayForTests) makes it answer
// paid; what was paid is what a restore gives back.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public static class Store
    {
        static bool answerPaid;
        static readonly List<string> owned = new List<string>();

        /// <summary>For tests only: later purchases answer paid (or unpaid again).</summary>
        internal static void PayForTests(bool paid) => answerPaid = paid;
        internal static void Reset() { answerPaid = false; owned.Clear(); }

        public static void Purchase(string productId, Action<bool> onAnswer)
        {
            Console.WriteLine("Store: " + productId + (answerPaid ? ": paid" : ": not paid"));
            if (answerPaid && !owned.Contains(productId)) owned.Add(productId);
            onAnswer(answerPaid);
        }

        public static void RestorePurchases(Action<List<string>> onRestored)
        {
            Console.WriteLine("Store: restored " + owned.Count + " purchase(s)");
            onRestored(new List<string>(owned));
        }
    }
}
