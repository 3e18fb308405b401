/*
 * Destroys its own GameObject three seconds after the component starts.
 */
using System.Collections;
using UnityEngine;

public class AutoDes : MonoBehaviour
{
    private IEnumerator Start()
    {
        yield return new WaitForSeconds(3f);
        Destroy(gameObject);
    }
}
