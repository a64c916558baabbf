/*
 * Logs the change, then adds 10000 money to the controllable actor whenever AddMoney runs.
 */
using UnityEngine;

public class IAPResult : MonoBehaviour 
{	

	
	void AddMoney()
	{
		Debug.Log("Add Money + 10000");
		ControllableActor.Singleton().OnIncreaseMoney(10000);
	}
}
