/*
 * Combines several producers into one producer of a tuple that exists only while every input has a
 * product. Each input owns one bit in productFlags; its ProductChanged handler sets or clears that
 * bit and calls CheckFlags, which compares the mask with fullFlags. The derived classes for two to
 * five inputs differ only in input count, bit masks and the tuple built by GetProduct. Each sets
 * the initial flags and attaches its handlers before calling Initialize.
 */
using System;

namespace Solridex.WpfPatterns.Commands {
	internal abstract class CompositeProducer<T> : IProducer<T> {
		/// <summary>
		/// Mask with one bit per input, e.g. 0x03 for two inputs, 0x1f for five.
		/// </summary>
		protected readonly uint fullFlags;
		/// <summary>
		/// Bit i is set while input i has a product.
		/// </summary>
		protected uint productFlags;

		/// <summary>
		/// Reads the inputs' current products; the base class calls it only when every bit is set.
		/// </summary>
		public abstract T GetProduct();

		protected CompositeProducer(uint fullFlags) {
			this.fullFlags = fullFlags;
		}

		/// <summary>
		/// Example with two inputs: flags 0x01 to 0x03 builds a new tuple and raises; 0x03 to 0x01
		/// clears HasProduct and raises; 0x00 to 0x01 raises nothing. While complete, every input
		/// event rebuilds the tuple and raises. Product keeps its last tuple after HasProduct
		/// drops.
		/// </summary>
		protected void CheckFlags() {
			bool hadProduct = HasProduct;
			if(productFlags == fullFlags) {
				HasProduct = true;
				Product = GetProduct();
				OnProductChanged();
			} else if(hadProduct && productFlags != fullFlags) {
				HasProduct = false;
				OnProductChanged();
			}
		}
		/// <summary>
		/// Sets the starting state without raising, since no one can have subscribed while the
		/// constructor runs.
		/// </summary>
		protected void Initialize() {
			HasProduct = (productFlags == fullFlags);
			if(HasProduct) {
				Product = GetProduct();
			}
		}

		public T Product { get; protected set; }
		public bool HasProduct { get; protected set; }
		public event EventHandler ProductChanged;
		protected void OnProductChanged() {
			ProductChanged?.Invoke(this, EventArgs.Empty);
		}
	}

	/// <summary>
	/// Two inputs: bits 0x01 and 0x02, full mask 0x03.
	/// </summary>
	internal class CompositeProducer<T0,T1> : CompositeProducer<Tuple<T0, T1>> {
		private IProducer<T0> producer0;
		private IProducer<T1> producer1;

		public CompositeProducer(IProducer<T0> producer0, IProducer<T1> producer1) : base(0x03) {
			this.producer0 = producer0;
			this.producer1 = producer1;
			productFlags
				= (uint)((producer0.HasProduct ? 0x01 : 0)
				| (producer1.HasProduct ? 0x02 : 0)
				);
			// The handlers read the fields and pass each input's own bit; this class never removes
			// them.
			producer0.ProductChanged += (_0, _1) => RefreshFlags(this.producer0, 0x01);
			producer1.ProductChanged += (_0, _1) => RefreshFlags(this.producer1, 0x02);
			// Runs last, so HasProduct and Product reflect the inputs as they were at
			// construction.
			Initialize();
		}

		/// <summary>
		/// Example: flags 0x03 and input 1 loses its product, so 0x03 &amp; ~0x02 = 0x01 and
		/// CheckFlags reports the composite as empty.
		/// </summary>
		private void RefreshFlags<T>(IProducer<T> producer, uint bit) {
			productFlags
				= producer.HasProduct
				? productFlags | bit
				: productFlags & (~bit);
			CheckFlags();
		}

		public override Tuple<T0, T1> GetProduct() {
			return Tuple.Create(producer0.Product, producer1.Product);
		}
	}
	/// <summary>
	/// Three inputs: bits 0x01, 0x02 and 0x04, full mask 0x07.
	/// </summary>
	internal class CompositeProducer<T0, T1, T2> : CompositeProducer<Tuple<T0, T1, T2>> {
		private IProducer<T0> producer0;
		private IProducer<T1> producer1;
		private IProducer<T2> producer2;

		public CompositeProducer(IProducer<T0> producer0, IProducer<T1> producer1, IProducer<T2> producer2) : base(0x07) {
			this.producer0 = producer0;
			this.producer1 = producer1;
			this.producer2 = producer2;
			productFlags
				= (uint)((producer0.HasProduct ? 0x01 : 0)
				| (producer1.HasProduct ? 0x02 : 0)
				| (producer2.HasProduct ? 0x04 : 0)
				);
			producer0.ProductChanged += (_0, _1) => RefreshFlags(this.producer0, 0x01);
			producer1.ProductChanged += (_0, _1) => RefreshFlags(this.producer1, 0x02);
			producer2.ProductChanged += (_0, _1) => RefreshFlags(this.producer2, 0x04);
			Initialize();
		}

		private void RefreshFlags<T>(IProducer<T> producer, uint bit) {
			productFlags
				= producer.HasProduct
				? productFlags | bit
				: productFlags & (~bit);
			CheckFlags();
		}

		public override Tuple<T0, T1, T2> GetProduct() {
			return Tuple.Create(producer0.Product, producer1.Product, producer2.Product);
		}
	}
	/// <summary>
	/// Four inputs: bits 0x01 to 0x08, full mask 0x0f.
	/// </summary>
	internal class CompositeProducer<T0, T1, T2, T3> : CompositeProducer<Tuple<T0, T1, T2, T3>> {
		private IProducer<T0> producer0;
		private IProducer<T1> producer1;
		private IProducer<T2> producer2;
		private IProducer<T3> producer3;

		public CompositeProducer(IProducer<T0> producer0, IProducer<T1> producer1, IProducer<T2> producer2, IProducer<T3> producer3) : base(0x0f) {
			this.producer0 = producer0;
			this.producer1 = producer1;
			this.producer2 = producer2;
			this.producer3 = producer3;
			productFlags
				= (uint)((producer0.HasProduct ? 0x01 : 0)
				| (producer1.HasProduct ? 0x02 : 0)
				| (producer2.HasProduct ? 0x04 : 0)
				| (producer3.HasProduct ? 0x08 : 0)
				);
			producer0.ProductChanged += (_0, _1) => RefreshFlags(this.producer0, 0x01);
			producer1.ProductChanged += (_0, _1) => RefreshFlags(this.producer1, 0x02);
			producer2.ProductChanged += (_0, _1) => RefreshFlags(this.producer2, 0x04);
			producer3.ProductChanged += (_0, _1) => RefreshFlags(this.producer3, 0x08);
			Initialize();
		}

		private void RefreshFlags<T>(IProducer<T> producer, uint bit) {
			productFlags
				= producer.HasProduct
				? productFlags | bit
				: productFlags & (~bit);
			CheckFlags();
		}

		public override Tuple<T0, T1, T2, T3> GetProduct() {
			return Tuple.Create(producer0.Product, producer1.Product, producer2.Product, producer3.Product);
		}
	}
	/// <summary>
	/// Five inputs: bits 0x01 to 0x10, full mask 0x1f.
	/// </summary>
	internal class CompositeProducer<T0, T1, T2, T3, T4> : CompositeProducer<Tuple<T0, T1, T2, T3, T4>> {
		private IProducer<T0> producer0;
		private IProducer<T1> producer1;
		private IProducer<T2> producer2;
		private IProducer<T3> producer3;
		private IProducer<T4> producer4;

		public CompositeProducer(IProducer<T0> producer0, IProducer<T1> producer1, IProducer<T2> producer2, IProducer<T3> producer3, IProducer<T4> producer4) : base(0x1f) {
			this.producer0 = producer0;
			this.producer1 = producer1;
			this.producer2 = producer2;
			this.producer3 = producer3;
			this.producer4 = producer4;
			productFlags
				= (uint)((producer0.HasProduct ? 0x01 : 0)
				| (producer1.HasProduct ? 0x02 : 0)
				| (producer2.HasProduct ? 0x04 : 0)
				| (producer3.HasProduct ? 0x08 : 0)
				| (producer4.HasProduct ? 0x10 : 0)
				);
			producer0.ProductChanged += (_0, _1) => RefreshFlags(this.producer0, 0x01);
			producer1.ProductChanged += (_0, _1) => RefreshFlags(this.producer1, 0x02);
			producer2.ProductChanged += (_0, _1) => RefreshFlags(this.producer2, 0x04);
			producer3.ProductChanged += (_0, _1) => RefreshFlags(this.producer3, 0x08);
			producer4.ProductChanged += (_0, _1) => RefreshFlags(this.producer4, 0x10);
			Initialize();
		}

		private void RefreshFlags<T>(IProducer<T> producer, uint bit) {
			productFlags
				= producer.HasProduct
				? productFlags | bit
				: productFlags & (~bit);
			CheckFlags();
		}

		public override Tuple<T0, T1, T2, T3, T4> GetProduct() {
			return Tuple.Create(producer0.Product, producer1.Product, producer2.Product, producer3.Product, producer4.Product);
		}
	}
}
