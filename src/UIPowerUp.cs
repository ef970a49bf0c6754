/*
 * Shows a power-up countdown. ResetRespawnTimer activates the object with a duration, and
 * LateUpdate displays the remaining whole seconds (4.7 shows "4s") and hides the object at zero.
 */
using UnityEngine;
using Assets.Scripts;
using UnityEngine.UI;

public class UIPowerUp : MonoBehaviour
{
	public PowerUps PowerUp;

	private float _respawnTimer;
	private Text _timerTxt;

	void Awake()
	{
		_respawnTimer = 0;
		_timerTxt = GetComponentInChildren<Text>();
	}

	void LateUpdate()
	{
		if (_respawnTimer > 0)
		{
			_respawnTimer -= Time.deltaTime;
			_timerTxt.text = (int)_respawnTimer + "s";
		}
		else
		{
			_timerTxt.text = string.Empty;
			gameObject.SetActive(false);
		}
	}

	public void ResetRespawnTimer(float respawnTime)
	{
		gameObject.SetActive(true);
		_respawnTimer = respawnTime;
	}
}
