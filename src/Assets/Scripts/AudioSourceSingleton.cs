/*
 * Declares only a static Instance slot, which nothing here assigns.
 */
using UnityEngine;

public class AudioSourceSingleton : MonoBehaviour
{
    public static AudioSourceSingleton Instance;
}
