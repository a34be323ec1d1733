using UnityEngine;
using System.Collections.Generic;

namespace Calratec
{
	  public class CAttackNatureList {
			
		    private List<GameObject> attackList_ = new List<GameObject>();
		    public CAttackNatureList()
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
			
		    public int AttackListCount()
		    {
			      return attackList_.Count;      
		    }
    }
}
