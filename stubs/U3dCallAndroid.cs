// Stands in for the Android bridge U3dCallAndroid (ads, rating, more games, exit dialog, offer
// wall). Those are ad and store services, so it only prints the call: no ad, no dialog, no coins.
using System;

public static class U3dCallAndroid {
	public static void showAdmob() {
		Print("showAdmob");
	}

	public static void showAllAds() {
		Print("showAllAds");
	}

	public static void showTapjoy() {
		Print("showTapjoy");
	}

	public static void rateGame() {
		Print("rateGame");
	}

	public static void OpenExitDialog() {
		Print("OpenExitDialog");
	}

	public static void ShowMoreGame() {
		Print("ShowMoreGame");
	}

	static void Print(string call) {
		Console.WriteLine("U3dCallAndroid." + call + "()");
	}
}
