using UnityEngine;

/// <summary>
/// Sign-in and the distance leaderboard, through Social; kept across scene loads.
/// </summary>
public class PlayS : MonoBehaviour {

	public static PlayS Instance;

	private const string idRanking = "skyrundistancia";

	void Awake(){
		if (Instance == null) {
			Instance = this;
			DontDestroyOnLoad (gameObject);
		} else
			Destroy (gameObject);
	}

	public void LogeaEnPlayServicesSilencio(){
		Social.localUser.Authenticate ((bool hecho) => {});
	}

	public void enviaRanking(int distancia){
		Social.ReportScore (distancia, idRanking, (bool hecho) => {});
	}

	public void ranking(){
		Social.ShowLeaderboardUI ();
	}
}
