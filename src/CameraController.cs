using UnityEngine;

// The run's camera: the boss fight switches to the magic camera.
public class CameraController : MonoBehaviour
{
    public static CameraController instance;

    public GameObject magicCamera;

    void Awake()
    {
        instance = this;
    }

    public void SwitchMagicCamera(bool on)
    {
        magicCamera.SetActive(on);
    }
}
