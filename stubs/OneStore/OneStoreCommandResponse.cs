// Stands in for the OneStore IAP SDK's answer to a command (product info, purchase history,
// product properties): the command's method name, its result code ("0000" is success) and the
// products it lists.
using System.Collections.Generic;

public class OneStoreCommandResponse
{
	public OneStoreCommandResponse(string method, string returnCode, string returnMessage, List<OneStoreProduct> oneStoreProductList)
	{
		this.method = method;
		this.returnCode = returnCode;
		this.returnMessage = returnMessage;
		this.oneStoreProductList = oneStoreProductList;
	}

	public string method { get; private set; }
	public string returnCode { get; private set; }
	public string returnMessage { get; private set; }
	public List<OneStoreProduct> oneStoreProductList { get; private set; }
}
