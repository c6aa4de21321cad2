/*
 * Declares an empty MonoBehaviour with no fields or Unity callbacks.
 */
using UnityEngine;

public class TestScript : MonoBehaviour
{

}
