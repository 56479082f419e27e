/*
 * Forces a 960 by 640 full-screen resolution, sets the listener volume to 1, plays one splash
 * movie, clears the goingToStore flag and loads scene build index 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashVideo : MonoBehaviour {


	public bool vitalSplash;
	public bool gssSplash;
	public bool titanSplash;
	public bool whiplashSplash;
	public bool tFGSplash;
	// Use this for initialization
	void Start () 
	{
		Screen.SetResolution(960,640, true);

		AudioListener.volume = 1;

		// Only the first true flag in this order plays a movie; with none set, the scene loads
		// straight away.
		if(vitalSplash)
		{
			Handheld.PlayFullScreenMovie ("Vital.mp4" ,  Color.black , FullScreenMovieControlMode.CancelOnInput);
		}

		else if(gssSplash)
		{
			Handheld.PlayFullScreenMovie ("GSS.mp4" ,  Color.black , FullScreenMovieControlMode.CancelOnInput);
		}

		else if(titanSplash)
		{
			Handheld.PlayFullScreenMovie ("Titan.mp4" ,  Color.black , FullScreenMovieControlMode.CancelOnInput);
		}

		else if(whiplashSplash)
		{
			Handheld.PlayFullScreenMovie ("Whiplash.mp4" ,  Color.black , FullScreenMovieControlMode.CancelOnInput);
		}

		else if(tFGSplash)
		{
			Handheld.PlayFullScreenMovie ("TGF.mp4" ,  Color.black , FullScreenMovieControlMode.CancelOnInput);
		}

		PlayerPrefs.SetInt(MyGameConstants.goingToStore,0);

		SceneManager.LoadScene(1);
	}
}
