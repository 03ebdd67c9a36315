namespace Solridex.WpfPatterns.Commands {
	internal partial class ListPositionProducer<T0, T1> {
		/// <summary>
		/// Has a product while both the list and the item are there; an item missing from the list
		/// gives Index -1 (NotFound). The event is raised only when the position or its presence
		/// changes.
		/// </summary>
		private void CheckProduct() {
			bool hadProduct = HasProduct;
			ListPosition oldProduct = Product;
			if(hasCollection && itemProducer.HasProduct) {
				HasProduct = true;
				Product = new ListPosition(collection.IndexOf(itemProducer.Product), collection.Count);
			} else {
				HasProduct = false;
				Product = default;
			}
			if(hadProduct != HasProduct || oldProduct.Index != Product.Index || oldProduct.Count != Product.Count) {
				OnProductChanged();
			}
		}
	}
}
