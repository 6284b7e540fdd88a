/*
 * Builds the shield upgrade list. InitWindow sets the window type, runs the base setup and binds
 * each ShieldType in ListShield, in order, to a row. Rows in ShieldArr are reused by index, and
 * missing ones are spawned under ShieldParent and appended, so repeated opens add no rows once the
 * list is full.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ShieldLevelUpWindow : GameWindowBase
{
	public Transform ShieldParent;
	
	
	
	public List< ShieldType >	ListShield = new List<ShieldType>() {	ShieldType.Shield01, ShieldType.Shield02,
												 					ShieldType.Shield03, ShieldType.Shield04,
																	ShieldType.Shield05, ShieldType.Shield06, 
																	ShieldType.Shield07, ShieldType.Shield08	};
	
	// old shield
	public List< ShieldLevelUpObject>	ShieldArr	= new List<ShieldLevelUpObject>();
	

	public override void  InitWindow ( CurrentScene scene = CurrentScene.GamePlay)
	{
		this.Type	= GameWindowType.ShieldLevel;
		base.InitWindow( scene );
		// Rows in ShieldArr beyond ListShield.Count are neither rebound nor hidden.
		for( int i = 0; i < this.ListShield.Count; ++i)
		{
			ShieldLevelUpObject	obj;
			if( i < this.ShieldArr.Count)
			{
				obj = ShieldArr[i];
			}
			else
			{
				obj = this.CreateShieldObject();	
				ShieldArr.Add( obj );
			}
			obj.InitShieldLevelUp( ListShield[i] );
		}
	}
	
	public	ShieldLevelUpObject CreateShieldObject ()
	{
		GameObject 	shieldObj		= Singleton<ResourcesManager>.Instance.ShieldLevelUpPrefab.Spawn( ShieldParent );
		// Resets the spawned row to unit scale after it is parented under ShieldParent.
		shieldObj.transform.localScale	= Vector3.one;
		return shieldObj.GetComponent<ShieldLevelUpObject>();
	}
}
