/*
 * An empty marker component with no fields or behaviour.
 */
using UnityEngine;

namespace Zalmera
{
	public class Clothing : MonoBehaviour
	{
	}
}
