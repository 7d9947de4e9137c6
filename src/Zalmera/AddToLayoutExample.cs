/*
 * Empty MonoBehaviour; attaching it adds no fields or behaviour.
 */
using UnityEngine;


namespace Zalmera
{
    public class AddToLayoutExample : MonoBehaviour
    {
    }
}
