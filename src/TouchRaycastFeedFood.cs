/*
 * Drives a feeding interaction. After TouchScreenButton arms input, each frame casts a ray from
 * the first finger or the mouse, and the Animator's Eating flag stays on while that ray hits a
 * collider tagged Trigger. While eating, EvaluateEating swaps the food to a smaller model every
 * 1.5 seconds. After three bites it ends the meal, sets FinishEating and shows the love model.
 * Releasing the button, or moving the ray off the trigger, clears the eating state and both
 * Animator flags.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TouchRaycastFeedFood : MonoBehaviour {
    public GameObject m_DebugRotation;
    public Text m_DebugText;
    private RaycastHit hit;
    private Ray ray;
    /// <summary>
    /// Last position sampled by IsMouseMove, which measures horizontal movement against it.
    /// </summary>
    private Vector3 m_LastMouseCoordinate = Vector3.zero;
    /// <summary>
    /// Set by TouchScreenButton and cleared on release or when a meal ends. Raycasts run only while
    /// it is true.
    /// </summary>
    private bool m_MouseDown;
    private bool m_KeyisDown;
    private bool m_IsMoving;
    private Vector3 m_MouseRotationCurrentPos;
    /// <summary>
    /// A zero vector here marks a fresh drag. EvaluateRaycast then clears m_PointList and takes the
    /// current point as the start.
    /// </summary>
    private Vector3 m_MouseStartPos;
    private Vector3 m_MouseCurrentPos;
    private Vector3 m_EndPoint;
    private bool m_IsEating;
    /// <summary>
    /// Seconds since the last bite. It keeps its value while eating is paused, until the next bite
    /// or ResetFood.
    /// </summary>
    private float m_EatTimer;
    /// <summary>
    /// Bites taken so far in the current meal, from 0 to 2.
    /// </summary>
    private int m_EatAmount;

    public GameObject m_Model1;
    public GameObject m_Model2;
    public GameObject m_Model3;
    public GameObject m_LoveModel;
    public Animator m_Animator;

    private List<Vector3> m_PointList = new List<Vector3>();

    // Use this for initialization
    void Start() {
        Application.targetFrameRate = 60;
    }

    // Update is called once per frame
    void Update() {
        EvaluateEating();

        // Release is checked before raycasting. On the frame the button comes up, m_MouseDown is
        // already false, so no ray is cast.
        if (Input.GetMouseButtonUp(0)) {
            EvaluateTouchRelease();
        }

        if (m_MouseDown) {
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
                // Only finger 0 counts, and only in the Began or Moved phase. A finger held still
                // casts no ray and keeps the last eating state.
                foreach (Touch touch in Input.touches) {
                    int id = touch.fingerId;
                    if (id == 0) {
                        if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Began) {
                            EvaluateRaycast(touch.position);
                        }
                    }
                }
            }
            else {
                EvaluateRaycast(Input.mousePosition);
            }
        }
    }

    private void EvaluateEating() {
        if (m_IsEating) {
            m_LoveModel.SetActive(false);
            m_DebugText.text = "Eating";

            m_EatTimer += Time.deltaTime;

            // Bites are spaced by more than 1.5 seconds of accumulated eating time.
            if (m_EatTimer > 1.5f) {
                m_EatTimer = 0f;

                // Bite sequence: amount 0 shows model 2, amount 1 shows model 3, and amount 2
                // hides all three. A little over 4.5 seconds on the trigger empties the food.
                if (m_EatAmount == 0) {
                    m_Model1.SetActive(false);
                    m_Model2.SetActive(true);
                    m_Model3.SetActive(false);
                }
                else if (m_EatAmount == 1) {
                    m_Model1.SetActive(false);
                    m_Model2.SetActive(false);
                    m_Model3.SetActive(true);
                }
                else if (m_EatAmount == 2) {
                    m_Model1.SetActive(false);
                    m_Model2.SetActive(false);
                    m_Model3.SetActive(false);
                }

                m_EatAmount++;

                // Leaving the trigger mid-meal does not reset the bite count, so returning resumes
                // from the same bite.
                if (m_EatAmount > 2) {
                    m_EatAmount = 0;
                    m_EatTimer = 0f;

                    m_IsEating = false;
                    // This clears both Animator flags, which is why FinishEating is set after it.
                    // It also drops m_MouseDown, so TouchScreenButton must be called again before
                    // another meal.
                    EvaluateTouchRelease();

                    m_Animator.SetBool("FinishEating", true);
                    m_Animator.SetBool("Eating", false);
                    m_DebugText.text = "Happy after eating";
                    m_LoveModel.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Reports horizontal movement since the last call and updates m_LastMouseCoordinate. On
    /// mobile, fingers 0 and 1 share that stored coordinate, and the last moved finger in the loop
    /// decides the delta.
    /// </summary>
    private bool IsMouseMove() {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
            Vector3 delta = new Vector3();
            Vector3 newCoord = new Vector3();

            foreach (Touch touch in Input.touches) {
                int id = touch.fingerId;

                if (id == 0 && touch.phase == TouchPhase.Moved) {
                    newCoord = touch.position;
                    delta = newCoord - m_LastMouseCoordinate;
                    m_LastMouseCoordinate = touch.position;
                }
                else if (id == 1 && touch.phase == TouchPhase.Moved) {
                    newCoord = touch.position;
                    delta = newCoord - m_LastMouseCoordinate;
                    m_LastMouseCoordinate = touch.position;
                }
            }

            // Only x is compared, so purely vertical motion returns false.
            if (delta.x < 0 || delta.x > 0) {
                return true;
            }
        }
        else {
            Vector3 delta = Input.mousePosition - m_LastMouseCoordinate;
            m_LastMouseCoordinate = Input.mousePosition;

            if (delta.x < 0 || delta.x > 0) {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns to idle. Zeroing m_MouseStartPos makes the next EvaluateRaycast start a fresh drag.
    /// </summary>
    private void EvaluateTouchRelease() {
        m_MouseDown = false;

        m_MouseStartPos = Vector2.zero;

        m_IsEating = false;

        m_Animator.SetBool("Eating", false);
        m_Animator.SetBool("FinishEating", false);
    }

    private void EvaluateRaycast(Vector2 InputPosition) {
        // Because zero magnitude is the fresh-drag marker, input exactly at screen point (0,0) is
        // treated as a fresh drag on every call.
        if (m_MouseStartPos.magnitude == 0) {
            if (m_PointList.Count > 0)
                m_PointList.Clear();

            m_MouseStartPos = InputPosition;
        }

        m_MouseCurrentPos = InputPosition;

        float distance = (m_MouseCurrentPos - m_MouseStartPos).magnitude;

        if (distance >= 0) {
            m_MouseStartPos = m_MouseCurrentPos;
            // Casts from the main camera through the touched screen point. Physics.Raycast with no
            // length reports the nearest hit.
            ray = Camera.main.ScreenPointToRay(new Vector3(InputPosition.x, InputPosition.y, 0f));

            if (Physics.Raycast(ray, out hit)) {
                Transform objectHit = hit.transform;

                // Eating starts only on entering the Trigger collider. While it is already on, the
                // flags are left alone.
                if (hit.collider.tag == "Trigger") {
                    if (!m_IsEating) {
                        m_IsEating = true;
                        m_Animator.SetBool("Eating", true);
                    }
                }
                else {
                    // Any other collider pauses the meal but leaves the models, timer and bite
                    // count as they are.
                    if (m_IsEating) {
                        m_IsEating = false;
                        m_Animator.SetBool("Eating", false);
                        m_Animator.SetBool("FinishEating", false);
                    }
                }
            }
            // A ray that hits no collider has left the trigger too.
            else if (m_IsEating) {
                m_IsEating = false;
                m_Animator.SetBool("Eating", false);
                m_Animator.SetBool("FinishEating", false);
            }
        }
    }

    /// <summary>
    /// Arms raycasting and restores the full food for a new meal.
    /// </summary>
    public void TouchScreenButton() {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
            m_MouseDown = true;
            ResetFood();
        }
        else {
            m_MouseDown = true;
            ResetFood();
        }
    }

    void ResetFood() {
        m_Model1.SetActive(true);
        m_Model2.SetActive(false);
        m_Model3.SetActive(false);
        m_EatAmount = 0;
        m_EatTimer = 0f;
    }
}
