// Stand-in for the NetEase UniSDK's diamond-spending log type NtCoustDiamondType; global namespace, as its one caller (Scripts/UI/CSystemMainSceneUIManager.cs:616) has no NtUniSdk using.
public enum NtCoustDiamondType { BuyStamina }
