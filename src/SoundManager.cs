/*
 * Gives each sound its own AudioSource, set in the scene, so starting or stopping one does not cut
 * off another; the methods only call Play or Stop on the matching source.
 */
using UnityEngine;

/// <summary>
/// Plays the game's sounds, each from its own source.
/// </summary>
public class SoundManager : MonoBehaviour {

	public static SoundManager instance;

	public AudioSource rollingSound, stopReelSound, wheelOfFortuneWinSound;
	public AudioSource buttonClickSound, instructionSceneSound, flipCardSound;
	public AudioSource[] winSounds;			//one per theme

	void Awake () {
		instance = this;
	}

	public void PlayRollingSound () { rollingSound.Play (); }
	public void StopRollingSound () { rollingSound.Stop (); }
	public void PlayStopReelSound () { stopReelSound.Play (); }
	/// <summary>
	/// theme indexes winSounds directly, so it must lie from 0 to winSounds.Length - 1; any other
	/// value throws IndexOutOfRangeException.
	/// </summary>
	public void PlayWinSound (int theme) { winSounds [theme].Play (); }
	public void StopWinSound (int theme) { winSounds [theme].Stop (); }
	public void PlayWheelOfFortuneWinSound () { wheelOfFortuneWinSound.Play (); }
	public void PlayButtonClickSound () { buttonClickSound.Play (); }
	public void PlayInstructionSceneSound () { instructionSceneSound.Play (); }
	public void PlayFlipCardSound () { flipCardSound.Play (); }
}
