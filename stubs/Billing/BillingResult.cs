// Stands in for the store billing plugin's BillingResult: the answer of the store to one
// request, with the purchase it carried. Code 0 is success.
public class BillingResult
{
	private int _response;
	private string _message;
	private GooglePurchaseTemplate _purchase;

	public BillingResult(int response, string message, GooglePurchaseTemplate purchase = null)
	{
		_response = response;
		_message = message;
		_purchase = purchase;
	}

	public bool isSuccess { get { return _response == 0; } }
}
