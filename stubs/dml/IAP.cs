// A stand-in for the maker's library billing (dml.IAP); not the real thing. Nothing is ever paid:
// answers go as messages to the scene object named "IAP_listener".
using System.Collections.Generic;
using UnityEngine;

namespace dml {
	public class ProductDetails {
		// No price list, so no price.
		public string price = string.Empty;
	}

	public class IAP {
		public static readonly IAP instance = new IAP();

		// Set only by a test's own SetPurchased call.
		private HashSet<string> purchased = new HashSet<string>();

		public bool IsReady() {
			return true;
		}

		public void Purchase(string id) {
			Answer("OnPurchaseFailed", id);
		}

		public void Restore() {
			Answer("OnRestored", "");
		}

		public bool IsPurchased(string id) {
			return purchased.Contains(id);
		}

		public void SetPurchased(string id, bool bought) {
			if(bought) purchased.Add(id);
			else purchased.Remove(id);
		}

		public ProductDetails GetProductDetails(string id) {
			return new ProductDetails();
		}

		private void Answer(string message, string id) {
			GameObject listener = GameObject.Find("IAP_listener");
			if(listener != null) listener.SendMessage(message, id);
		}
	}
}
