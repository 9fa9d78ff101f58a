// Stand-in for Unity IAP's codeless button (UnityEngine.Purchasing): a store that declines every
// purchase. A tap (Purchase, which the Button on the same object calls) always raises
// onPurchaseFailed; onPurchaseComplete is never raised.
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine.Purchasing
{
	public enum PurchaseFailureReason
	{
		PurchasingUnavailable
	}

	public class ProductDefinition
	{
		public string id;
	}

	public class Product
	{
		public ProductDefinition definition;

		public Product(string id)
		{
			definition = new ProductDefinition { id = id };
		}
	}

	public class IAPButton : MonoBehaviour
	{
		public string productId;
		public UnityEvent<Product> onPurchaseComplete = new UnityEvent<Product>();
		public UnityEvent<Product, PurchaseFailureReason> onPurchaseFailed = new UnityEvent<Product, PurchaseFailureReason>();

		// As the real button does, a Button on the same object gets the purchase as its click.
		void Start()
		{
			Button button = GetComponent<Button>();
			if (button != null)
				button.onClick.AddListener(Purchase);
		}

		public void Purchase()
		{
			Debug.LogWarningFormat("IAPButton: purchase of {0} declined, the store is not available", productId);
			onPurchaseFailed.Invoke(new Product(productId), PurchaseFailureReason.PurchasingUnavailable);
		}
	}
}
