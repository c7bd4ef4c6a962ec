/*
 * Breaks a board when it is hit hard enough. A weak contact bounces the hitting body upward. A
 * strong one swaps in the split board, pushes both halves, announces the break and removes the
 * whole root object two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KarateCollision : MonoBehaviour {
	public GameObject m_SplitBoard;
	public Rigidbody m_BoardRB01;
	public Rigidbody m_BoardRB02;

	private bool m_IsDestroyed;

	void OnCollisionEnter(Collision col)
	{
		if(m_IsDestroyed)
			return;

		// Get the Force
		float force = col.relativeVelocity.magnitude + col.impulse.magnitude;
		// Example: a relative speed of 30 plus an impulse of 25 gives 55, which breaks the board,
		// while 30 plus 15 only bounces the body.
		if(force < 50)
		{
			col.gameObject.GetComponent<Rigidbody>().AddForce(Vector3.up * 1, ForceMode.Impulse);
		}
		else
		{
			m_IsDestroyed = true;

			m_SplitBoard.SetActive(true);
			GetComponent<MeshRenderer>().enabled = false;
			GetComponent<Collider>().enabled = false;

			Vector3 fallForce = (Vector3.down * 0.5f) + (Vector3.forward * -0.5f);
			m_BoardRB01.AddForce(fallForce, ForceMode.Impulse);
			m_BoardRB02.AddForce(fallForce, ForceMode.Impulse);

			CEventManager.QueueEvent(new CEventPlayer_MiniGameKarateBreakBoard());
			StartCoroutine(DelayDestroy());
		}
	}

	IEnumerator DelayDestroy()
	{
		yield return new WaitForSeconds(2.0f);
		Destroy(transform.root.gameObject);
	}
}
