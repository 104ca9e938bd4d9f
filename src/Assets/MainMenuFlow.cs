/*
 * Runs the menu through three states in order: a wide shot for wideDuration seconds, an intro that
 * waits for Enter or Submit, then level selection. SetState makes the camera for the current state
 * live by giving it priority 30 over the others' 10, shows the insert-coin prompt only in Intro
 * and enables the raycaster only while selecting.
 */
using System.Collections;
using UnityEngine;
using Unity.Cinemachine;

public class MainMenuFlow : MonoBehaviour
{
	public enum MenuState { Wide, Intro, Selecting }

	[Header("Cinemachine")]
	public CinemachineCamera wideCam;
	public CinemachineCamera introCam;
	public CinemachineCamera selectCam;

	[Header("Timing")]
	public float wideDuration = 2f;

	[Header("Intro")]
	public GameObject insertCoinPrompt;

	[Header("Selection")]
	public LevelSelectRaycaster raycaster;

	public MenuState state;

	void Start()
	{
		SetState(MenuState.Wide);
		StartCoroutine(WideThenIntro());
	}

	IEnumerator WideThenIntro()
	{
		yield return new WaitForSeconds(wideDuration);
		SetState(MenuState.Intro);
	}

	void Update()
	{
		if (state == MenuState.Intro)
		{
			// Enter / Space key
			if (Input.GetKeyDown(KeyCode.Return) || Input.GetButtonDown("Submit"))
			{
				SetState(MenuState.Selecting);
			}
		}
	}

	void SetState(MenuState newState)
	{
		state = newState;

		if (wideCam) wideCam.Priority = (state == MenuState.Wide) ? 30 : 10;
		if (introCam) introCam.Priority = (state == MenuState.Intro) ? 30 : 10;
		if (selectCam) selectCam.Priority = (state == MenuState.Selecting) ? 30 : 10;

		if (insertCoinPrompt) insertCoinPrompt.SetActive(state == MenuState.Intro);
		if (raycaster) raycaster.enabled = (state == MenuState.Selecting);
	}
}
