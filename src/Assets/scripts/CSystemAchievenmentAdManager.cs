/*
 * Slides an achievement banner in from the left and back out to the right, showing a name and a
 * description.
 */
using UnityEngine;

public class CSystemAchievenmentAdManager : MonoBehaviour
{
    public UISprite Icon_;
    public UILabel AchieveName;
    public UILabel AchieveDesc;

    private TweenPosition Tween1;
    private TweenPosition Tween2;
  
    /// <summary>
    /// Starts the banner at x -1200 and tweens it to x 0 over 0.6 s at y 102. The finish callback,
    /// PlayAnimationComplete, then starts the exit.
    /// </summary>
    public void InitData(int level, string name, string desc)
    {
        gameObject.transform.localPosition = new Vector3(-1200, 102, 0);
        Tween1 = TweenPosition.Begin(gameObject, 0.6f, new Vector3(0, 102, 0));
        Tween1.delay = 0;
        Tween1.eventReceiver = gameObject;
        Tween1.callWhenFinished = "PlayAnimationComplete";
        Tween1.PlayForward();

        AchieveName.text = name;
        AchieveDesc.text = desc;

    }

    /// <summary>
    /// Waits 1 s, then slides the banner to x 1200 over 0.6 s.
    /// </summary>
    void PlayAnimationComplete()
    {
        Tween2 = TweenPosition.Begin(gameObject, 0.6f, new Vector3(1200, 102, 0));
        Tween2.delay = 1;
        Tween2.PlayForward();
    }
}
