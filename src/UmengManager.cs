using UnityEngine;
using Umeng;


/// <summary>
/// Survives scene loads, so only one session start is reported per launch.
/// </summary>
public class UmengManager : MonoBehaviour {

    bool isPause = true;

    void Start() {
        DontDestroyOnLoad(gameObject.transform.gameObject);
        Umeng.Analytics.onResume(Umeng.Analytics.AppKey, Umeng.Analytics.ChannelId);
    }

    private void OnApplicationPause() {
        // isPause starts true and flips on every call, so calls alternate pause then resume.
        if (isPause) {
            Analytics.onPause();

        } else {
            Analytics.onResume(Analytics.AppKey, Analytics.ChannelId);
        }
        isPause = !isPause;
    }

    void OnApplicationQuit() {
        Analytics.onKillProcess();
    }

}
