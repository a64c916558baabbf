// Stand-in for the payment SDK that sits on the shop's GameObject and receives CallHuanSDK (a billing
// service, not rebuilt). It always answers unpaid: it never sends the store's AddMoney.
using UnityEngine;

public class PaymentSDK : MonoBehaviour
{
	void CallHuanSDK()
	{
		Debug.Log("Payment SDK: purchase not paid");
	}
}
