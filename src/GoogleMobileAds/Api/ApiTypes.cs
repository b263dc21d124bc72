/*
 * Ad placement and targeting enums, plus the interfaces for custom and default in-app purchase
 * handling: a purchase exposes its product id and records a resolution or finishes, and a
 * processor handles it.
 */
namespace GoogleMobileAds.Api {
	public enum AdPosition {
		Top = 0,
		Bottom = 1,
		TopLeft = 2,
		TopRight = 3,
		BottomLeft = 4,
		BottomRight = 5,
	}

	public enum Gender {
		Unknown = 0,
		Male = 1,
		Female = 2,
	}

	public interface ICustomInAppPurchase {
		string ProductId { get; }
		void RecordResolution(PurchaseResolutionType resolution);
	}

	public interface ICustomInAppPurchaseProcessor {
		void ProcessInAppPurchase(ICustomInAppPurchase purchase);
	}

	public interface IDefaultInAppPurchaseProcessor {
		void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);
		bool IsValidPurchase(string sku);
		string AndroidPublicKey { get; }
	}

	public interface IInAppPurchaseResult {
		string ProductId { get; }
		void FinishPurchase();
	}

	/// <summary>
	/// CustomTemplate is the only member and is 0, so default(NativeAdType) is CustomTemplate.
	/// </summary>
	public enum NativeAdType {
		CustomTemplate = 0,
	}
}
