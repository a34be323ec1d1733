/*
 * Plays a ParticleSystem and reports its timing to EffectInterface_. PlayOnce sets isOnce and a
 * duration; Update then reports the end when the particles stop, or, if there is no
 * ParticleSystem, once the duration has passed. PlayLoop makes the system loop and sets an
 * interval and a duration; Update raises the play-complete callback at each interval and the end
 * callback once the duration is over. Update never clears these conditions, so an end callback
 * repeats every frame until the caller stops or deletes the object.
 */
using UnityEngine;

public class CEffect : MonoBehaviour {
	bool	isOnce	= false;
	public	float	ContinueTime;			//持续时间
	public 	float 	InvertalTime;			//间隔时间
	float 	StartTime_;			//开始播放的时间
	float 	LastTime_;			//上次播放的时间
	
	public	ParticleSystem		Effect_;	//特效
	
	public 	EffectPlayInterface EffectInterface_;

	
	void Start () {
		Effect_	=	this.gameObject.GetComponent<ParticleSystem> ();
		if (Effect_ != null)
			Effect_.playOnAwake = true;
		Play ();
	}
	
	/// <summary>
	/// 播放特效
	/// </summary>
	public void Play(){
		if(Effect_ != null){

            // Rewinding to 0 restarts the effect from its beginning, and it also lets the one-shot
            // check in Update tell a fresh start from a finished run.
            Effect_.time = 0;
            Effect_.Play();
		}
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () {
		if(isOnce){//检测单次播放状态
			if(Effect_ != null)
			{
				// Play sets time to 0, so isStopped is trusted only once playback has advanced.
				if(Effect_.time > 0)//避免刚刚起步的时候
				{
					if(Effect_.isStopped)//如果停止，则播放结束
					{
						if(EffectInterface_ != null)
						{
							EffectInterface_.EndBuffCompleteHandleEvent();
						}
					}
				}
			}
			else if((Time.time > StartTime_ + ContinueTime))
			{
				if(EffectInterface_ != null)
				{
					EffectInterface_.EndBuffCompleteHandleEvent();
				}
			}	
		}
		else //循环播放特效
		{
			if(Time.time <= StartTime_ + ContinueTime)
			{
				if(InvertalTime > 0)//如果间隔时间大于0，则进行时间间隔管理
				{
					if(Time.time > LastTime_ + InvertalTime)
					{
						LastTime_	=	Time.time;						
						if(EffectInterface_ != null)
						{
							EffectInterface_.EffectPlayCompleteHandleEvent();
						}
					}
				}	
			}
			else //持续时间结束
			{
				// 特效接口，结束特效，用于显示BUFF结束
				if(EffectInterface_ != null)
				{ 
					EffectInterface_.EndBuffCompleteHandleEvent();
				}
				//特效总播放次数 回调   ，使用就使用 InvertalTime  为  0 时 ，需要特效自身有循环属性，且 特效时间要小于  ContinueTime 表示循环持续时间
			
				if(InvertalTime == 0 && EffectInterface_ != null)
				{					
					EffectInterface_.EffectPlayCompleteHandleEvent();
				}
			}	
		}

		
	}
	
	/// <summary>
	/// Plays the pos.
	/// </summary>
	/// <param name="pos">Position.</param>
	public void Play (Vector3 pos)
	{
        gameObject.transform.position = pos;

        Play();
	}
	public void PlayOnce (Vector3 pos,float lasttime)
	{
		
		isOnce	=	true;
		StartTime_	=	Time.time;
        ContinueTime = lasttime;
		
		Play(pos);
	}
	
	public void PlayLoop(Vector3 pos,float time,float invert)
	{
		StartTime_	=	Time.time;
		LastTime_	=	StartTime_;
        InvertalTime = invert;
        // The window is padded by two frames so that a tick due at exactly the end still falls
        // inside it. For example, time 5, invert 1 and deltaTime 0.02 give a window of 5.04 s.
        ContinueTime = time + 2 * Time.deltaTime;
        isOnce = false;

        if (Effect_ != null)
        {
            Effect_.loop = true;
        }
        else
        {
            Effect_ = gameObject.GetComponent<ParticleSystem>();
            if (Effect_ != null)
            {
                Effect_.loop = true;
            }
        }

        Play(pos);
	}

	public void Stop(){
		if (Effect_ != null) {
			Effect_.Stop();
		}
	}
	/// <summary>
	/// 销毁特效物体
	/// </summary>
	public void Delete(){
			//delete在下一帧执行
		GameObject.Destroy (this.gameObject);
	}


}
