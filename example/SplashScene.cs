using UnityEngine;

// Splash: the SDK's start, the storage-permission popup (NGUI; the manager that shows it is enabled by Default) and the
// intro storyboard, which preloads the main scene and lets a tap activate it.
public static partial class Scenes
{
    static void Splash()
    {
        new GameObject("SplashDelay").AddComponent<SplashDelay>();
        MarshmallowPopUp popUp = new GameObject("MarshmallowPopUp").AddComponent<MarshmallowPopUp>();
        GameObject window = Child(popUp.gameObject, "PermissionWindow");
        popUp.Popup_Desc = Child(window, "PermissionText").AddComponent<UILabel>();
        popUp.Yes_btn = Child(window, "Yes").AddComponent<UIButton>();
        popUp.Yesbtn_label = Child(popUp.Yes_btn.gameObject, "YesLabel").AddComponent<UILabel>();
        Button(window, "Settings", popUp.GoToAppSettings);
        Button(window, "No", popUp.OnNobtnClick);
        window.SetActive(false);
        popUp.m_bg = Child(popUp.gameObject, "PermissionBg");
        GameObject permission = new GameObject("MarshMallowManager");
        permission.AddComponent<MarshMallowManager>().popUp = popUp;
        permission.GetComponent<MarshMallowManager>().enabled = false;
        permission.AddComponent<Default>();

        MoviePlayer movie = new GameObject("MoviePlayer").AddComponent<MoviePlayer>();
        movie.bg = Child(movie.gameObject, "Storyboard").AddComponent<UI2DSprite>();
        movie.bg.gameObject.AddComponent<Animation>();
        movie.loadingPanelNaan = Child(movie.gameObject, "LoadingNaan").AddComponent<UISprite>();
        movie.nextButton = Child(movie.gameObject, "NextButton").AddComponent<UISprite>();
    }
}
