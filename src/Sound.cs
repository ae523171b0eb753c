// A logging stand-in for the game's sound player: it only logs what would play.
using UnityEngine;

public class Sound
{
	public static Sound instance { get; } = new Sound();

	public void VisitorSelect(float volume)
	{
		Debug.Log("Sound: VisitorSelect " + volume);
	}
}
