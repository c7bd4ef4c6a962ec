/*
 * Activates spawnAmount pooled hearts at the mouse cursor, placed one unit in front of the main
 * camera; zero or a negative amount spawns nothing.
 */
using UnityEngine;

public class HeartSpawner : MonoBehaviour 
{
	public HeartSpawner()
	{

	}

	public void SpawnHeart(int spawnAmount)
	{
		for(int i=0; i<spawnAmount; i++)
		{
			Vector3 mousePos = Input.mousePosition;
			mousePos.z = 1f;

			//Spawn on Mouse Position
			GameObject _heart = PoolingManager.ActivateObject(PoolObjectType.hearts, 
			                                               Camera.main.ScreenToWorldPoint(mousePos), 
			                                               Quaternion.identity);
		}
	}



}
