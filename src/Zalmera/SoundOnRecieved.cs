/*
 * Whenever this object's Container receives a pickable object, the assigned clip's name is passed
 * to SoundManager to play as an effect.
 */
using UnityEngine;


namespace Zalmera
{
	public class SoundOnRecieved : MonoBehaviour 
	{

		public AudioClip sound;
		
		Container con;
		
		// Use this for initialization
		void Start () {
			con = GetComponent<Container>();
			con.OnReceivedObject += HandleRecievedObject;
		}
		
		void HandleRecievedObject (PickController pc)
		{
			SoundManager.Instance.Play(Zalmera.SoundManager.SoundType.Effect, sound ? sound.name : "no sound");
		}

	}
}
