// Stand-in for the Unibill store library (not rebuilt): the purchase outcome events in the Unibill
// namespace (the game names them Unibill.PurchaseEvent and Unibill.PurchaseFailedEvent), and the
// Unibill.Impl namespace, which UIRestoreDispatcher imports without using any of its types.
namespace Unibill
{
    /// <summary>A completed purchase, raised by Unibiller.onPurchaseCompleteEvent.</summary>
    public class PurchaseEvent
    {
        internal PurchaseEvent(PurchasableItem item) { PurchasedItem = item; }

        public PurchasableItem PurchasedItem { get; private set; }

        public override string ToString() { return "purchased " + PurchasedItem; }
    }

    /// <summary>A failed purchase, raised by Unibiller.onPurchaseFailed (the game reads none of its members).</summary>
    public class PurchaseFailedEvent
    {
        readonly PurchasableItem item;
        readonly string productId;
        readonly string reason;

        internal PurchaseFailedEvent(PurchasableItem item, string productId, string reason)
        {
            this.item = item;
            this.productId = productId;
            this.reason = reason;
        }

        public override string ToString() { return "purchase of " + (item != null ? item.ToString() : productId) + " failed: " + reason; }
    }
}

namespace Unibill.Impl
{
    /// <summary>Placeholder so that the imported namespace exists; not part of Unibill.</summary>
    public static class UnibillImplPlaceholder
    {
    }
}
