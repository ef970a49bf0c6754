using UnityEngine;

public class SoundManager : MonoBehaviour
{
	void Awake()
	{
		// The static flag keeps the first instance alive across scene loads and destroys later
		// copies. Player copies this source's mute state.
		if (!spawned)
		{
			spawned = true;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			DestroyImmediate(gameObject);
		}
	}
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

    private static bool spawned = false;
}
