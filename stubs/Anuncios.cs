// Stand-ins for the ad services (GoogleMobileAds.Api and AdColony): no ads are fetched; they say
// when an interstitial is shown, and a rewarded video counts as watched.
using System;

namespace GoogleMobileAds.Api {

	public class AdRequest {
		public class Builder {
			public AdRequest Build () => new AdRequest ();
		}
	}

	public class InterstitialAd {
		bool cargado;

		public InterstitialAd (string id){}

		public void LoadAd (AdRequest peticion){
			cargado = true;
		}

		public bool IsLoaded () => cargado;

		public void Show (){
			Console.WriteLine ("intersticial mostrado");
		}

		public void Destroy (){
			cargado = false;
		}
	}
}

public static class AdColony {
	public static Action<bool, string, int> OnV4VCResult;

	public static void Configure (string version, string app, string zona){}

	public static void ShowV4VC (bool aviso, string zona){
		OnV4VCResult (true, zona, 100);
	}
}
