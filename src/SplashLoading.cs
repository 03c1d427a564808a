using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class SplashLoading : MonoBehaviour {

	public float loadingTime;
	public float waitToLoadScene;
	public string loadToScene;
	// Use this for initialization
	void Start () {
	
		StartCoroutine(WaitForLoadScene());
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Waits waitToLoadScene seconds, then loads loadToScene. That scene must be in the build
	/// settings.
	/// </summary>
	IEnumerator WaitForLoadScene(){
	
		yield return new WaitForSeconds (waitToLoadScene);
		SceneManager.LoadScene(loadToScene);
		
	}
}
