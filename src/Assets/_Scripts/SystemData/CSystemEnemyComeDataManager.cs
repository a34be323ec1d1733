/*
 * Stores the enemy template that the enemy-arrival and new-enemy windows read when they open.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using Calratec;
public class CSystemEnemyComeDataManager:ISingleton<CSystemEnemyComeDataManager>
{
	private CEnemyTemplete Enemy_= null;
	
	public void SetEnemyID(CEnemyTemplete id)
	{
		Enemy_= id;
	}

	public CEnemyTemplete GetEnemyID()
	{
		return Enemy_;
	}
	
}
