/*
 * Every frame, gives this object's mesh a new random colour by writing to its renderer's own
 * material instance.
 */
using UnityEngine;

public class Chabge : MonoBehaviour
{


    Material m_Material;

    void Start()
    {
        m_Material = gameObject.GetComponent<MeshRenderer>().material;
    }

    void Update()
    {
        m_Material.color = new Color(Random.Range(0,1.0f),Random.Range(0,1.0f),Random.Range(0,1.0f));
    }
}
