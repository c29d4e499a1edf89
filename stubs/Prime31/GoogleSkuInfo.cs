// Stand-in for the Prime31 Google Play billing plug-in's product (SKU) details. The game only
// receives lists of them and reads nothing, so it has no members.
namespace Prime31
{
	public class GoogleSkuInfo
	{
		internal GoogleSkuInfo() { }
	}
}
