/*
 * Each frame, turns this object to face the same way as the main camera, using the camera's up as
 * its up.
 */
using UnityEngine;

public class HYBillboard : MonoBehaviour
{
    #region Declare Member Variables
    Transform m_trnfThis;
    #endregion

    #region Init
    void Start()
    {
        m_trnfThis = transform;
    }
    #endregion

    void Update()
    {
        m_trnfThis.LookAt(m_trnfThis.position + Camera.main.transform.rotation * Vector3.forward,
            Camera.main.transform.rotation * Vector3.up);
    }
}
