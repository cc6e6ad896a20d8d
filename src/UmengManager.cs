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

    private void OnApplicationPause(bool pauseStatus) {
        // Reports the state the engine gives, including the resume it sends at start-up.
        isPause = pauseStatus;
        if (isPause) {
            Analytics.onPause();

        } else {
            Analytics.onResume(Analytics.AppKey, Analytics.ChannelId);
        }
    }

    void OnApplicationQuit() {
        Analytics.onKillProcess();
    }

}
