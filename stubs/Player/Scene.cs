// Stand-in for what the Unity player and the game's scene did: the streaming assets that Unity's build made from the
// project's plain bundle files, and the objects that the scene held (it is not in the sources).
using System.IO;
using System.Linq;
using UnityEngine;

namespace Player
{
    public static class Scene
    {
        // Each src/Assets/Bundles/<name>.txt (a text main asset) or <name>.names (blank art, one asset a line) becomes
        // <streamingAssetsPath>/<name>.sellelio, encrypted as the game's own CGlobleConfig.GetCrypto reads it.
        public static void MakeStreamingAssets()
        {
            string from = Path.Combine(Application.dataPath, "Bundles");
            Directory.CreateDirectory(Application.streamingAssetsPath);
            foreach (string file in Directory.GetFiles(from))
            {
                string name = Path.GetFileNameWithoutExtension(file) + ".sellelio";
                File.WriteAllBytes(Path.Combine(Application.streamingAssetsPath, name), CGlobleConfig.SetCrypto(AssetBundle.PackFile(file)));
            }
        }

        // The scene: the cameras, the NGUI root with the logo, its Panel (where the tower selection flies an icon) and
        // the push notices (an achievement's banner, hidden until one comes), the SDK's callback object, the battle's
        // root, and GameMain with CGameMain, which starts the game.
        public static CGameMain Build()
        {
            CameraManager cameras = new GameObject("CameraManager").AddComponent<CameraManager>();
            cameras.SceneCamera.tag = "MainCamera";
            cameras.SceneCamera.transform.rotation = Quaternion.Euler(90, 0, 0);
            GameObject uiRoot = new GameObject("UIRoot");
            new GameObject("Logo").AddComponent<CSystemLogoUIManager>().transform.parent = uiRoot.transform;
            new GameObject("Panel").transform.parent = uiRoot.transform;
            CUIPushManager push = new GameObject("UIPush").AddComponent<CUIPushManager>();
            push.transform.parent = uiRoot.transform;
            push.AchievenmentPrefab.gameObject.SetActive(false);
            cameras.UICamera.gameObject.AddComponent<UICamera>();
            new GameObject("SdkU3dCallbackMessage").AddComponent<NtUniSdk.Unity3d.SdkU3dCallbackMessage>();
            new GameObject("GameRoot");

            GameObject main = new GameObject("GameMain");
            CGameMain game = main.AddComponent<CGameMain>();
            Object.DestroyImmediate(game.UIRoot_.gameObject);
            game.UIRoot_ = uiRoot.transform;
            return game;
        }
    }
}
