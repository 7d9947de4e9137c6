/*
 * Holds a public isSleeping flag for other components to set or read.
 */
using UnityEngine;

namespace Zalmera
{
    public class CheckIfSleep : MonoBehaviour
    {
        public bool isSleeping;
    }
}
