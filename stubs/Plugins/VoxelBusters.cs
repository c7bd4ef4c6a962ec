// A plain, small stand-in for VoxelBusters Native Plugins (an asset-store plug-in that can't be had
// here), written from the game's calls: in-app billing, the share sheet and the mail composer.
// There is no store and no device: billing answers every purchase as unpaid (failed) unless a test
// has switched purchases on, and sharing only prints what it would share.

using System.Collections.Generic;
using UnityEngine;

namespace VoxelBusters.NativePlugins
{
    public static class NPBinding
    {
        public static Billing Billing { get; } = new Billing();
        public static Sharing Sharing { get; } = new Sharing();
        public static UI UI { get; } = new UI();
    }

    /// <summary>
    /// The plug-in's settings. In Unity the product list is entered in the editor; here the host
    /// fills NPSettings.Billing.Products (empty until then).
    /// </summary>
    public static class NPSettings
    {
        public static BillingSettings Billing { get; } = new BillingSettings();
    }

    public class BillingSettings
    {
        public BillingProduct[] Products { get; set; } = new BillingProduct[0];
    }

    public class BillingProduct
    {
        public string ProductIdentifier { get; set; }
        public string Name { get; set; }
        public string CurrencyCode { get; set; }
        /// <summary>A consumable product (a star pack) can be bought again and again.</summary>
        public bool IsConsumable { get; set; }

        public override string ToString()
        {
            return ProductIdentifier;
        }
    }

    public enum eBillingTransactionState
    {
        PURCHASED,
        FAILED
    }

    public enum eBillingTransactionVerificationState
    {
        SUCCESS,
        FAILED
    }

    public class BillingTransaction
    {
        public BillingTransaction(string productIdentifier, eBillingTransactionState transactionState,
            eBillingTransactionVerificationState verificationState, string error)
        {
            ProductIdentifier = productIdentifier;
            TransactionState = transactionState;
            VerificationState = verificationState;
            Error = error;
        }

        public string ProductIdentifier { get; }
        public eBillingTransactionState TransactionState { get; }
        public eBillingTransactionVerificationState VerificationState { get; }
        /// <summary>Null for a successful purchase.</summary>
        public string Error { get; }
    }

    public class Billing
    {
        public delegate void RequestForBillingProductsCompletion(BillingProduct[] products, string error);
        public delegate void BuyProductCompletion(BillingTransaction transaction);

        public static event RequestForBillingProductsCompletion DidFinishRequestForBillingProductsEvent;
        public static event BuyProductCompletion DidFinishProductPurchaseEvent;

        public const string RefusedError = "Purchase refused by the billing stand-in";

        /// <summary>
        /// Only tests may set this. While false (the default) every purchase fails, as nobody pays;
        /// while true every purchase succeeds. No host command or setting touches it.
        /// </summary>
        public static bool SucceedPurchasesForTests { get; set; }

        // Identifiers of the products bought successfully in this process.
        static readonly HashSet<string> s_Purchased = new HashSet<string>();

        /// <summary>Answers at once with the same products and no error.</summary>
        public void RequestForBillingProducts(BillingProduct[] products)
        {
            RequestForBillingProductsCompletion handler = DidFinishRequestForBillingProductsEvent;
            if (handler != null)
                handler(products, null);
        }

        /// <summary>True only for a non-consumable product bought successfully in this process.</summary>
        public bool IsProductPurchased(BillingProduct product)
        {
            if (product == null || product.ProductIdentifier == null)
                return false;
            lock (s_Purchased)
                return s_Purchased.Contains(product.ProductIdentifier);
        }

        /// <summary>
        /// Answers at once through DidFinishProductPurchaseEvent: a failed transaction, unless
        /// SucceedPurchasesForTests is set. Prints "Billing: &lt;productId&gt; &lt;state&gt;".
        /// </summary>
        public void BuyProduct(BillingProduct product)
        {
            string id = product == null ? null : product.ProductIdentifier;
            BillingTransaction transaction;
            if (SucceedPurchasesForTests && product != null)
            {
                transaction = new BillingTransaction(id, eBillingTransactionState.PURCHASED,
                    eBillingTransactionVerificationState.SUCCESS, null);
                if (!product.IsConsumable && id != null)
                {
                    lock (s_Purchased)
                        s_Purchased.Add(id);
                }
            }
            else
            {
                transaction = new BillingTransaction(id, eBillingTransactionState.FAILED,
                    eBillingTransactionVerificationState.FAILED, RefusedError);
            }

            Debug.Log("Billing: " + id + " " + transaction.TransactionState);

            BuyProductCompletion handler = DidFinishProductPurchaseEvent;
            if (handler != null)
                handler(transaction);
        }
    }

    /// <summary>Anything Sharing.ShowView can show.</summary>
    public interface IShareView
    {
    }

    public enum eShareResult
    {
        CLOSED
    }

    public class ShareSheet : IShareView
    {
        public string Text { get; set; }
        public string ImagePath { get; private set; }

        public void AttachImageAtPath(string imagePath)
        {
            ImagePath = imagePath;
        }
    }

    public class MailShareComposer : IShareView
    {
        public string Subject { get; set; }
        public string Body { get; set; }
        public bool IsHTMLBody { get; set; }
        public string[] ToRecipients { get; set; }
    }

    public class Sharing
    {
        public delegate void SharingCompletion(eShareResult result);

        public bool IsMailServiceAvailable()
        {
            return true;
        }

        /// <summary>Prints what would be shared, then reports the view closed.</summary>
        public void ShowView(IShareView view, SharingCompletion completion)
        {
            ShareSheet sheet = view as ShareSheet;
            MailShareComposer mail = view as MailShareComposer;
            if (sheet != null)
            {
                Debug.Log("Share: text=" + sheet.Text + ", image=" + sheet.ImagePath);
            }
            else if (mail != null)
            {
                string to = mail.ToRecipients == null ? string.Empty : string.Join(";", mail.ToRecipients);
                Debug.Log("Mail: to=" + to + " subject=" + mail.Subject + " body=" + mail.Body);
            }

            if (completion != null)
                completion(eShareResult.CLOSED);
        }
    }

    public class UI
    {
        /// <summary>Places the share popover on a tablet; nothing to do here.</summary>
        public void SetPopoverPointAtLastTouchPosition()
        {
        }
    }
}
