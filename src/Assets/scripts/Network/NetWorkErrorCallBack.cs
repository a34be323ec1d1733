/*
 * Registers OnErrorHandleEvent for network error commands in Start and unregisters it in
 * OnDestroy. The handler reads the error code and acts on it. Codes 4, 12, 201 and 203 clear the
 * stored game data, delete the last login and reload the current scene. Code 806 stores an empty
 * flash sale and broadcasts the shop completion event. Code 902 shows a dialog, and the other
 * known codes only log; unknown codes are ignored.
 */
using UnityEngine;
using Calratec;


public class CNetWorkErrorCallBack : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        //注册错误事件
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_ERROR, OnErrorHandleEvent);
    }

    /// <summary>
    /// 返回用户错误码。
    /// </summary>
    /// <param name="command"></param>
    void OnErrorHandleEvent(Sellelio.Unity.Net.Client.ProtobufCommand command)
    {
        // The cast assumes the payload is an ErrorMsg; any other type throws an
        // InvalidCastException.
        pb_message.ErrorMsg vMsg = (pb_message.ErrorMsg)command.Object;
        if (vMsg.code == 806)
        {
            Debug.Log("当前没有抢购的商品");
            // An empty FlashSaleTime replaces the shop's sale data before the completion event is
            // broadcast, as it would be after a normal result.
            FlashSaleTime vFlash = new FlashSaleTime();
            ISingleton<CSystemShopDataManager>.Instance().SetFlashSaleData(vFlash);
            Messenger.Broadcast((System.Enum)ESystemEventType.EN_GET_SHOP_LIMIT_ITEM_COMPLETE);
        }
        else if (vMsg.code == 1)
        {
            Debug.LogError("系统错误");
        }
        else if (vMsg.code == 2)
        {
            Debug.LogError("系统在线玩家过多");
        }
        else if (vMsg.code == 4)
        {
            Debug.Log("找不到玩家");
            // Data is cleared and the last login deleted before the reload, so the scene restarts
            // with no saved login.
            ISingleton<CGameDataConfig>.Instance().ClearData();
            ISingleton<CGameDataConfig>.Instance().DeleteLastLogin();
            Application.LoadLevel(Application.loadedLevel);
        }
        else if (vMsg.code == 12)
        {
            Debug.Log("校验码失败，请重新登录");
            ISingleton<CGameDataConfig>.Instance().ClearData();
            ISingleton<CGameDataConfig>.Instance().DeleteLastLogin();
            Application.LoadLevel(Application.loadedLevel);
        }
        else if (vMsg.code == 7)
        {
            Debug.Log("帐号已经被绑定");
        }
        else if (vMsg.code == 18)
        {
            Debug.Log("响应超时！");

        }
        else if (vMsg.code == 201)
        {
            Debug.Log("重复注册");
            ISingleton<CGameDataConfig>.Instance().ClearData();
            ISingleton<CGameDataConfig>.Instance().DeleteLastLogin();
            Application.LoadLevel(Application.loadedLevel);
        }
        else if (vMsg.code == 203)
        {
            Debug.Log("用户不存在");
            ISingleton<CGameDataConfig>.Instance().ClearData();
            ISingleton<CGameDataConfig>.Instance().DeleteLastLogin();
            Application.LoadLevel(Application.loadedLevel);
        }
        else if (vMsg.code == 301)
        {
            Debug.LogError("没有该道具");
        }
        else if (vMsg.code == 302)
        {
            Debug.LogError("钻石不足");
        }
        else if (vMsg.code == 902)
        {
            // The dialog is parented under the UI root, has no buttons, and destroys itself when
            // clicked.
            CSimpleDialog vDon = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_ERROR);
            vDon.ShowDialog("补签次数超过上限！", "提示");
            vDon.SetStyle(EDialogStyle.EN_DIALOG_TYPE_NO_BUTTON);
            vDon.DestoryOnClick(true);
        }

    }

    void OnClickDialogHandleEvent(int index)
    {
        // Quits the application whatever index is passed.
        Application.Quit();
    }
    void OnDestroy()
    {
        // Removes the same delegate that Start registered, so the network manager stops calling
        // into this destroyed component.
        CNetWorkManager.GetInstance().UnRegistMessageEventHandle(ENetWorkCommand.EN_NW_ERROR, OnErrorHandleEvent);
    }
}
