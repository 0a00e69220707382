/*
 * Drives a manual test screen for in-app purchases through IAPService. Start registers two product
 * IDs chosen by platform and runs one refresh. OnGUI then draws Purchase, Consume and Refresh
 * buttons whenever hidebutton is false. Purchase keeps a successful request in lastReq so that
 * Consume can consume it. Each coroutine sets hidebutton while it waits, so the buttons cannot
 * start another one in the meantime.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BillingTest : MonoBehaviour
{
	/// <summary>
	/// Holds at most one purchase waiting to be consumed. Purchase does nothing while it is set,
	/// and Consume clears it only when the consume succeeds.
	/// </summary>
	IAPService.PurchaseRequest lastReq = null;
	/// <summary>
	/// Hides only the three buttons. IAPService.GUIFunc is still drawn every frame.
	/// </summary>
	bool hidebutton = false;

	IEnumerator Start()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			IAPService.AddProduct("testproduct1");
			IAPService.AddProduct("testproduct2");
		}
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			IAPService.AddProduct("com.test.product1");
			IAPService.AddProduct("com.test.product2");
		}
		// Product IDs are registered before this first refresh, and the buttons stay hidden until
		// the refresh finishes.
		hidebutton = true;
		IAPService.RefreshRequest refreshReq = new IAPService.RefreshRequest();
		yield return refreshReq.Refresh();
		hidebutton = false;
	}

	void Update()
	{
	}

	void OnGUI()
	{
		int resolutionRatioX = Screen.height / 400;
		int resolutionRatioY = Screen.width / 600;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(resolutionRatioX,resolutionRatioY,1));
		if (!hidebutton && GUILayout.Button("Purchase"))
			StartCoroutine(Purchase());
		if (!hidebutton && GUILayout.Button("Consume"))
			StartCoroutine(Consume());
		if (!hidebutton && GUILayout.Button("Refresh"))
			StartCoroutine(Refresh());
		IAPService.GUIFunc();
	}

	IEnumerator Purchase()
	{
		if (lastReq != null)
		{
			yield break;
		}
		// Buy an item!
		hidebutton = true;
		IAPService.PurchaseRequest perchaseReq = new IAPService.PurchaseRequest(Application.platform == RuntimePlatform.Android ? "testproduct1" : "com.test.product1", "yeah");

		yield return perchaseReq.Purchase();
		DBG.Log(perchaseReq.error);
		if (perchaseReq.isSucceeded)
		{
			lastReq = perchaseReq;
		}
		hidebutton = false;
	}

	IEnumerator Consume()
	{
		if (lastReq == null)
		{
			yield break;
		}
		hidebutton = true;
		yield return lastReq.Consume();
		DBG.Log(lastReq.error);
		if (lastReq.isSucceeded)
		{
			lastReq = null;
		}
		hidebutton = false;
	}
	IEnumerator Refresh()
	{
		hidebutton = true;
		IAPService.RefreshRequest refreshReq = new IAPService.RefreshRequest();
		yield return refreshReq.Refresh();
		// Consumes each purchase that the refresh reports, one at a time, waiting for each to
		// finish before starting the next.
		foreach (IAPService.PurchaseRequest thisPending in refreshReq.purchases)
		{
			DBG.Log("Consuming " + thisPending.SKU);
			yield return thisPending.Consume();
		}
		hidebutton = false;
	}
}
