// Stands in for the Amazon IAP plugin's namespace Amazon.IAP.Common.Json, which AmazonIAPEventListener imports and never uses.
namespace Amazon.IAP.Common.Json
{
	internal class Empty
	{
	}
}
