// Stand-in for Prime31's GooglePurchase (Google Play billing plug-in): an owned product.
namespace Prime31
{
	public class GooglePurchase
	{
		public enum GooglePurchaseState
		{
			Purchased,
			Cancelled,
			Refunded,
		}

		public string productId;
		public GooglePurchaseState purchaseState;
	}
}
