// Stand-in for Unity IAP (UnityEngine.Purchasing): a local store that knows a price list and answers purchases unpaid unless a test sets StandInPaid.
using System;
using System.Collections.Generic;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing.Extension
{
	public interface IPurchasingModule { }
}

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable }
	public enum InitializationFailureReason { NoProductsAvailable }
	public enum PurchaseFailureReason { PaymentDeclined }
	public enum PurchaseProcessingResult { Complete }

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>();
	}

	public interface IAppleExtensions
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	public class ConfigurationBuilder
	{
		internal readonly List<string> ids = new List<string>();

		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			ids.Add(id);
			return this;
		}
	}

	public class ProductDefinition
	{
		public string id { get; internal set; }
		public string storeSpecificId { get; internal set; }
	}

	public class ProductMetadata
	{
		public string isoCurrencyCode { get; internal set; }
		public string localizedPriceString { get; internal set; }
	}

	public class Product
	{
		public ProductDefinition definition { get; internal set; }
		public ProductMetadata metadata { get; internal set; }
		public bool availableToPurchase { get; internal set; }
	}

	public class ProductCollection
	{
		internal readonly List<Product> all = new List<Product>();

		public Product WithID(string id) { return all.Find(p => p.definition.id == id); }
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; private set; }

		internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
	}

	public static class UnityPurchasing
	{
		private static readonly Dictionary<string, string> prices = new Dictionary<string, string> { { "30000coins", "฿30.00" }, { "300000coins", "฿240.00" }, { "600000coins", "฿460.00" } };
		public static bool StandInPaid = false;

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			var store = new Store(listener);
			foreach (var id in builder.ids)
			{
				bool known = prices.TryGetValue(id, out var price);
				store.products.all.Add(new Product {
					definition = new ProductDefinition { id = id, storeSpecificId = id },
					metadata = new ProductMetadata { isoCurrencyCode = "THB", localizedPriceString = known ? price : "" },
					availableToPurchase = known });
			}
			if (store.products.all.Exists(p => p.availableToPurchase))
				listener.OnInitialized(store, store);
			else
				listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
		}

		private class Store : IStoreController, IExtensionProvider, IAppleExtensions
		{
			private readonly IStoreListener listener;
			public ProductCollection products { get; } = new ProductCollection();

			public Store(IStoreListener listener) { this.listener = listener; }

			public void InitiatePurchase(Product product)
			{
				if (StandInPaid)
					listener.ProcessPurchase(new PurchaseEventArgs(product));
				else
					listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
			}

			public T GetExtension<T>() { return this is T extension ? extension : default(T); }

			public void RestoreTransactions(Action<bool> callback) { callback(false); }
		}
	}
}
