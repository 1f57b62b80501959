/*
 * Has only empty Awake and Update methods, so attaching it changes nothing.
 */
using UnityEngine;

public class EM_SoundManager : MonoBehaviour
    {
    void Awake()
    {
    }

    void Update()
    {
        
    }
}
