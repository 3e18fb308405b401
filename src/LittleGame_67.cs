/*
 * An empty MonoBehaviour; Start and Update do nothing.
 */
using UnityEngine;

public class LittleGame_67 : MonoBehaviour
{ 
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
