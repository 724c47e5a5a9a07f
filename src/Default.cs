/*
 * At Start, enables the MarshMallowManager component, which must sit on this GameObject.
 */
using UnityEngine;

public class Default : MonoBehaviour
{
    void Start()
    {
        this.gameObject.GetComponent<MarshMallowManager>().enabled = true;
    }
}
