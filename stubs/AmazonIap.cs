// Stand-in for the Amazon IAP plug-in's data classes (namespace com.amazon.device.iap.cpt).
using System.Collections.Generic;

namespace com.amazon.device.iap.cpt
{
	public class ProductData { }

	public class SkusInput
	{
		public List<string> Skus { get; set; }
	}
}
