/*
 * Tracks contact with objects on layer 0 and runs a short text timer. Each frame, Update calls
 * CheckTouchImpulse while in contact, advances the timer and prints the rigidbody's speed.
 * SetTextDisplay shows a message only when none is showing, and EvaluateText clears that flag
 * after 1.5 seconds but leaves the text on screen. Grumble sets m_IsGrumbling, shows a message
 * after 0.1 seconds, and 2 seconds later restores the text and lifts the flag; while the flag is
 * set, collisions are ignored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Test2 : MonoBehaviour
{
    public FollowMouse m_FollowMouseComponent;
    bool m_IsColliding;

    public Text m_Text;

    bool m_IsGrumbling;
    float m_TextTimer;
    bool m_IsDisplayingText;

	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (m_IsColliding)
        {
            CheckTouchImpulse();
        }
        EvaluateText();
        print(GetComponent<Rigidbody>().velocity.magnitude);
    }

    void OnCollisionEnter(Collision col)
    {
        // Layer 0 is Unity's Default layer. Exit uses the same test, so contact that begins or
        // ends while grumbling is not recorded.
        if(col.gameObject.layer == 0 && !m_IsGrumbling)
        {
            CheckTouchImpulse();
            m_IsColliding = true;
        }
    }

    void OnCollisionExit(Collision col)
    {
        if (col.gameObject.layer == 0 && !m_IsGrumbling)
        {
            m_IsColliding = false;
        }
    }

    void CheckTouchImpulse()
    {
    }

    void SetTextDisplay(string text)
    {
        if(!m_IsDisplayingText)
        {
            m_IsDisplayingText = true;
            m_Text.text = text;
        }
    }

    void EvaluateText()
    {
        if(m_IsDisplayingText)
        {
            m_TextTimer += Time.deltaTime;

            // The timer only counts while a message is flagged, and resets to zero once it passes
            // 1.5 seconds.
            if(m_TextTimer > 1.5f)
            {
                m_IsDisplayingText = false;
                m_TextTimer = 0f;
            }
        }
    }

    IEnumerator Grumble()
    {
        m_IsGrumbling = true;

        yield return new WaitForSeconds(0.1f);
        m_Text.text = "Angry Screech";

        yield return new WaitForSeconds(2f);
        m_IsGrumbling = false;
        m_Text.text = "Mood";
    }
}
