/*
 * Holds scene references for a character's head, face sprites and hair container, with no
 * behaviour.
 */
using UnityEngine;

namespace Zalmera
{
	public class Emotion : MonoBehaviour
	{
		public SpriteRenderer characterHead;
		public SpriteRenderer characterFace;
		public Sprite[] faces;
		public Container hairContainer;
	}
}
