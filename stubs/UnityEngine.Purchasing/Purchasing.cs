// Stand-in for Unity IAP (UnityEngine.Purchasing), a billing service. The store initialises at once
// with the products the builder adds and answers every purchase unpaid (OnPurchaseFailed); Apple's
// restore answers through its callback. Nothing here completes a purchase: only a caller that makes
// its own Product and PurchaseEventArgs can hand ProcessPurchase one.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum PurchaseFailureReason { PaymentDeclined }
	public enum InitializationFailureReason { PurchasingUnavailable }

	public interface IPurchasingModule { }
	public interface IStoreExtension { }
	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> callback);
	}
	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}
	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}
	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
	}
	public static class AppleAppStore { public const string Name = "AppleAppStore"; }
	public static class GooglePlay { public const string Name = "GooglePlay"; }

	/// <summary>Store-specific identifiers by store name.</summary>
	public class IDs : Dictionary<string, string>
	{
		public new void Add(string id, string store) => this[store] = id;
	}

	public class ProductDefinition
	{
		public ProductDefinition(string id, ProductType type) { this.id = id; this.type = type; }
		public string id { get; }
		public ProductType type { get; }
		/// <summary>This store is none of the named ones, so it sells under the general identifier.</summary>
		public string storeSpecificId => id;
	}

	public class Product
	{
		public Product(string id, ProductType type) { definition = new ProductDefinition(id, type); }
		public ProductDefinition definition { get; }
		public bool availableToPurchase => true;
		/// <summary>The store completes no purchase, so no product holds a receipt.</summary>
		public bool hasReceipt => false;
	}

	public class ProductCollection
	{
		readonly List<Product> list;
		internal ProductCollection(List<Product> list) { this.list = list; }
		public Product WithID(string id) => list.FirstOrDefault(p => p.definition.id == id);
	}

	public class PurchaseEventArgs
	{
		public PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
		public Product purchasedProduct { get; }
	}

	public class ConfigurationBuilder
	{
		internal readonly List<Product> products = new List<Product>();
		public static ConfigurationBuilder Instance(IPurchasingModule module) => new ConfigurationBuilder();
		public ConfigurationBuilder AddProduct(string id, ProductType type) => AddProduct(id, type, null);
		/// <summary>A product added again under the same identifier is kept once.</summary>
		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			if (products.All(p => p.definition.id != id)) products.Add(new Product(id, type));
			return this;
		}
	}

	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			Debug.Log("Store: initialised with " + string.Join(", ", builder.products.Select(p => p.definition.id)));
			var store = new Store(listener, new ProductCollection(builder.products));
			listener.OnInitialized(store, store);
		}

		class Store : IStoreController, IExtensionProvider, IAppleExtensions
		{
			readonly IStoreListener listener;
			public Store(IStoreListener listener, ProductCollection products) { this.listener = listener; this.products = products; }
			public ProductCollection products { get; }
			public void InitiatePurchase(Product product)
			{
				Debug.Log("Store: " + product.definition.id + " was not paid");
				listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
			}
			public T GetExtension<T>() where T : IStoreExtension => this is T extension ? extension : default;
			public void RestoreTransactions(Action<bool> callback) => callback(true);
		}
	}
}
