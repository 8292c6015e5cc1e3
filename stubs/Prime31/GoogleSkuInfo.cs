// Stand-in for Prime31's GoogleSkuInfo (Google Play billing plug-in): a product the store sells.
namespace Prime31
{
	public class GoogleSkuInfo
	{
		public string productId;
	}
}
