using UnityEngine;

namespace Stores.GoogleIn_App
{
	/// <summary>
	/// A store product: its store id, its price in USD and the price tag shown until the store
	/// answers with its own.
	/// </summary>
	public class product {
		public string id_store;
		public float price_usd;
		public string localizedPriceString;

		public product(string id_store, float price_usd, string localizedPriceString) {
			this.id_store = id_store;
			this.price_usd = price_usd;
			this.localizedPriceString = localizedPriceString;
		}

		/// <summary>
		/// Diamonds the product gives; read on each use, as RATE_USD_UNIT may change at runtime.
		/// </summary>
		public int amount_unit {
			get { return Mathf.RoundToInt(price_usd * constants.RATE_USD_UNIT); }
		}
	}
}
