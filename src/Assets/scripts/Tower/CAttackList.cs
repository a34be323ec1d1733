using UnityEngine;
using System.Collections.Generic;

namespace Calratec
{
	  public  class CAttackList {
            private List<GameObject> attackList_ = new List<GameObject>();

		    public CAttackList()
		    {
			
		    }

		    public bool IsExistsAttackObj(GameObject obj)
		    { 
			    if(attackList_.Contains(obj))
			    {
				    return true;
			    }
			    return false;
		    }

		    public void AddAttackObj(GameObject obj)
		    {
			    if(!IsExistsAttackObj(obj))
			    {
				     attackList_.Add(obj);
			    }
		    }

		    public int GetIndexByObject(GameObject obj)
		    {
			    int count = attackList_.Count;
			
			    for(int i=0;i<count;++i)
			    {
				      if(attackList_[i] == obj)
				      {
					        return i;
				      }
			    }
			    return -1;
		    }

		    public GameObject GetAttackObjByIndex(int index)
		    {
                if(index < attackList_.Count && (bool)(attackList_[index] != null))
				{
					 return attackList_[index];
				}
				return null;
		    }

		    public GameObject[] GetAttackObjList()
		    {
			    return attackList_.ToArray();
		    }

		    public void RemoveAttackObj(GameObject obj)
		    {	
			    if(IsExistsAttackObj(obj))
			    {
				      attackList_.Remove(obj);
			    }
		    }

		    public void RemoveIndex(int index)
		    {
                if(index < attackList_.Count)
				{
					attackList_.RemoveAt(index);
				}
		    }

		    public int AttackListCount()
		    {
			      return attackList_.Count;      
		    }
			
		    public void AttackListSortByDistance()
		    {
			    for(int i=0;i<AttackListCount()-1;++i)
			    {
				      for(int j=0;j<AttackListCount()-i-1;++j)
				      {
					        if(attackList_[j] != null && attackList_[j+1] != null)
					        {
						         CEnemyAction enemy1  = ISingleton<CObjectDataManager>.Instance().GetEnemyByObj(attackList_[j]);
						         CEnemyAction enemy2  = ISingleton<CObjectDataManager>.Instance().GetEnemyByObj(attackList_[j+1]);
						         if(null != enemy1 && null != enemy2)
						         {
							           float distance1 = enemy1.RemainDistance;
							           float distance2 = enemy2.RemainDistance;
							           if(distance1 > distance2)
							           {
								             GameObject target = attackList_[j];
								             attackList_[j] = attackList_[j+1];
								             attackList_[j+1] = target;
							           }
						         }
					        }
				      }
			    }
		    }		
	  }
}
