// Stand-in for the ad plug-in: it shows no ad, it only says that a banner was asked for.
using UnityEngine;

public class AdmobMIRETRA : MonoBehaviour {

	public void showBanner () {
		System.Console.WriteLine("ad: banner requested");
	}
}
