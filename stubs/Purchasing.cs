// Stand-in for Unity IAP (UnityEngine.Purchasing): no store or billing here. Every purchase answers
// unpaid (the payment is declined); only a test's own call setting paid makes the next purchases pay.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum PurchaseFailureReason { PaymentDeclined, ProductUnavailable }

	public class ProductDefinition { public string id; }

	public class Product { public ProductDefinition definition; }

	public class ProductCollection
	{
		internal readonly List<Product> all = new List<Product>();
		public Product WithID(string id) { return all.FirstOrDefault(p => p.definition.id == id); }
	}

	public class PurchaseEventArgs { public Product purchasedProduct; }

	public interface IExtensionProvider { }

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}

	public class StandardPurchasingModule
	{
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	public class ConfigurationBuilder
	{
		internal readonly ProductCollection products = new ProductCollection();
		public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			products.all.Add(new Product { definition = new ProductDefinition { id = id } });
			return this;
		}
	}

	public static class UnityPurchasing
	{
		// Set only by a test: the store then takes the payment.
		public static bool paid;

		/// <summary>
		/// Initialization finishes inside this call, unlike Unity IAP, which calls OnInitialized
		/// later, once the store answers.
		/// </summary>
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			listener.OnInitialized(new Store { products = builder.products, listener = listener }, null);
		}

		class Store : IStoreController
		{
			public ProductCollection products { get; set; }
			public IStoreListener listener;

			/// <summary>
			/// The listener hears back before this call returns, whereas Unity IAP answers later,
			/// from the store.
			/// </summary>
			public void InitiatePurchase(Product product)
			{
				if (paid) listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
				else listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
			}
		}
	}
}
