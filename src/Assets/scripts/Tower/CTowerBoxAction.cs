using UnityEngine;

namespace Calratec
{
	  public  class CTowerBoxAciton:CObject,ResourceDownLoadInterface
	  {
		    public   Transform                Root_;
		    public   int                       Index_;
		    private  GameObject               GrawShow_;
		    private  BoxCollider              Collider_;
		    private  CTowerBoxManager         GrawManager_;
         public CTowerBoxAciton(string name,int index,Vector3 position,int type=1)
         {
             GameObject obj = GameObject.Find("TowerBoxRoot");
             Root_ = obj.transform;
             
             ResourceName    = name; 
             initPosition    = position;
             DownloadType    = type; 
             Index_          = index;
             Interface_      = this;
             InitObj();
         }
			
		  public   void DownloadCompleteHandleEvent()
		  {
			    Obj.layer = LayerMask.NameToLayer("layer_tower_mesh");
			    Obj.name  = Index_.ToString();
			    Obj.tag   = "Clickable";
			    GrawShow_ = Obj.transform.FindChild("center").gameObject;
			    GrawManager_ = Obj.GetComponent<CTowerBoxManager>();
			    Obj.transform.parent = Root_;
			    Obj.transform.position = initPosition;
			    Collider_ = Obj.AddComponent<BoxCollider>();
			    Collider_.size = new Vector3(CGlobleConfig.SCENE_ITEM_WIDTH,0,CGlobleConfig.SCENE_ITEM_HEIGHT);
			    Messenger.AddListener<SChoseType>(OnChoseThingHandleEvent,ESystemEventType.EN_CHOSE_THING_EVENT_UI);
			    GrawManager_.IsGrawShow = true;
			    GrawManager_.Show();  
		  }
			
		  private   void OnChoseThingHandleEvent(SChoseType type)
		  {
             if(type.type == EGameChoseType.NO_CAN_CLICK)
             {
				    GrawManager_.IsGrawShow = true;
				    GrawManager_.Show();
             }
				
		  }
			
		  public  void   SetActive(bool flag)
		  {
			    if(Obj != null)
			    {
				     GrawShow_.SetActive(flag);
				     Collider_.enabled = flag;
			    }
		  }
			
		  public   void SetTower()
		  {
			    if(null != Collider_)
			    {
				      Collider_.enabled = true;
			    }
		  }
			
		  public override  void Destroy()
		  {
			   Messenger.RemoveListener<SChoseType>(OnChoseThingHandleEvent,ESystemEventType.EN_CHOSE_THING_EVENT_UI);			
		  }
	  }
}
