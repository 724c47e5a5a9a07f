using UnityEngine;
#if UNITY_5_3_OR_NEWER || UNITY_2018
using UnityEngine.SceneManagement;

#endif

public class LicenseAgreementSubScreen : MonoBehaviour
{
   
  void OnEnable()
  {
      
  }

  void OnDisable()
  {
       
  }
}
