using UnityEngine;

/// <summary>
/// Query parameters of one Mopay payment URL; ShoppingPage fills Myid with the order id.
/// </summary>
[System.Serializable]
public class MopayURlInfo
{
	public string ButtonID;
	public string CountryID;
	public string Myid;
	public string Productname;
	public string Servicename;
}
