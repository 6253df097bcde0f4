// Stand-in for the VoxelBusters Native Plugins billing API (namespace VoxelBusters.NativePlugins):
// Billing with its two events, NPBinding.Billing, NPSettings.Billing.Products, BillingProduct,
// BillingTransaction and its two state enums. It answers on a later frame (Phone.Later), never
// inside the call. A purchase answers unpaid unless a test sets AnswerPaidForTests.
using System;
using UnityEngine;

namespace VoxelBusters.NativePlugins
{
    public enum eBillingTransactionVerificationState { SUCCESS, FAILED }

    public enum eBillingTransactionState { PURCHASED, FAILED }

    public class BillingProduct
    {
        public string ProductIdentifier { get; set; }
    }

    public class BillingTransaction
    {
        public eBillingTransactionVerificationState VerificationState { get; set; }
        public eBillingTransactionState TransactionState { get; set; }
    }

    public class Billing
    {
        public delegate void RequestForBillingProductsCompletion(BillingProduct[] products, string error);
        public delegate void BuyProductCompletion(BillingTransaction transaction);

        public static event RequestForBillingProductsCompletion DidFinishRequestForBillingProductsEvent;
        public static event BuyProductCompletion DidFinishProductPurchaseEvent;

        // Test control: purchases answer paid (a verified, purchased transaction).
        public static bool AnswerPaidForTests = false;

        public void RequestForBillingProducts(BillingProduct[] products)
        {
            string error = products == null || products.Length == 0 ? "No billing products configured" : null;
            Console.WriteLine("[Billing] product request: " + (error ?? products.Length + " product(s)"));
            Phone.Later(() => DidFinishRequestForBillingProductsEvent?.Invoke(error == null ? products : null, error));
        }

        // Nothing is ever kept as bought.
        public bool IsProductPurchased(string productIdentifier)
        {
            return false;
        }

        public void BuyProduct(BillingProduct product)
        {
            bool paid = AnswerPaidForTests;
            Console.WriteLine("[Billing] buying " + product.ProductIdentifier + ": " + (paid ? "paid" : "not paid"));
            BillingTransaction transaction = new BillingTransaction
            {
                VerificationState = paid ? eBillingTransactionVerificationState.SUCCESS : eBillingTransactionVerificationState.FAILED,
                TransactionState = paid ? eBillingTransactionState.PURCHASED : eBillingTransactionState.FAILED
            };
            Phone.Later(() => DidFinishProductPurchaseEvent?.Invoke(transaction));
        }
    }

    public static class NPBinding
    {
        public static Billing Billing { get; } = new Billing();
    }

    // The plug-in's settings; the scene sets the product list.
    public static class NPSettings
    {
        public static BillingSettings Billing { get; } = new BillingSettings();
    }

    public class BillingSettings
    {
        public BillingProduct[] Products { get; set; }
    }

    public class AddressBookContact { }
}

// Base types the AddressBook demo script names; the demo has no job, so they stay empty.
namespace VoxelBusters.NativePlugins.Demo
{
    public class NPDisabledFeatureDemo { }
}

namespace VoxelBusters.Utility
{
    public class GUIScrollView { }
}
