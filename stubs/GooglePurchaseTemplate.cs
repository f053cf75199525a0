// Stand-in for the purchase record of an Android billing plugin: the SKU only.
public class GooglePurchaseTemplate
{
	public string SKU;
}
