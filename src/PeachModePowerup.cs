/*
 * Runs a short slow-motion effect. Start sets PlayerController.PeachMode, drops the time scale to
 * 0.1, tweens the camera field of view from 50 to 45 and schedules this object's destruction with
 * a delay of 1. OnDestroy then restores the game speed, the field of view and the shared counter,
 * and removes the score popup.
 */
using UnityEngine;

public class PeachModePowerup : MonoBehaviour {

    Camera MainCamera;
    public static int PeachModeScore;

    void Start () {

        MainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
        StartThePeach(1);
    }	

    public void StartThePeach(int runtime = 5) {
        PlayerController.PeachMode = true;
        Time.timeScale = 0.1f;
        // 0.1 × 0.02 keeps 50 physics steps per real second.
        Time.fixedDeltaTime = 0.002f;
        LeanTween.value(MainCamera.gameObject, UpdateCamera, 50f, 45f, 0.75f);
        Destroy(gameObject, runtime);
    }

    void UpdateCamera(float fov) {
        MainCamera.fieldOfView = fov;
    }

    public void StopThePeach() {
        LeanTween.cancel(MainCamera.gameObject);
        PlayerController.PeachMode = false;
        PeachModeScore = 0;
        MainCamera.fieldOfView = 50;
        Time.timeScale = PlayerController.gameSpeed;
        Time.fixedDeltaTime = PlayerController.gameSpeed * 0.02f;
    }

    void OnDestroy() {
        StopThePeach();
        if(GameObject.Find("PeachUI")) Destroy(GameObject.Find("PeachUI").gameObject);
    }

}
