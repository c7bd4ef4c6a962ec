/*
 * Removes its object on Awake: deactivated if m_JustHide is set, destroyed otherwise.
 */
using UnityEngine;

public class PreviewObject : MonoBehaviour
{
	public bool m_JustHide;
	
	void Awake()
	{
		if(m_JustHide)
		{
			gameObject.SetActive(false);
			return;
		}
		
		Destroy(gameObject);
	}
}
