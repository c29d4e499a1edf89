// Stand-in for the Prime31 Google Play billing plug-in's purchase record.
namespace Prime31
{
	public class GooglePurchase
	{
		public enum GooglePurchaseState
		{
			Purchased
		}

		public string productId { get; private set; }
		public GooglePurchaseState purchaseState { get; private set; }

		internal GooglePurchase(string productId, GooglePurchaseState purchaseState)
		{
			this.productId = productId;
			this.purchaseState = purchaseState;
		}
	}
}
