using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds no level logic; the win check runs in HitSendInfo.
/// </summary>
public class LittleGame_30 : MonoBehaviour
{
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
