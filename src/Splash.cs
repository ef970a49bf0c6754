using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Splash : MonoBehaviour
{
    // Use this for initialization
	void Start ()
	{
	    // Shows the splash for 1.5 s, then loads the Menu scene asynchronously.
	    StartCoroutine(ShowSplash(1.5f));
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public IEnumerator ShowSplash(float timeToShow)
    {
        yield return new WaitForSeconds(timeToShow);
        SceneManager.LoadSceneAsync("Menu");
    }
}
