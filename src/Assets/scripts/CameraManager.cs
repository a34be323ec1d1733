/*
 * Fits the orthographic cameras to the screen's aspect ratio and publishes them through
 * CGlobleConfig. The reference layout is 1024x614. On a wider screen, the UI, scene and look
 * camera sizes shrink by the ratio of the two rounded aspect ratios, and the light camera copies
 * the scene camera's size and position. Awake does this once; Update repeats it through
 * ScaleCamera, checked every 20 frames, when the screen size changes. Each pass registers the
 * result in CameraConfig under "WxH".
 */
using UnityEngine;
using System;

public class CameraManager : MonoBehaviour {
	
	public Camera SceneCamera;
    public Camera  UICamera;
    public Camera LightCamera;
    public Camera LookCamera;
    public Camera UiAddCamera;

    private Cameras camera;
	private int LastW;
    private int LastH;
	void Awake () {
        CGlobleConfig.SceneCamera = SceneCamera;
        CGlobleConfig.UICamera = UICamera;
        CGlobleConfig.LightCamera = LightCamera;
        CGlobleConfig.LookCamera = LookCamera;
        CGlobleConfig.UIAddCamera = UiAddCamera;

        int oldw = 1024;
        int oldh = 614;

        int curW = Screen.width;
        int curH = Screen.height;


        // Here LastW and LastH hold the longer and shorter screen sides, whereas ScaleCamera
        // stores width and height as they are.
        LastW = Screen.width <= Screen.height ? Screen.height : Screen.width;
        LastH = Screen.height >= Screen.width ? Screen.width : Screen.height;

        float uicameraSize = 1;
        float sceneCameraSize = 8.47f;
        float lookCameraSize = 6;

        // Worked example: 1024/614 rounds to 1.67 and 1920x1080 to 1.78, so the UI size becomes
        // 1.67/1.78 ≈ 0.938, the scene size 8.47 × 0.938 ≈ 7.95, and the look size 6 × 0.938 ≈
        // 5.63. A screen no wider than 1.67, such as 1024x768 at 1.33, keeps 1, 8.47 and 6.
        float varycan = (float)Math.Round(oldw * 1f / oldh, 2);
        float curycan = (float)Math.Round(curW * 1f / curH, 2);

        print("默认分辨率：" + oldw + "X" + oldh + "(" + varycan + ")");
        print("当前分辨率：" + curW + "X" + curH + "(" + curycan + ")");

            if (curycan > varycan)
            {
                //调整相机大小
                uicameraSize *= varycan / curycan;
                // Multiplying by the already-scaled UI size applies the same ratio to the scene
                // camera.
                sceneCameraSize *= uicameraSize;
                lookCameraSize *= varycan / curycan;
            }

            SceneCamera.orthographicSize = sceneCameraSize;
            LightCamera.orthographicSize = sceneCameraSize;
        // The light camera takes the scene camera's size and position so both frame the same area.
        LightCamera.transform.position = SceneCamera.transform.position;
            UICamera.orthographicSize = uicameraSize;
            
            UiAddCamera.orthographicSize = uicameraSize;
            LookCamera.orthographicSize = lookCameraSize;


        camera = new Cameras();
        camera.resolutionName_ = curW + "X" + curH;
        camera.sceneCameraSize_ = sceneCameraSize;
        camera.uiCameraSize_ = uicameraSize;
        // QSize_ is fixed at 0.47 rather than computed.
        camera.QSize_ = 0.47f;
        // The first use creates CameraConfig, which starts its config download. The entry is kept
        // only if that resolution is not yet in the table.
        ISingleton<CameraConfig>.Instance().AddCamreas(curW + "X" + curH, camera);
	}
    /// <summary>
    /// 调整摄像机
    /// </summary>
    private void ScaleCamera()
    {
        int oldw = 1024;
        int oldh = 614;

        int curW = Screen.width;
        int curH = Screen.height;

        LastW = Screen.width;
        LastH = Screen.height;

        float uicameraSize = 1;
        float sceneCameraSize = 8.47f;
        float lookCameraSize = 6;

        float varycan = (float)Math.Round(oldw * 1f / oldh, 2);
        float curycan = (float)Math.Round(curW * 1f / curH, 2);

        print("默认分辨率：" + oldw + "X" + oldh + "(" + varycan + ")");
        print("当前分辨率：" + curW + "X" + curH + "(" + curycan + ")");
        if (curycan > varycan)
        {
            //调整相机大小
            uicameraSize *= varycan / curycan;
            sceneCameraSize *= uicameraSize;
            lookCameraSize *= varycan / curycan;
        }

        SceneCamera.orthographicSize = sceneCameraSize;
        LightCamera.orthographicSize = sceneCameraSize;
        LightCamera.transform.position = SceneCamera.transform.position;
        UICamera.orthographicSize = uicameraSize;

        UiAddCamera.orthographicSize = uicameraSize;
        LookCamera.orthographicSize = lookCameraSize;

        camera = new Cameras();
        camera.resolutionName_ = curW + "X" + curH;
        camera.sceneCameraSize_ = sceneCameraSize;
        camera.uiCameraSize_ = uicameraSize;
        camera.QSize_ = 0.47f;
        ISingleton<CameraConfig>.Instance().AddCamreas(curW + "X" + curH, camera);
    }
	// Update is called  once per frame      相机自适应
	public void Update ()
    {
        // A resize is picked up within 20 frames rather than on every frame.
        if (Time.frameCount % 20 == 0)
        {
            if (LastH != Screen.height || LastW != Screen.width)
            {
                ScaleCamera();
            }
        }
	}
}
